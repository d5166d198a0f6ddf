using BelmeZa;
using UnityEngine;

namespace MinigameGravity
{
    public class BindRotationWithObject : BindRotation
    {
        // Inspector
        [SerializeField] [SerializationOptions(RequireNotNull = true)]
        private Transform otherObject;

        // State
        private Vector3 lastFrameEuler;
        private Vector3 deltaEuler;

        // BindRotation
        protected override float GetDelta(Axis axis)
        {
            if (axis == Axis.X)
            {
                return deltaEuler.x;
            }
            else if (axis == Axis.Y)
            {
                return deltaEuler.y;
            }
            else
            {
                return deltaEuler.z;
            }
        }

        // Handlers
        private void Update()
        {
            // Calculate the delta rotation
            deltaEuler = otherObject.transform.eulerAngles - lastFrameEuler;
            // The first frame measures against zero, so the first delta equals the object's whole
            // rotation.
            lastFrameEuler = otherObject.transform.eulerAngles;

            // Normalize the angle to be -180 to 180
            deltaEuler.x = new EulerAngle(deltaEuler.x).GetDegrees();
            deltaEuler.y = new EulerAngle(deltaEuler.y).GetDegrees();
            deltaEuler.z = new EulerAngle(deltaEuler.z).GetDegrees();
        }
    }
}
