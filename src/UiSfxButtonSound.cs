/*
 * Plays a UI sound on click, named by the selected enum value, after requesting the UISFX bank at
 * Start without a callback.
 */
using BelmeZa;
using UnityEngine;
using UnityEngine.EventSystems;

public class UiSfxButtonSound : UnityBehaviour, IPointerClickHandler
{
    [SerializeField] private UiSfxSounds sound;

    private void Start()
    {
        SoundBankLoader.LoadSingleBank(SoundBank.UISFX, null);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioController.Play(sound.ToString());
    }
}
