using UnityEngine;

namespace MinigameGravity {
   /// <summary>
   /// The state of the soccer ball after it has been released from the cannon's hand
   /// </summary>
   public class SoccerBallReleased : SoccerBallState {

      /// <summary>
      /// The object on the cannon this soccer ball should was released from.
      /// </summary>
      private Transform releaseTransform;

      /// <summary>
      /// Release the ball from the cannon
      /// </summary>
      /// <param name="soccerBall"></param>
      public void Release(SoccerBall soccerBall, Transform releaseTransform) {

      }

      /// <summary>
      /// We are here, and no other states are this one
      /// </summary>
      /// <param name="soccerBall"></param>
      /// <returns></returns>
      public override bool IsReleased(SoccerBall soccerBall) {
         // This is the only state that reports released; every other state falls back to the base
         // false.
         return true;
      }

   }
}
