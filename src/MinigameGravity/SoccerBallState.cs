using UnityEngine;
using BelmeZa;

namespace MinigameGravity {
   /// <summary>
   /// The base class for the various states of the soccerball.
   /// </summary>
   public abstract class SoccerBallState : UnityBehaviour {
      
      /// <summary>
      /// Update the soccerball while in this state
      /// </summary>
      /// <param name="soccerBall"></param>
      public virtual void UpdateSoccerBall(SoccerBall soccerBall) {
      
      }

      /// <summary>
      /// Returns if the ball is released or not (takes into account complex transitions)
      /// </summary>
      /// <returns></returns>
      public virtual bool IsReleased(SoccerBall soccerBall) {
         // Default for states where the ball is still held by the cannon.
         return false;
      }

   }
}
