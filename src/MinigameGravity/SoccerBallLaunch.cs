using UnityEngine;

namespace MinigameGravity {
   /// <summary>
   /// The state of the ball while it's flying through the air after being fired.
   /// </summary>
   public class SoccerBallLaunch : SoccerBallState {

      /// <summary>
      /// The object on the cannon this soccer ball should be released from.
      /// </summary>
      private Transform releaseTransform;

      /// <summary>
      /// Launch the ball the first frame in this state.
      /// </summary>
      /// <param name="soccerBall"></param>
      /// <param name="launchSpeed"></param>
      public void LaunchTowards(SoccerBall soccerBall, Transform spawnTransform, Transform releaseTransform, float launchSpeed) {
         this.releaseTransform = releaseTransform;

         // The spawn state made the body kinematic, so physics must be turned back on before a
         // velocity can take effect.
         soccerBall.rigidbody.isKinematic = false;
         // Velocity follows the spawn transform's forward axis, scaled by launchSpeed in units per
         // second.
         soccerBall.rigidbody.velocity = spawnTransform.rotation * Vector3.forward * launchSpeed;
      }

      /// <summary>
      /// Update the state of the object
      /// </summary>
      /// <param name="soccerBall"></param>
      public override void UpdateSoccerBall(SoccerBall soccerBall) {
         if (ShouldSwitchToReleasedState(soccerBall)) {
            soccerBall.Release(releaseTransform);
         }
      }


      /// <summary>
      /// Check to see if the ball has moved away from the cannon enough to enable it.
      /// </summary>
      /// <param name="soccerBall"></param>
      /// <returns></returns>
      private bool ShouldSwitchToReleasedState(SoccerBall soccerBall) {
         const float THRESHHOLD = .05f;

         // The release point is taken in the ball's local space so only its distance along the
         // ball's forward axis matters.
         Vector3 releaseLocationWorld = releaseTransform.transform.position;
         Vector3 releaseLocationLocal = soccerBall.transform.InverseTransformPoint(releaseLocationWorld);
         // Once the release point is at most 0.05 units in front of the ball (or behind it) the
         // ball has cleared it.
         return releaseLocationLocal.z <= THRESHHOLD;
      }

   }
}
