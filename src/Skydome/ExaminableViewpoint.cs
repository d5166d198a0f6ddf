/*
 * Holds an on/off flag. While the flag is on, RotateRotator turns a viewpoint's rotator so it
 * faces away from the viewer's current head direction.
 */
using UnityEngine;

namespace Skydome {
   public class ExaminableViewpoint {
      private bool enabled;
      
      public void Toggle() {
         enabled = !enabled;
      }

      public bool IsEnabled() {
         return enabled;
      }

      public void SetState(bool state) {
         enabled = state;
      }

      /// <summary>
      /// When the flag is off, the rotator keeps its rotation. Example: a head facing +z gives a
      /// rotator that looks along -z.
      /// </summary>
      public void RotateRotator(SkydomeViewer skydomeViewer, Viewpoint viewpoint, HeadRotationDelta rotationDelta) {
         ViewpointRotator rotator = viewpoint.Rotator;
         if (enabled) {
            Vector3 viewDirection = skydomeViewer.HeadRotation * Vector3.forward;
            Vector3 negativeViewDirection = -viewDirection;
            Quaternion rotation = Quaternion.LookRotation(negativeViewDirection);
            rotator.transform.rotation = rotation;
         }
      }
   }
}
