/*
 * Singleton that avoids loading a sound bank twice. It keeps the RData of every bank it has
 * requested and forwards only new banks to AudioManager. For banks already recorded, it calls the
 * callback straight away through SafeInvoke. Enum values are turned into SoundBankInfo through
 * ESoundBankMap.
 */
using System;
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;

public class SoundBankLoader : AutoSingleton<SoundBankLoader>
{
    [SerializeField]
    private List<SoundBank> banksToLoad;
	
    /// <summary>
    /// A bank is recorded when its load is requested, not when it finishes, so a second request
    /// made during loading gets its callback at once.
    /// </summary>
    private readonly List<RData> loadedSoundBanks = new List<RData>();

    public static void LoadSingleBank(SoundBank soundbank, Action<SoundBankInfo> callback)
    {
        SoundBankInfo bankInfo = ConvertEnumToInfo(soundbank);
        LoadBank(callback, bankInfo);
    }

    private static void LoadBank(Action<SoundBankInfo> callback, SoundBankInfo toLoad)
    {
        if (!GetInstance().loadedSoundBanks.Contains(toLoad.m_RData))
        {
            GetInstance().loadedSoundBanks.Add(toLoad.m_RData);
            AudioManager.Instance.LoadSoundBank(toLoad, callback);
        }
        else
        {
            FunctionUtil.SafeInvoke(callback, toLoad);
        }
    }

    private static SoundBankInfo ConvertEnumToInfo(SoundBank soundbank)
    {
        SoundBankInfo bankInfo = new SoundBankInfo(ESoundBankMap.GetValue(soundbank).m_RData, ESoundBankMap.GetValue(soundbank).m_Enum.ToString());
        return bankInfo;
    }

    public static void LoadMultipleBanks(List<SoundBank> banks, Action<List<SoundBankInfo>> callback)
    {
        List<SoundBankInfo> bankInfos = ConvertEnumToInfo(banks);
        RemoveAlreadyLoadedBanks(bankInfos);
        LoadBanks(callback, bankInfos);
    }

    private static List<SoundBankInfo> ConvertEnumToInfo(List<SoundBank> banks)
    {
        List<SoundBankInfo> soundBanksInfos = new List<SoundBankInfo>();
        for (int i = 0; i < banks.Count; i++)
        {
            SoundBankInfo soundBankInfo = new SoundBankInfo(ESoundBankMap.GetValue(banks[i]).m_RData, ESoundBankMap.GetValue(banks[i]).m_Enum.ToString());
            soundBanksInfos.Add(soundBankInfo);
        }
        return soundBanksInfos;
    }

    /// <summary>
    /// Walks backwards so RemoveAt does not skip entries, and records the banks it keeps.
    /// Duplicates collapse: for a fresh [A, B, A], A is kept at index 2, B is kept, and index 0 is
    /// removed, leaving [B, A].
    /// </summary>
    private static void RemoveAlreadyLoadedBanks(List<SoundBankInfo> soundBankInfos)
    {
        for (int i = soundBankInfos.Count - 1; i >= 0; i--)
        {
            if (GetInstance().loadedSoundBanks.Contains(soundBankInfos[i].m_RData))
            {
                soundBankInfos.RemoveAt(i);
            }
            else
            {
                GetInstance().loadedSoundBanks.Add(soundBankInfos[i].m_RData);
            }
        }
    }

    /// <summary>
    /// An empty list still completes: the callback gets the empty list without touching
    /// AudioManager.
    /// </summary>
    private static void LoadBanks(Action<List<SoundBankInfo>> callback, List<SoundBankInfo> soundBankInfos)
    {
        if (soundBankInfos.Count > 0)
        {
            AudioManager.Instance.LoadSoundBanks(soundBankInfos, callback);
        }
        else
        {
            FunctionUtil.SafeInvoke(callback, soundBankInfos);
        }
    }

    /// <summary>
    /// Requests the inspector-set banks with no callback when the singleton starts.
    /// </summary>
    private void Start()
    {
        if (banksToLoad != null)
        {
            for (int i = 0; i < banksToLoad.Count; i++)
            {
                LoadMultipleBanks(banksToLoad, null);
            }
        }
    }
}
