/*
 * Small float and vector helpers: putting a pair of bounds in order, reading or writing one
 * Vector3 component chosen by Axis, and a smoothed interpolation.
 */
using UnityEngine;

namespace MinigameGravity
{
    public static class GravityMath
    {
        // Helper methods
        public static void SwapMinMax(ref float min, ref float max)
        {
            if (min > max)
            {
                float temp = max;
                max = min;
                min = temp;
            }
        }

        /// <summary>
        /// Any axis other than X or Y maps to the z component, both here and in SetAxis.
        /// </summary>
        public static float GetAxis(Vector3 vector, Axis axis)
        {
            if (axis == Axis.X)
            {
                return vector.x;
            }
            else if (axis == Axis.Y)
            {
                return vector.y;
            }
            else
            {
                return vector.z;
            }
        }

        public static void SetAxis(ref Vector3 vector, float value, Axis axis)
        {
            if (axis == Axis.X)
            {
                vector.x = value;
            }
            else if (axis == Axis.Y)
            {
                vector.y = value;
            }
            else
            {
                vector.z = value;
            }
        }

        public static float EaseInOut(float from, float to, float t)
        {
            // Applying SmoothStep twice gives a steeper S-curve: t = 0.25 becomes about 0.156 and
            // then about 0.066, while t = 0.5 stays at the midpoint.
            return Mathf.Lerp(from, to, Mathf.SmoothStep(0f, 1f, Mathf.SmoothStep(0f, 1f, t)));
        }
    }
}
