using System;
using BelmeZa;
using UnityEngine;
using UnityEngine.Serialization;

namespace MinigameGravity {
   /// <summary>
   /// The ball fired from the cannon.
   /// </summary>
   [RequireComponent(typeof(Rigidbody))]
   public class SoccerBall : UnityBehaviour, Resetable {
      /// <summary>
      /// A Notification that the soccer ball has been hit.
      /// </summary>
      public event Action<SoccerBallHitArgs> Hit;

      /// <summary>
      /// A notification that the soccer ball has been destroyed.
      /// </summary>
      public event Action<SoccerBall> Destroyed;

      /// <summary>
      /// Notes whether or not the ball is released.
      /// </summary>
      public bool IsReleased {
         // Delegates to the current state; only SoccerBallReleased answers true, so this reads
         // false until Release has run. state is null until Spawn, Launch or Release is called.
         get { return state.IsReleased(this); }
      }

      /// <summary>
      /// The soccer hit flag
      /// </summary>
      private bool hasBeenHit;

      #region Editor Fields

      /// <summary>
      /// The state of the soccerball before it's fired.
      /// </summary>
      [SerializationOptions(RequireNotNull = true)]
      [SerializeField]
      private SoccerBallSpawn spawnState;

      /// <summary>
      /// The state of the soccerball after it's fired.
      /// </summary>
      [SerializationOptions(RequireNotNull = true)]
      [SerializeField]
      private SoccerBallLaunch launchState;

      /// <summary>
      /// The state of the soccerball after release.
      /// </summary>
      [SerializationOptions(RequireNotNull = true)]
      [SerializeField]
      private SoccerBallReleased releasedState;

      /// <summary>
      /// How long until the object is destroyed after hitting the ground.
      /// </summary>
      [SerializeField]
      private float groundHitLifespan;

      #endregion

      /// <summary>
      /// The current state of the soccerball.
      /// </summary>
      private SoccerBallState state;

      /// <summary>
      /// Spawn the ball!
      /// </summary>
      /// <param name="spawnTransform"></param>
      public void Spawn(Transform spawnTransform) {
         // Spawn positions and freezes the ball before the state switches, so the first Update in
         // the spawn state already has a transform to follow.
         spawnState.Spawn(spawnTransform);
         ChangeState(spawnState);
      }

      /// <summary>
      /// Launch the ball in a direction at a certain speed.
      /// </summary>
      /// <param name="spawnTransform"></param>
      /// <param name="releaseTransform"></param>
      /// <param name="launchSpeed"></param>
      public void Launch(Transform spawnTransform, Transform releaseTransform, float launchSpeed) {
         // The velocity is set here once; the launch state only watches for the release point
         // afterwards.
         launchState.LaunchTowards(this, spawnTransform, releaseTransform, launchSpeed);
         ChangeState(launchState);
      }

      /// <summary>
      /// Release!
      /// </summary>
      /// <param name="releaseTransform"></param>
      public void Release(Transform releaseTransform) {
         releasedState.Release(this, releaseTransform);
         ChangeState(releasedState);
      }

      /// <summary>
      /// Change to an arbitrary state.
      /// </summary>
      /// <param name="newState"></param>
      private void ChangeState(SoccerBallState newState) {
         state = newState;
      }

      /// <summary>
      /// Update the state.
      /// </summary>
      private void Update() {
         // Throws if no Spawn, Launch or Release has set a state yet.
         state.UpdateSoccerBall(this);
      }

      /// <summary>
      /// Hitting something...
      /// </summary>
      /// <param name="collision"></param>
      private void OnCollisionEnter(Collision collision) {
         // Read before setting the flag, so only the very first collision of this ball reports
         // IsFirstHit true.
         bool isFirstHit = !hasBeenHit;
         hasBeenHit = true;

         GameObject otherObject = FindOther(collision);
         // Listeners run before the lifespan is set, so they see the ball still alive.
         SoccerBallHitArgs args = InvokeHit(collision, isFirstHit, otherObject);
         SetLifeSpan(args);
      }

      /// <summary>
      /// This finds the "other" gameobject of the collision, trying to use a rigidbody first
      /// but in some cases that gave flaky results during collisions.
      /// </summary>
      /// <param name="collision"></param>
      /// <returns></returns>
      private static GameObject FindOther(Collision collision) {
         GameObject other;

         // A child collider under a rigidbody reports the rigidbody's object, so a compound target
         // is tagged once at its root.
         if (collision.rigidbody) {
            other = collision.rigidbody.gameObject;
         }
         else {
            other = collision.transform.gameObject;
         }

         return other;
      }

      /// <summary>
      /// Call the notification for a soccer hit, and return the constructed arguments.
      /// </summary>
      /// <param name="collision"></param>
      /// <param name="isFirstHit"></param>
      /// <param name="other"></param>
      /// <returns></returns>
      private SoccerBallHitArgs InvokeHit(Collision collision, bool isFirstHit, GameObject other) {
         SoccerBallHitArgs args = new SoccerBallHitArgs();
         args.SoccerBall = this;
         args.TargetType = FindTargetType(other);
         args.IsFirstHit = isFirstHit;
         args.OtherObject = other;

         FunctionUtil.SafeInvoke(Hit, args);
         return args;
      }

      /// <summary>
      /// Find the hit type by examining the tags of the hit gameobject.
      /// </summary>
      /// <param name="other"></param>
      /// <returns></returns>
      private static SoccerBallTargetType FindTargetType(GameObject other) {
         SoccerBallTargetType targetType;
         // Tags are compared exactly; any untagged or differently tagged object counts as Unknown.
         if (other.tag == "Ground") {
            targetType = SoccerBallTargetType.Ground;
         }
         else if (other.tag == "Target") {
            targetType = SoccerBallTargetType.Target;
         }
         else {
            targetType = SoccerBallTargetType.Unknown;
         }
         return targetType;
      }

      /// <summary>
      /// Use the args found during a hit to possibly set the lifespan of the object.
      /// </summary>
      /// <param name="args"></param>
      private void SetLifeSpan(SoccerBallHitArgs args) {
         // Only a ground hit starts the countdown; hits on targets or unknown objects leave the
         // ball alive.
         switch (args.TargetType) {
            case SoccerBallTargetType.Ground:
               // SetLifespanOnce is used since the ball may touch the ground many times while
               // rolling.
               LifeSpan.SetLifespanOnce(this.gameObject, groundHitLifespan);
               break;
         }
      }

      /// <summary>
      /// Invoke the destroyed event, in case anybody cares.
      /// </summary>
      protected override void OnDestroy() {
         base.OnDestroy();
         FunctionUtil.SafeInvoke(Destroyed, this);
      }

      /// <summary>
      /// This reset our object -- in this case, simply remove it from the scene.
      /// </summary>
      public void Reset() {
         // Reset removes the ball rather than restoring it; OnDestroy still raises Destroyed.
         Destroy(this.gameObject);
      }
   }
}
