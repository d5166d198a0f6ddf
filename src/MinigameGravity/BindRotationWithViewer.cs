/*
 * Drives BindRotation from the head's per-frame rotation change, returning the HeadRotationDelta
 * Euler component for the requested axis; any axis other than X or Y reads Z.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameGravity
{
    public class BindRotationWithViewer : BindRotation
    {
        [SerializeField] [SerializationOptions(RequireNotNull = true, AutoInject = true)]
        private HeadRotationDelta delta;

        protected override float GetDelta(Axis axis)
        {
            if (axis == Axis.X)
            {
                return delta.DeltaEuler().x;
            }
            else if (axis == Axis.Y)
            {
                return delta.DeltaEuler().y;
            }
            else // axis == Axis.Z
            {
                return delta.DeltaEuler().z;
            }
        }
    }
}
