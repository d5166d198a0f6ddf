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
        private int lastUpdateFrame = int.MinValue;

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
            // Start from the current rotation when the previous frame was not tracked
            if (lastUpdateFrame != Time.frameCount - 1)
            {
                lastFrameEuler = otherObject.transform.eulerAngles;
            }
            lastUpdateFrame = Time.frameCount;

            // Calculate the delta rotation
            deltaEuler = otherObject.transform.eulerAngles - lastFrameEuler;
            // The first tracked frame measures against the current rotation, so the first delta is zero.
            lastFrameEuler = otherObject.transform.eulerAngles;

            // Normalize the angle to be -180 to 180
            deltaEuler.x = new EulerAngle(deltaEuler.x).GetDegrees();
            deltaEuler.y = new EulerAngle(deltaEuler.y).GetDegrees();
            deltaEuler.z = new EulerAngle(deltaEuler.z).GetDegrees();
        }
    }
}
