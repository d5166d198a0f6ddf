/*
 * Starts ambient music for a scene: on Start it requests its sound bank, and once the bank reports
 * loaded it plays the track whose name is the selected enum value's text.
 */
using BelmeZa;
using UnityEngine;

public class AmbienceMusic : AutoSingleton<AmbienceMusic>
{
    [SerializeField]
    private SoundBank m_SoundBank;

    [SerializeField]
    private EMusicAmbiance m_AmbianceMusic;

    private void Start()
    {
        SoundBankLoader.LoadSingleBank(m_SoundBank, SoundBanksLoadedCallback);
    }

    public EMusicAmbiance Music
    {
        get { return m_AmbianceMusic; }
    }

    protected virtual void SoundBanksLoadedCallback(SoundBankInfo loadedBankInfos)
    {
        AudioManager.Instance.PlayMusic(m_AmbianceMusic.ToString(), 1f, 0f, 0f);
    }
}
