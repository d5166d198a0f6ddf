using UnityEngine;
using BelmeZa;

namespace MinigameGravity {
   /// <summary>
   /// An object which marks a potential spawn location for a target.
   /// </summary>
   public class TargetSpawnLocation : UnityBehaviour {

      /// <summary>
      /// Turn ourselves off so we're not visible in-game
      /// </summary>
      void Start() {
         // Only the transform position is used later, which stays readable while the object is
         // inactive.
         gameObject.SetActive(false);
      }
   }
}
