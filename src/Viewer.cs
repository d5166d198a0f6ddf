/*
 * Base component for a viewer that pairs a Cardboard head and surrogate with a ViewerInteraction
 * module and common UI. Update refreshes the common UI. LateUpdate, which subclasses extend, tells
 * the interaction module which GameObject is the viewer so that InteractionInfo reports it.
 */
using BelmeZa;
using UnityEngine;

[RequireComponent(typeof(CommonViewerUi))]
public class Viewer : BelmeZa.UnityBehaviour
{
    [SerializeField, SerializationOptions(RequireNotNull = true, AutoInject = true)]
    protected ViewerInteraction interaction;
    [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
	protected CardboardSurrogate CardboardSurrogate;
    [SerializationOptions(AutoInject = true, RequireNotNull = true)]
    [SerializeField]
    protected CardboardHead cardboardHead;
    [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
    protected CommonViewerUi commonViewerUi;

    public Transform CardboardTransform
    {
        get { return CardboardSurrogate.transform; }
    }

    public Transform HeadTransform
    {
        get { return cardboardHead.transform; }
    }

    /// <summary>
    /// World rotation of the head, which viewpoints use to place information panels.
    /// </summary>
    public Quaternion HeadRotation
    {
        get { return HeadTransform.rotation; }
    }

    public ViewerInteractionType InteractionType
    {
        get { return interaction.InteractionType; }
        // Delegates to the interaction module, so assigning a different mode raises
        // InteractionTypeChanged there.
        set { interaction.InteractionType = value; }
    }

    void Update()
    {
        commonViewerUi.UpdateUi(this);
    }
	
    protected virtual void LateUpdate()
    {
        UpdateInteraction();
    }

    void UpdateInteraction()
    {
        // Assigned every frame, so the interaction module always reports this viewer's GameObject.
        interaction.ViewerGameObject = gameObject;
    }
}
