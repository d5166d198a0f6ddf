/*
 * A scene object that raises Selected, passing itself and the interaction info, whenever it
 * receives input. It counts as selectable only while the component is enabled. It never takes over
 * further input, because both input callbacks return an empty Optional. Hover events are accepted
 * but ignored.
 */
using System;
using BelmeZa;
using UnityEngine;

public class SelectableObject : UnityBehaviour, InputOverrider, Selectable
{
    private bool isSelectable;

    public struct SelectionArgs
    {
        public SelectableObject SelectedObject;
        public InteractionInfo InteractionInfo;
    }

    public event Action<SelectionArgs> Selected;

    public bool AllowCardboardInput
    {
        get { return true; }
    }

    public bool IsSelectable
    {
        get { return isSelectable; }
    }

    public Vector3 Position
    {
        get { return transform.position; }
    }

    void OnEnable()
    {
        // IsSelectable follows the enabled state of the component, set here and cleared in
        // OnDisable.
        isSelectable = true;
    }

    void OnDisable()
    {
        isSelectable = false;
    }

    public Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
    {
        return default(Optional<InputOverrider>);
    }

    public Optional<InputOverrider> OnInput(InteractionInfo interactionInfo)
    {
        SelectionArgs args = new SelectionArgs();
        args.SelectedObject = this;
        args.InteractionInfo = interactionInfo;
        // The returned empty Optional means no other overrider is handed input after the
        // selection.
        FunctionUtil.SafeInvoke(Selected, args);

        return default(Optional<InputOverrider>);
    }

    public void OnHover(InteractionInfo interactionInfo)
    {
    }

    public void OnHoverLost(InteractionInfo interactionInfo)
    {
    }
}
