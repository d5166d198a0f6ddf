using System;
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;

namespace MinigameGravity {
   /// <summary>
   /// This watches our minigame state and everytime we start a new clipse,
   /// spawns the Targets.
   /// </summary>
   public class TargetSpawner : UnityBehaviour {
      /// <summary>
      /// Event recieved when we destry all of our targets and they think they hit the goal.
      /// </summary>
      public event Action ObjectiveTargetHitReached;

      /// <summary>
      /// Every time the count of remaining targets changes, this event happens with the total remaining count
      /// </summary>
      public event Action<int> RemainingTargetCountChanged;

      #region Interal Properties

      /// <summary>
      /// We need a reference to the cannon, which has the config data on where to shoot from,
      /// and is the anchor point for our sweep test.
      /// </summary>
      [SerializeField]
      [SerializationOptions(AutoInject = true, RequireNotNull = true)]
      private Launcher launcher;

      /// <summary>
      /// We need to be able to garbage collect!  So we keep a list of what we instantiate.
      /// </summary>
      private readonly List<Target> liveTargets = new List<Target>();

      /// <summary>
      /// The prefab every target is instantiated from.
      /// </summary>
      [SerializationOptions(RequireNotNull = true)]
      [SerializeField]
      private Target targetPrefab;

      /// <summary>
      /// Config for spawning
      /// </summary>
      [SerializeField]
      [SerializationOptions(AutoInject = true, RequireNotNull = true)]
      private MinigameConfig config;

      /// <summary>
      /// Minigame object, for registering our events
      /// </summary>
      [SerializeField]
      [SerializationOptions(AutoInject = true, RequireNotNull = true)]
      private Minigame minigame;

      /// <summary>
      /// Used to pick locations for our targets.
      /// </summary>
      [SerializeField]
      [SerializationOptions(AutoInject = true, RequireNotNull = true)]
      private TargetSpawnerLocationPicker locationPicker;

      /// <summary>
      /// Flag noting whether we're spawning or not (and can be used to cancel a spawn procedure)
      /// </summary>
      private bool spawning;

      /// <summary>
      /// The number of targets we have left to spawn this simulation.
      /// </summary>
      private int remainingSpawnCount;

      /// <summary>
      /// Total sum of targets both alive AND not yet spawned.
      /// </summary>
      private int TotalRemainingTargetCount {
         // Counts live targets too, so a hit reduces this by one only when no refill replaced it
         // from the pool.
         get { return remainingSpawnCount + liveTargets.Count; }
      }

      #endregion

      #region State updates

      /// <summary>
      /// Begin spawning new targets now.
      /// </summary>
      private void StartSpawning() {
         spawning = true;
         // The total pool is spawned gradually, never more than NumberOfConcurrentTargets alive at
         // once.
         remainingSpawnCount = config.TotalTargetsToHit;
         // Makes every spawn location available again for the new round.
         locationPicker.Reset();

         FillTargets();
         // Raised after FillTargets so the count reflects the initial batch.
         FunctionUtil.SafeInvoke(RemainingTargetCountChanged, TotalRemainingTargetCount);
      }

      /// <summary>
      /// Abort spawning new targets now.
      /// </summary>
      private void StopSpawning() {
         spawning = false;
      }

      #endregion

      /// <summary>
      /// Destroy all of the existing class, in this case, all of the targets.
      /// </summary>
      private void DestroyTargets() {
         // Cleared first so nothing refills while targets are being destroyed.
         spawning = false;
         for (int i = 0; i < liveTargets.Count; i++) {
            // Destroyed targets stay subscribed to FirstSoccerBallHit, but they are removed from
            // the list below.
            liveTargets[i].DestroyTarget();
         }
         liveTargets.Clear();
      }

      /// <summary>
      /// Check to see if we need to respawn targets (or possibly spawn them for the first time),
      /// and if so do so.
      /// </summary>
      private void FillTargets() {
         if (!spawning)
            return;
         
         // Loop runs from the live count up to the concurrency limit, so it only tops up missing
         // slots.
         for (int i = liveTargets.Count; i < config.NumberOfConcurrentTargets; i++) {
            TrySpawnTarget();
         }
      }

      /// <summary>
      /// Try to spawn a target, but doesn't really do anything extra like other methods.
      /// </summary>
      private void TrySpawnTarget() {
         // Once the pool is used up, empty slots stay empty.
         if (remainingSpawnCount > 0)
            SpawnTarget();
      }

      /// <summary>
      /// Instantiate a new target and place it at a picked location.
      /// </summary>
      private void SpawnTarget() {
         Target target = targetPrefab.Instantiate();

         // The target is instantiated first because the picker tests spawn spots with this
         // target's own collider.
         Vector3 location = locationPicker.PickLocation(target, launcher.transform, config);
         target.SpawnAt(location, launcher.transform.position);
         liveTargets.Add(target);
         // Decremented only after a successful placement.
         remainingSpawnCount--;

         // Each target is heard once; the handler unsubscribes itself.
         target.FirstSoccerBallHit += TargetOnFirstSoccerBallHit;
      }

      /// <summary>
      /// At this point, we need to remove a target, respawn new ones, break complication, etc.
      /// </summary>
      /// <param name="target"></param>
      private void TargetOnFirstSoccerBallHit(Target target) {
         target.FirstSoccerBallHit -= TargetOnFirstSoccerBallHit;
         // Removed before refilling so the freed slot can be filled.
         liveTargets.Remove(target);

         FillTargets(); // for when we skip simulation states
         FunctionUtil.SafeInvoke(RemainingTargetCountChanged, TotalRemainingTargetCount);

         // Zero total after the refill means no live targets remain and the pool is also
         // exhausted.
         if (TotalRemainingTargetCount == 0) {
            FunctionUtil.SafeInvoke(ObjectiveTargetHitReached);
         }
      }

      /// <summary>
      /// Base on the minigame state, destroy targets, spawn new targets
      /// </summary>
      /// <param name="minigameGravityState"></param>
      private void MinigameOnStateChanged(MinigameGravityState minigameGravityState) {
         if (minigameGravityState == MinigameGravityState.WaitForFire) {
            // Each round start throws away the old round before starting a fresh one.
            DestroyTargets();
            StartSpawning();
         }

         if (minigameGravityState == MinigameGravityState.Firing) {
            // do nothing.
         }

         if (minigameGravityState == MinigameGravityState.Observation) {
            // Stopping only blocks refills; targets already alive stay and can still be hit.
            StopSpawning();
         }
      }

      #region Unity Lifecycle

      /// <summary>
      /// Just register for events.
      /// </summary>
      private void Awake() {
         // Subscribed in Awake so the first state change is not missed.
         this.minigame.StateChanged += MinigameOnStateChanged;
      }
      #endregion
   }
}
