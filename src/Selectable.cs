/*
 * Drives gaze-based interaction each frame. A Selector picks the best target, hover gained and
 * lost callbacks go to it, and a Cardboard trigger press goes either to that target or to a list
 * of input overriders. Each callback gets an InteractionInfo snapshot of the current and previous
 * best targets, the last input target, the overriders and the interaction modes. Process runs base
 * gaze processing, FindBest, DoHover, DoInput and DoAnyInput in that order, so hover state is
 * current before input is handled. An overrider returned by a target's OnInput handles later
 * presses until it returns none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Snapshot of interaction state passed to hover, input and override callbacks;
/// OverridingSelectable holds a reference to the module's own list, so changes made during
/// OverrideInput show through it.
/// </summary>
public struct InteractionInfo
{
    public readonly GameObject Viewer;

    public InputType InputType;
    public ViewerInteractionType InteractionType;
    public ViewerInteractionType PreviousInteractionType;

    public readonly Optional<Selectable> ThisFrameBest;
    public readonly Optional<Selectable> LastFrameBest;
    public readonly Optional<Selectable> LastInputSelection;

    public readonly List<InputOverrider> OverridingSelectable;

    public InteractionInfo(GameObject viewer, InputType inputType, Optional<Selectable> thisFrameBest, Optional<Selectable> lastFrameBest, Optional<Selectable> lastInputSelection, List<InputOverrider> overridingSelectable, ViewerInteractionType interactionType, ViewerInteractionType previousInteractionType) : this()
    {
        this.Viewer = viewer;
        this.InputType = inputType;
        this.ThisFrameBest = thisFrameBest;
        this.LastFrameBest = lastFrameBest;
        this.LastInputSelection = lastInputSelection;
        this.OverridingSelectable = overridingSelectable;
        this.InteractionType = interactionType;
        this.PreviousInteractionType = previousInteractionType;
    }
}

public class ViewerInteraction : GazeInputModule
{
    [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
    Selector selector;

    Optional<Selectable> thisFrameBest;
    Optional<Selectable> lastFrameBest;
    Optional<Selectable> hovered;
    Optional<Selectable> lastInputSelection;

    ViewerInteractionType interactionType;
    ViewerInteractionType previousInteractionType;

    [SerializeField]
    bool resetInformationInteractionOnInput = true;

    readonly List<InputOverrider> overridingSelectables = new List<InputOverrider>();

    public event Action<InteractionInfo> OnInput;
    public event Action<InteractionInfo> OnAnyInput;
    public event Action<InteractionInfo> InteractionTypeChanged; 

    public GameObject ViewerGameObject { get; set; }
    public bool Enabled { get; set; }
    /// <summary>
    /// True only when overriders exist and at least one has AllowCardboardInput false, because the
    /// loop ANDs every flag. Example: flags {true, false} leave overridersDenyCardboard false, so
    /// SkipCardboard is true and base gaze processing is skipped.
    /// </summary>
    bool SkipCardboard
    {
        get
        {
            bool hasOverridingSelectables = overridingSelectables.Count > 0;
            bool overridersDenyCardboard = true;

            for (int i = 0; i < overridingSelectables.Count; i++)
            {
                overridersDenyCardboard = overridingSelectables[i].AllowCardboardInput && overridersDenyCardboard;
            }

            return hasOverridingSelectables && !overridersDenyCardboard;
        }
    }

    public ViewerInteractionType InteractionType
    {
        get
        {
            return interactionType;
        }
        set
        {
            // The old mode is recorded on every assignment. After assigning the same value,
            // previousInteractionType therefore equals the current mode, and the event fires only
            // on a real change.
            previousInteractionType = interactionType;
            interactionType = value;

            if (previousInteractionType != interactionType)
            {
                FunctionUtil.SafeInvoke(InteractionTypeChanged, CreateInteractionInfo(InputType.InteractionTypeChange));
            }
        }
    }

    public void AddOverridingSelectable(InputOverrider overrider)
    {
        overridingSelectables.Add(overrider);
    }

    virtual protected bool AllowInput(GameObject viewer)
    {
        return true;
    }

    void FindBest()
    {
        // The previous best is shifted first so hover code can compare the two frames.
        lastFrameBest = thisFrameBest;
        thisFrameBest = selector.SelectBest();
    }

    void DoHover()
    {
        // When the base gaze module reports a UI object under the pointer, the hovered target
        // loses hover instead of getting a new one.
        if (!base.IsPointerOverGameObject(0))
        {
            HoverGazeInputNotBusy();
        }
        else
        {
            ConsumeHoverLost();
        }
    }

    void HoverGazeInputNotBusy()
    {
        // Hover is lost only when the best target changed; if it stayed the same, OnHover is sent
        // again every frame.
        if (lastFrameBest.Value != thisFrameBest.Value && hovered.HasValue)
        {
            ConsumeHoverLost();
        }

        if (thisFrameBest.HasValue)
        {
            DoHoverGained();
        }
    }

    void DoHoverGained()
    {
        var interactionInfo = CreateInteractionInfo(InputType.Hover);
        thisFrameBest.Value.OnHover(interactionInfo);
        hovered = thisFrameBest;
    }

    void ConsumeHoverLost()
    {
        if (hovered.HasValue)
        {
            var interactionInfo = CreateInteractionInfo(InputType.HoverLost);
            hovered.Value.OnHoverLost(interactionInfo);
            hovered = new Optional<Selectable>();
        }
    }

    void DoInput()
    {
        if (!AllowInput(ViewerGameObject))
        {
            return;
        }

        // Input needs a trigger press this frame and no UI object selected in the event system.
        if (!Cardboard.SDK.Triggered || eventSystem.currentSelectedGameObject != null)
        {
            return;
        }

        if (overridingSelectables.Count > 0)
        {
            OverrideInput();
        }
        else
        {
            NormalInput();
        }
    }

    void OverrideInput()
    {
        var interactionInfo = CreateInteractionInfo(InputType.Overriding);

        // Walks backwards so RemoveAt does not shift entries not yet visited. Each overrider is
        // removed, and any replacement it returns, possibly itself, is appended beyond the loop's
        // range, so it is not visited again on this press.
        for (int i = overridingSelectables.Count - 1; i >= 0; i--)
        {
            Optional<InputOverrider> overrider = overridingSelectables[i].OnInputOverride(interactionInfo);
            overridingSelectables.RemoveAt(i);

            if (overrider.HasValue)
            {
                overridingSelectables.Add(overrider.Value);
            }
        }

        FunctionUtil.SafeInvoke(OnInput, interactionInfo);
    }

    void NormalInput()
    {
        var interactionInfo = CreateInteractionInfo(InputType.Normal);
        
        if (thisFrameBest.HasValue)
        {
            Optional<InputOverrider> overrider = thisFrameBest.Value.OnInput(interactionInfo);
            if (overrider.HasValue)
            {
                overridingSelectables.Add(overrider.Value);
            }
        }

        FunctionUtil.SafeInvoke(OnInput, interactionInfo);

        lastInputSelection = thisFrameBest;

        // Only normal input resets the mode: an Information-mode press returns to Selection when
        // resetInformationInteractionOnInput is set.
        ResetInteractionMode();
    }

    InteractionInfo CreateInteractionInfo(InputType inputType)
    {
        return new InteractionInfo
        (
            ViewerGameObject,
            inputType,
            thisFrameBest,
            lastFrameBest,
            lastInputSelection,
            overridingSelectables,
            interactionType,
            previousInteractionType
        );
    }

    void ResetInteractionMode()
    {
        if (InteractionType == ViewerInteractionType.Information && resetInformationInteractionOnInput)
        {
            InteractionType = ViewerInteractionType.Selection;
        }
    }

    public override void Process()
    {
        if (!Enabled)
        {
            return;
        }

        if (!SkipCardboard)
        {
            base.Process();
        }

        FindBest();
        DoHover();
        DoInput();
        DoAnyInput();
    }

    void DoAnyInput()
    {
        // Fires on every trigger press, even when DoInput returned early because of AllowInput or
        // a selected UI object.
        if (Cardboard.SDK.Triggered)
        {
            FunctionUtil.SafeInvoke(OnAnyInput, CreateInteractionInfo(InputType.AnyInput));
        } 
    }
 
    public override bool IsPointerOverGameObject(int pointerId)
    {
        if (!Enabled)
        {
            return false;
        }

        // A selector target also counts as being under the pointer, even when base gaze hits
        // nothing.
        if (base.IsPointerOverGameObject(pointerId) && !SkipCardboard)
        {
            return true;
        }

        return thisFrameBest.HasValue;
    }

    protected override void Awake()
    {
        base.Awake();
        // Interaction is enabled by default.
        Enabled = true;
    }
}
