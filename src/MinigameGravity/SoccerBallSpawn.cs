using UnityEngine;

namespace MinigameGravity {
   /// <summary>
   /// The state of the soccerball before it's fired.
   /// </summary>
   public class SoccerBallSpawn : SoccerBallState {

      /// <summary>
      /// The transfrom that the soccer ball is attached to
      /// </summary>
      private Transform spawnTransform;

      /// <summary>
      /// Confirm the spawn conditions for the ball.
      /// </summary>
      /// <param name="spawnTransform"></param>
      public void Spawn(Transform spawnTransform) {
         this.spawnTransform = spawnTransform;
         // Kinematic keeps gravity and collisions from moving the ball while it sits on the
         // cannon.
         this.rigidbody.isKinematic = true;
      }

      /// <summary>
      /// Update the state.
      /// </summary>
      /// <param name="soccerBall"></param>
      public override void UpdateSoccerBall(SoccerBall soccerBall) {
         // follow the spawn transform, so we stay attached
         // when the parent transform moves.
         transform.position = spawnTransform.position;
         // Only the forward direction is copied, so any roll of the spawn transform is dropped.
         transform.rotation = Quaternion.LookRotation(spawnTransform.rotation * Vector3.forward);
      }


   }
}
