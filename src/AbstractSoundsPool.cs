using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays clips without position ("2D"): sound effects side by side, each on a free AudioSource of
/// the pool, and music on one source of its own, a new piece replacing the one before.
/// </summary>
public abstract class AbstractSoundsPool : MonoBehaviour
{
    private readonly List<AudioSource> m_SoundSources = new List<AudioSource>();
    private AudioSource m_MusicSource;

    protected virtual void Init()
    {
        if (m_MusicSource == null)
        {
            m_MusicSource = gameObject.AddComponent<AudioSource>();
        }
    }

    public void PlaySound2D(AudioClip aClip, bool aLoop)
    {
        if (aClip == null)
        {
            Debug.LogWarning("[SoundsPool] No clip to play");
            return;
        }
        AudioSource lSource = m_SoundSources.Find(s => !s.isPlaying);
        if (lSource == null)
        {
            lSource = gameObject.AddComponent<AudioSource>();
            m_SoundSources.Add(lSource);
        }
        Play(lSource, aClip, aLoop);
    }

    public void PlayMusic2D(AudioClip aClip, bool aLoop)
    {
        if (aClip == null)
        {
            Debug.LogWarning("[SoundsPool] No music clip to play");
            return;
        }
        Play(m_MusicSource, aClip, aLoop);
    }

    /// <summary>Stops the sound effects playing aClip with the given loop setting.</summary>
    public void CancelSound(AudioClip aClip, bool aLoop)
    {
        foreach (AudioSource lSource in m_SoundSources)
        {
            if (lSource.isPlaying && lSource.clip == aClip && lSource.loop == aLoop)
            {
                lSource.Stop();
            }
        }
    }

    private static void Play(AudioSource aSource, AudioClip aClip, bool aLoop)
    {
        aSource.clip = aClip;
        aSource.loop = aLoop;
        aSource.Play();
    }
}
