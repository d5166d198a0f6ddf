/*
 * Runs the minigame's round state and broadcasts each change through StateChanged. Start enters
 * the configured start state. The launcher's ball launch moves WaitForFire to Firing, and the
 * target spawner reaching its objective moves Firing to Observation. Reset calls Reset on every
 * Resetable found in the scene, then returns to WaitForFire.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MinigameGravity
{
    public class Minigame : BelmeZa.UnityBehaviour
    {
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        [SerializeField]
        private TargetSpawner targetSpawner;

        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private Launcher launcher;

        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        [SerializeField]
        private MinigameConfig config;

        [SerializeField]
        private MinigameGravityState startGravityState;

        private MinigameGravityState currentGravityState;

        public event Action<MinigameGravityState> StateChanged;

        /// <summary>
        /// Resetables are reset before the state change, so listeners reacting to WaitForFire see a
        /// scene that is already reset.
        /// </summary>
        public void Reset()
        {
            ObjectFinder<Resetable> finder = new ObjectFinder<Resetable>();

            IEnumerator<Resetable> iterator = finder.FindFromGameObjects();
            while (iterator.MoveNext())
            {
                iterator.Current.Reset();
            }

            ChangeState(MinigameGravityState.WaitForFire);
        }

        private void ChangeState(MinigameGravityState newGravityState)
        {
            currentGravityState = newGravityState;
            StateChanged.SafeInvoke(newGravityState);
        }

        private void Start()
        {
            ChangeState(startGravityState);
        }

        private void Awake()
        {
            launcher.BallLaunched += LauncherOnBallLaunched;
            targetSpawner.ObjectiveTargetHitReached += TargetSpawnerOnObjectiveTargetHitReached;
        }

        private void TargetSpawnerOnObjectiveTargetHitReached()
        {
            // Events arriving in any other state are ignored; later launches during Firing, for
            // instance, do not change state.
            if (currentGravityState == MinigameGravityState.Firing)
            {
                ChangeState(MinigameGravityState.Observation);
            }
        }

        private void LauncherOnBallLaunched(SoccerBall soccerBall)
        {
            if (currentGravityState == MinigameGravityState.WaitForFire)
            {
                ChangeState(MinigameGravityState.Firing);
            }
        }
    }
}
