/// <summary>
/// The VR scenes; ESceneMap gives each its level.
/// </summary>
public enum EScene
{
    ARMenu,
    IssTour,
    MinigameAlignment,
    MinigameAssembly,
    MinigameGravity,
    MinigameSequence,
    Museum,
    Skydome,
    SolarSystem,
    VRMenu
}

/// <summary>
/// The screens shown through ScreenManager; EScreenMap gives each its screen and layer.
/// </summary>
public enum EScreen
{
    MainMenu
}

/// <summary>
/// A popup's priority: the queue shows the highest first.
/// </summary>
public enum EPopupPriority
{
    NORMAL,
    HIGH
}

/// <summary>
/// Messages broadcast through the Messenger, by name.
/// </summary>
public enum EBroadcastMessage
{
    ENABLE_ALL_SCREEN_CAMERAS,
    DISABLE_ALL_SCREEN_CAMERAS
}
