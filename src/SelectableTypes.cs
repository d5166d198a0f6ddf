/// <summary>
/// Something the viewer's gaze can pick (see Selector) and the trigger can act on (see
/// ViewerInteraction). It lives in the global namespace, so it wins over UnityEngine.UI.Selectable.
/// </summary>
public interface Selectable
{
    bool IsSelectable { get; }

    UnityEngine.Vector3 Position { get; }

    /// <summary>The trigger pressed while this is gazed at; an overrider returned takes the next triggers.</summary>
    Optional<InputOverrider> OnInput(InteractionInfo interactionInfo);

    void OnHover(InteractionInfo interactionInfo);

    void OnHoverLost(InteractionInfo interactionInfo);
}

/// <summary>
/// Takes the trigger instead of the gazed selectable until it returns no follower.
/// </summary>
public interface InputOverrider
{
    /// <summary>False keeps the Cardboard gaze pointer off while this overrides input.</summary>
    bool AllowCardboardInput { get; }

    Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo);
}

public enum InputType
{
    Normal,
    Hover,
    HoverLost,
    Overriding,
    AnyInput,
    InteractionTypeChange
}

public enum ViewerInteractionType
{
    Selection,
    Information,
    Viewing
}
