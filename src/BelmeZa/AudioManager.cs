/*
 * Keeps every loaded sound by id and plays each request on a pooled Voice, an AudioSource together
 * with its delay and fade state. LoadSoundBank and LoadSoundBanks fill the id table one frame
 * later. Play takes a free Voice or adds a new source. UpdateVoice runs once at once and then
 * every frame from Update: it starts delayed voices and moves their volume. PlayMusic fades the
 * current music out through StopMusic while a separate voice fades the new piece in, so the two
 * overlap for the fade time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BelmeZa
{
    /// <summary>
    /// Plays the sounds of the loaded sound banks by id, each on an AudioSource of its own: sounds
    /// play side by side, music one piece at a time (the piece before it stops or fades out).
    /// Volume is the source's volume, delay the seconds before it starts, fade the seconds it takes
    /// to fade in (or, for StopMusic, out).
    /// </summary>
    public class AudioManager : MonoSingleton<AudioManager>
    {
        private class Voice
        {
            public AudioSource m_Source;
            public string m_Id;
            public bool m_IsMusic;
            /// <summary>
            /// True from Play until the delay is over; the source is not playing yet, so this flag
            /// alone keeps the voice from being taken again.
            /// </summary>
            public bool m_Waiting;
            public float m_StartTime;
            public float m_FadeStartTime;
            public float m_FadeDuration;
            public float m_FadeFrom;
            public float m_FadeTo;
            /// <summary>
            /// Set by StopMusic's fade-out: the voice stops when its fade completes, and PlayMusic
            /// no longer counts it as the current music.
            /// </summary>
            public bool m_StopAfterFade;

            public bool IsBusy
            {
                get { return m_Waiting || m_Source.isPlaying; }
            }
        }

        private readonly Dictionary<string, SoundBankData.Sound> m_Sounds = new Dictionary<string, SoundBankData.Sound>();
        private readonly List<Voice> m_Voices = new List<Voice>();

        protected override void Init()
        {
        }

        #region Sound banks

        public void LoadSoundBank(SoundBankInfo aInfo, Action<SoundBankInfo> aCallback)
        {
            StartCoroutine(LoadRoutine(new List<SoundBankInfo> { aInfo }, () =>
            {
                if (aCallback != null)
                {
                    aCallback(aInfo);
                }
            }));
        }

        public void LoadSoundBanks(List<SoundBankInfo> aInfos, Action<List<SoundBankInfo>> aCallback)
        {
            // Loading iterates a copy, so later changes to the caller's list don't affect it; the
            // callback still gets the caller's list.
            StartCoroutine(LoadRoutine(new List<SoundBankInfo>(aInfos), () =>
            {
                if (aCallback != null)
                {
                    aCallback(aInfos);
                }
            }));
        }

        /// <summary>Loads the banks over the next frame, then calls back once for all of them.</summary>
        private IEnumerator LoadRoutine(List<SoundBankInfo> aInfos, Action aDone)
        {
            // Waits one frame, so loading never happens inside the call and the callback always
            // comes after it returns.
            yield return null;
            foreach (SoundBankInfo lInfo in aInfos)
            {
                SoundBankData lBank = lInfo.m_RData.target as SoundBankData;
                // A bank that does not resolve is logged and skipped; the callback still runs once
                // the others are loaded.
                if (lBank == null)
                {
                    Debug.LogError("[AudioManager] No sound bank at " + lInfo);
                    continue;
                }
                foreach (SoundBankData.Sound lSound in lBank.m_Sounds)
                {
                    // Ids are shared across banks: a later bank's sound replaces an earlier one
                    // with the same id.
                    m_Sounds[lSound.m_Id] = lSound;
                }
                Debug.Log("[AudioManager] Loaded sound bank " + lBank.m_BankName + " (" + lInfo.m_Category + ")");
            }
            aDone();
        }

        #endregion

        #region Playing

        public void PlaySound(string aId, float aVolume, float aDelay, float aFade)
        {
            Play(aId, false, aVolume, aDelay, aFade);
        }

        public void StopSound(string aId)
        {
            foreach (Voice lVoice in m_Voices)
            {
                if (!lVoice.m_IsMusic && lVoice.m_Id == aId && lVoice.IsBusy)
                {
                    Stop(lVoice);
                }
            }
        }

        /// <summary>Starts aId as the music; the music already playing the same id goes on.</summary>
        public void PlayMusic(string aId, float aVolume, float aDelay, float aFade)
        {
            // A voice fading out after StopMusic is ignored here, so asking again for that id
            // starts it anew.
            Voice lCurrent = m_Voices.Find(v => v.m_IsMusic && v.IsBusy && !v.m_StopAfterFade);
            if (lCurrent != null && lCurrent.m_Id == aId)
            {
                // The same piece keeps playing untouched; the new volume, delay and fade are not
                // applied.
                return;
            }
            // Fading the old music with the same duration and starting the new one on another
            // voice gives a crossfade; with aFade 2, both cross over two seconds.
            StopMusic(aFade);
            Play(aId, true, aVolume, aDelay, aFade);
        }

        public void StopMusic(float aFade)
        {
            foreach (Voice lVoice in m_Voices)
            {
                if (!lVoice.m_IsMusic || !lVoice.IsBusy)
                {
                    continue;
                }
                // A voice still waiting for its delay has made no sound, so it is stopped at once
                // instead of faded.
                if (aFade > 0f && !lVoice.m_Waiting)
                {
                    StartFade(lVoice, lVoice.m_Source.volume, 0f, aFade);
                    lVoice.m_StopAfterFade = true;
                }
                else
                {
                    Stop(lVoice);
                }
            }
        }

        private void Play(string aId, bool aIsMusic, float aVolume, float aDelay, float aFade)
        {
            SoundBankData.Sound lSound;
            if (aId == null || !m_Sounds.TryGetValue(aId, out lSound))
            {
                Debug.LogWarning("[AudioManager] No loaded sound bank has the sound " + aId);
                return;
            }
            // A voice fading out is still busy, so new music never reuses it.
            Voice lVoice = m_Voices.Find(v => !v.IsBusy);
            if (lVoice == null)
            {
                lVoice = new Voice { m_Source = gameObject.AddComponent<AudioSource>() };
                m_Voices.Add(lVoice);
            }
            lVoice.m_Id = aId;
            lVoice.m_IsMusic = aIsMusic;
            lVoice.m_StopAfterFade = false;
            lVoice.m_Source.clip = lSound.m_Clip;
            // Music always loops; a sound loops only if its bank entry says so.
            lVoice.m_Source.loop = aIsMusic || lSound.m_Loop;
            // With a fade the volume starts at 0, without one at aVolume; aVolume 0.8 with aFade 2
            // ramps from 0 to 0.8. A negative delay counts as none.
            StartFade(lVoice, aFade > 0f ? 0f : aVolume, aVolume, aFade);
            lVoice.m_Source.volume = lVoice.m_FadeFrom;
            lVoice.m_Waiting = true;
            lVoice.m_StartTime = Time.time + Mathf.Max(0f, aDelay);
            // Run once now, so a voice with no delay starts within this call rather than next
            // frame.
            UpdateVoice(lVoice);
        }

        private void Stop(Voice aVoice)
        {
            // Clearing m_Waiting makes IsBusy false once the source is stopped, which frees the
            // voice for reuse.
            aVoice.m_Waiting = false;
            aVoice.m_StopAfterFade = false;
            aVoice.m_Source.Stop();
        }

        private void StartFade(Voice aVoice, float aFrom, float aTo, float aDuration)
        {
            aVoice.m_FadeFrom = aFrom;
            aVoice.m_FadeTo = aTo;
            aVoice.m_FadeDuration = Mathf.Max(0f, aDuration);
            aVoice.m_FadeStartTime = Time.time;
        }

        private void Update()
        {
            foreach (Voice lVoice in m_Voices)
            {
                UpdateVoice(lVoice);
            }
        }

        /// <summary>Starts a waiting voice when its delay is over and moves its volume along its fade.</summary>
        private void UpdateVoice(Voice aVoice)
        {
            if (aVoice.m_Waiting && Time.time >= aVoice.m_StartTime)
            {
                aVoice.m_Waiting = false;
                // The fade is timed from the real start, after the delay, not from the Play call.
                aVoice.m_FadeStartTime = Time.time;
                aVoice.m_Source.Play();
            }
            if (aVoice.m_Waiting || !aVoice.m_Source.isPlaying)
            {
                return;
            }
            // A zero duration gives progress 1, the target volume at once. Fading 0 to 0.8 over 2
            // s, 1 s in gives progress 0.5 and volume 0.4; Lerp clamps past 1, so the volume then
            // stays at 0.8.
            float lProgress = aVoice.m_FadeDuration > 0f ? (Time.time - aVoice.m_FadeStartTime) / aVoice.m_FadeDuration : 1f;
            aVoice.m_Source.volume = Mathf.Lerp(aVoice.m_FadeFrom, aVoice.m_FadeTo, lProgress);
            if (lProgress >= 1f && aVoice.m_StopAfterFade)
            {
                Stop(aVoice);
            }
        }

        #endregion
    }
}
