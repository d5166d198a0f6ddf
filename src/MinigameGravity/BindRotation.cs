/*
 * Turns this object's local rotation each LateUpdate, using per-axis deltas that subclasses supply
 * through GetDelta. Each RotationDirectionMap entry reads the delta of its boundAxis, scales it by
 * speedFactor, and turns the object about its boundTo axis. When clamp is set, the entry then
 * undoes that step if the resulting angle on boundTo falls outside its bounds. Entries run in list
 * order and each rereads the transform, so later entries see the rotation left by earlier ones.
 * Nothing moves until IsEnabled is set, either by startEnabled in Awake or from outside.
 */
using System;
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;
using UnityEngine.Serialization;

namespace MinigameGravity
{
    public abstract class BindRotation : UnityBehaviour
    {
        [Serializable]
        public class RotationDirectionMap
        {
            /// <summary>
            /// FormerlySerializedAs keeps values that were saved under the old field names.
            /// boundAxis is the source axis read through GetDelta, and boundTo is the axis this
            /// object turns about.
            /// </summary>
            [FormerlySerializedAs("viewerAxis")] public Axis boundAxis;
            [FormerlySerializedAs("objectAxis")] public Axis boundTo;

            [SerializeField] private float rotationBound0;
            [SerializeField] private float rotationBound1;
            public float speedFactor;

            public bool clamp = true;

            /// <summary>
            /// The bounds can be entered in either order: with 45 and -10, MinRotation is -10 and
            /// MaxRotation is 45.
            /// </summary>
            public float MinRotation
            {
                get
                {
                    float min = rotationBound0;
                    float max = rotationBound1;
                    GravityMath.SwapMinMax(ref min, ref max);
                    return min;
                }
            }

            public float MaxRotation
            {
                get
                {
                    float min = rotationBound0;
                    float max = rotationBound1;
                    GravityMath.SwapMinMax(ref min, ref max);
                    return max;
                }
            }
        }

        // Inspector
        [SerializeField] [SerializationOptions(RequireNotNull = true)]
        private List<RotationDirectionMap> map;

        [SerializeField] private bool startEnabled;

        public bool IsEnabled { get; set; }

        protected abstract float GetDelta(Axis axis);

        private Quaternion AddRotationToAxis(Axis axis, float delta, RotationDirectionMap mapValue)
        {
            // Example: a delta of 2 with speedFactor 1.5 gives a 3 degree turn.
            delta *= mapValue.speedFactor;
            if (axis == Axis.X)
            {
                return Quaternion.Euler(delta, 0, 0);
            }
            else if (axis == Axis.Y)
            {
                return Quaternion.Euler(0, delta, 0);
            }
            else // axis == Axis.Z
            {
                return Quaternion.Euler(0, 0, delta);
            }
        }

        private Quaternion Clamp(Axis axis, Vector3 startEuler, Vector3 modifiedEuler, RotationDirectionMap mapValue)
        {
            Quaternion correctRotation = Quaternion.identity;

            if (!mapValue.clamp)
            {
                return correctRotation;
            }

            // Both angle sets go through EulerAngle.NormalizeVector before the bound comparisons
            // below.
            startEuler = EulerAngle.NormalizeVector(startEuler);
            modifiedEuler = EulerAngle.NormalizeVector(modifiedEuler);

            // Clamp rotation
            if (axis == Axis.X && modifiedEuler.x > mapValue.MaxRotation)
            {
                // The correction undoes this frame's whole step rather than stopping at the bound.
                // With bounds -30..30, x at 25 and a 10 degree step, the result of 35 is over 30,
                // so the inverse of a 10 degree turn brings x back to about 25.
                correctRotation = Quaternion.Inverse(Quaternion.Euler(modifiedEuler.x - startEuler.x, 0, 0));
            }

            if (axis == Axis.Y && modifiedEuler.y > mapValue.MaxRotation)
            {
                correctRotation = Quaternion.Inverse(Quaternion.Euler(0, modifiedEuler.y - startEuler.y, 0));
            }

            if (axis == Axis.Z && modifiedEuler.z > mapValue.MaxRotation)
            {
                correctRotation = Quaternion.Inverse(Quaternion.Euler(0, 0, modifiedEuler.z - startEuler.z));
            }

            if (axis == Axis.X && modifiedEuler.x < mapValue.MinRotation)
            {
                correctRotation = Quaternion.Inverse(Quaternion.Euler(modifiedEuler.x - startEuler.x, 0, 0));
            }

            if (axis == Axis.Y && modifiedEuler.y < mapValue.MinRotation)
            {
                correctRotation = Quaternion.Inverse(Quaternion.Euler(0, modifiedEuler.y - startEuler.y, 0));
            }

            if (axis == Axis.Z && modifiedEuler.z < mapValue.MinRotation)
            {
                correctRotation = Quaternion.Inverse(Quaternion.Euler(0, 0, modifiedEuler.z - startEuler.z));
            }

            return correctRotation;
        }

        private void LateUpdate()
        {
            if (IsEnabled)
            {
                for (int i = 0; i < map.Count; i++)
                {
                    Quaternion rotation = transform.localRotation;
                    Vector3 euler = transform.localEulerAngles;

                    var mapValue = map[i];

                    float delta = GetDelta(mapValue.boundAxis);
                    // Multiplying on the right turns the object about its own local boundTo axis.
                    rotation *= AddRotationToAxis(mapValue.boundTo, delta, mapValue);

                    transform.localRotation = rotation;
                    // euler was read before the turn, so Clamp receives the angles from before and
                    // after this entry's step.
                    Quaternion correctRotation = Clamp(mapValue.boundTo, euler, transform.localEulerAngles, mapValue);

                    transform.localRotation = correctRotation * transform.localRotation;
                }
            }
        }

        private void Awake()
        {
            if (startEnabled)
            {
                IsEnabled = true;
            }
        }
    }
}
