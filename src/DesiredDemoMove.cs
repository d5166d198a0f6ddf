/// <summary>
/// What a demo-mode button does to DemoManager when pressed.
/// </summary>
public enum DesiredDemoMove
{
    DisableDemoMode,
    EnableDemoMode,
    EnablePreviewMode
}
