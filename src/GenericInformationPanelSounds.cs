/*
 * Plays the information panel's open or close UI sound whenever the panel raises ShowEvent,
 * choosing by its State.
 */
using BelmeZa;
using UnityEngine;

public class GenericInformationPanelSounds : UnityBehaviour
{
    [SerializeField]
    [SerializationOptions(RequireNotNull = true)]
    private GenericInformationPanel infoPanel;
    [SerializeField]
    private UiSfxSounds showSound = UiSfxSounds.General_PopUp_UI_Open;
    [SerializeField]
    private UiSfxSounds hideSound = UiSfxSounds.General_PopUp_UI_Close;

    private void Start()
    {
        // Loads the UI sound bank the sounds are played from.
        SoundBankLoader.LoadSingleBank(SoundBank.UISFX, null);
    }

    private void Awake()
    {
        infoPanel.ShowEvent += ShowEvent;
    }

    private void ShowEvent(ShowEventArgs showEventArgs)
    {
        if (showEventArgs.State)
        {
            // The enum value's name is the sound name passed to the audio controller.
            AudioController.Play(showSound.ToString());
        }
        
        if (!showEventArgs.State)
        {
            AudioController.Play(hideSound.ToString());
        }
    }
}
