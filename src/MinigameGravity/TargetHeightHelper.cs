using UnityEngine;
using BelmeZa;

namespace MinigameGravity {
   /// <summary>
   /// this is an editor-only util to help figure out the wy height for our
   /// target spawn
   /// </summary>
   public class TargetHeightHelper : UnityBehaviour {
      /// <summary>
      /// We need a reference to the gun
      /// </summary>
      [SerializeField]
      private Transform launchPoint;

      /// <summary>
      /// Launch angle in degrees passed to the trajectory calculation.
      /// </summary>
      [SerializeField]
      private float angle;

      /// <summary>
      /// How many sample lines are drawn; zero or less draws nothing.
      /// </summary>
      [SerializeField]
      private int divisions;

      /// <summary>
      /// This draws our gizmos
      /// </summary>
      void OnDrawGizmos() {
         // Searched every gizmo draw, so it works in the editor without play mode.
         MinigameConfig minigameConfig = FindObjectOfType<MinigameConfig>();
         if (launchPoint && minigameConfig) {
            for (int i = 0; i < divisions; i++) {
               float v = minigameConfig.LaunchVelocity;
               float y0 = launchPoint.transform.position.y;
               TrajectoryCalculator trajectory = new TrajectoryCalculator(angle, v, 0, minigameConfig.Gravity);
               // Samples i/divisions of the unit range, e.g. 4 divisions gives 0, 0.25, 0.5 and
               // 0.75; 1 itself is never drawn.
               trajectory.Recalculate(1f*((float) i/divisions));
               Vector3 root = launchPoint.transform.position;
               Vector3 goal = root + transform.rotation*trajectory.Position;
               Gizmos.DrawLine(root, goal);
            }
         }
      }
   }
}
