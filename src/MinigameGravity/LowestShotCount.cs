/*
 * Counts the shots fired in the current round and keeps the lowest round count across sessions in
 * player prefs under a fixed key. Each launched ball raises the count. The minigame entering
 * WaitForFire resets it to zero, and entering Observation saves it if it beats the stored best.
 * Both change events fire once in Start so listeners show the initial values.
 */
using System;
using UnityEngine;

namespace MinigameGravity
{
    public class LowestShotCount : BelmeZa.UnityBehaviour
    {
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        [SerializeField]
        private Launcher launcher;

        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private Minigame minigame;

        /// <summary>
        /// Read with -1 as the default, and a result of -1 is reported by LowestCount as null,
        /// meaning no best has been recorded yet.
        /// </summary>
        private PlayerPrefInt lowestShotCount;
        private int currentCount;

        public event Action<LowestShotCount> LowestShotCountChanged;
        public event Action<LowestShotCount> ShotCountChanged;

        public int CurrentCount
        {
            get { return currentCount; }
            set
            {
                // ShotCountChanged is raised only on a real change, so resetting a count that is
                // already zero stays silent.
                if (currentCount != value)
                {
                    currentCount = value;
                    ShotCountChanged.SafeInvoke(this);
                }
            }
        }

        public int? LowestCount
        {
            get
            {
                int lowest = lowestShotCount.ValueOrDefault(-1);

                if (lowest == -1)
                    return null;
                else
                    return lowest;
            }
        }

        private void Reset()
        {
            CurrentCount = 0;
        }

        private void Start()
        {
            LowestShotCountChanged.SafeInvoke(this);
            ShotCountChanged.SafeInvoke(this);
        }

        private void Awake()
        {
            minigame.StateChanged += MinigameOnStateChanged;
            launcher.BallLaunched += OnBallLaunched;

            lowestShotCount = new PlayerPrefInt("Cannon:LowestShotCount2");
        }

        private void OnBallLaunched(SoccerBall soccerBall)
        {
            CurrentCount++;
        }

        private void SaveBestScore()
        {
            // Example: with a stored best of 7, a round of 5 saves 5 and notifies, while a round
            // of 9 leaves 7. With no best stored, any count is saved.
            if (LowestCount == null || CurrentCount < LowestCount.Value)
            {
                lowestShotCount.Save(CurrentCount);
                LowestShotCountChanged.SafeInvoke(this);
            }
        }

        private void MinigameOnStateChanged(MinigameGravityState minigameGravityState)
        {
            if (minigameGravityState == MinigameGravityState.WaitForFire)
            {
                Reset();
            }

            if (minigameGravityState == MinigameGravityState.Observation)
            {
                SaveBestScore();
            }
        }
    }
}
