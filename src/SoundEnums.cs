/// <summary>
/// The sound banks a scene loads through SoundBankLoader; ESoundBankMap maps each to its bank asset.
/// </summary>
public enum SoundBank
{
    UISFX,
    Heritage,
    Music,
    MinigameSequence
}

/// <summary>
/// A bank's category; its name is passed to AudioManager with the bank.
/// </summary>
public enum SoundCategory
{
    UI,
    Music,
    Scene,
    Minigame
}

/// <summary>
/// A scene's ambiance music. Each name is the sound id played through AudioManager.PlayMusic.
/// </summary>
public enum EMusicAmbiance
{
    General_MainMenu_Music,
    General_SolarSystem_Music,
    General_Skydome_Music,
    General_Museum_Music,
    General_IssTour_Music,
    VM_Heritage_Music,
    MiniGame_Alignment_Music,
    MiniGame_Gravity_Music,
    MiniGame_Assembly_Music,
    MiniGame_LaunchSequence_Music
}

/// <summary>
/// The interface sounds of the UISFX bank. Each name is the id passed to AudioController, so the
/// spelling must stay as it is.
/// </summary>
public enum UiSfxSounds
{
    General_Main_UI_HoverBtn,
    General_Main_UI_PressBtn,
    General_PopUp_UI_Open,
    General_PopUp_UI_Close,
    Genereal_Main_UI_MenuOpen,
    Genereal_Main_UI_MenuClose
}

/// <summary>
/// The launch sequence minigame's sounds. Each name is the id played through AudioManager.
/// </summary>
public enum ESoundsLaunchSequence
{
    MiniGame_LaunchSequence_GameSFX_Phase1_ButtonActivation,
    MiniGame_LaunchSequence_GameSFX_Phase2_ButtonTone1,
    MiniGame_LaunchSequence_GameSFX_Phase2_ButtonTone2,
    MiniGame_LaunchSequence_GameSFX_Phase2_ButtonTone3,
    MiniGame_LaunchSequence_GameSFX_Phase2_ButtonTone4,
    MiniGame_LaunchSequence_GameSFX_Phase2_ButtonTone5,
    MiniGame_LaunchSequence_GameSFX_Phase_Success,
    MiniGame_LaunchSequence_GameSFX_Phase3_Failure,
    MiniGame_LaunchSequence_GameSFX_SequenceFail,
    MiniGame_LaunchSequence_Ambiance_Phase3_Timer,
    MiniGame_LaunchSequence_Ambiance_Phase3_TimerEnding
}
