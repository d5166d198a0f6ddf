/// <summary>
/// A scene object whose panel content Help can show; Key names its "don't show again" choice.
/// </summary>
public interface HelpSource
{
    bool IsHelpUsable { get; }

    string Key { get; }
}
