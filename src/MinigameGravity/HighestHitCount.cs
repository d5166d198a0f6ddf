/*
 * Counts hits per round in the gravity minigame and keeps the best count in player prefs. It
 * subscribes to every ball the launcher fires and adds one for each first hit on a Target. The
 * count resets to zero when the minigame enters WaitForFire, and on Observation the count is
 * stored if it beats the saved best. HitCountChanged fires on each count change and
 * BestHitCountChanged when a new best is saved; Start raises both once so listeners receive the
 * initial values.
 */
using System;
using BelmeZa;
using UnityEngine;

namespace MinigameGravity
{
    public class HighestHitCount : UnityBehaviour
    {
        // Dependencies
        [SerializeField] [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private Launcher launcher;

        [SerializeField] [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private Minigame minigame;

        // Events
        public event Action<HighestHitCount> BestHitCountChanged;
        public event Action<HighestHitCount> HitCountChanged;

        // State
        private PlayerPrefInt bestHitCount;
        private int currentHitCount;

        public int CurrentHitCount
        {
            get { return currentHitCount; }
            private set
            {
                currentHitCount = value;
                FunctionUtil.SafeInvoke(HitCountChanged, this);
            }
        }

        public int BestHitCount
        {
            // Zero when nothing has been saved under the key yet.
            get { return bestHitCount.ValueOrDefault(0); }
        }

        private void Reset()
        {
            CurrentHitCount = 0;
        }

        private void Start()
        {
            FunctionUtil.SafeInvoke(BestHitCountChanged, this);
            FunctionUtil.SafeInvoke(HitCountChanged, this);
        }

        // Handlers
        private void Awake()
        {
            minigame.StateChanged += MinigameOnStateChanged;
            launcher.BallLaunched += OnBallLaunched;
            // The saved best is stored under this key, so a different key starts the best count
            // from zero.
            bestHitCount = new PlayerPrefInt("Cannon:BestHitCount1");
        }

        private void OnBallLaunched(SoccerBall soccerBall)
        {
            // Both handlers are removed again in SoccerBallDestroyed, so a destroyed ball's events
            // no longer point at this object.
            soccerBall.Hit += OnBallHit;
            soccerBall.Destroyed += SoccerBallDestroyed;
        }

        private void SoccerBallDestroyed(SoccerBall soccerBall)
        {
            soccerBall.Hit -= OnBallHit;
            soccerBall.Destroyed -= SoccerBallDestroyed;
        }

        private void OnBallHit(SoccerBallHitArgs soccerBallHitArgs)
        {
            // Only a ball's first hit counts, and only when it strikes a Target-type object.
            if (soccerBallHitArgs.IsFirstHit && soccerBallHitArgs.TargetType == SoccerBallTargetType.Target)
            {
                CurrentHitCount++;
            }
        }

        private void SaveBestScore()
        {
            if (CurrentHitCount > BestHitCount)
            {
                bestHitCount.Save(CurrentHitCount);
                FunctionUtil.SafeInvoke(BestHitCountChanged, this);
            }
        }

        /// <summary>
        /// A round starts at zero on WaitForFire and the best score is saved on Observation.
        /// </summary>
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
