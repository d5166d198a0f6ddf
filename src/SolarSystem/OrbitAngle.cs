/*
 * Orients a body's transform from its orbit inclination, its yaw and, optionally, its parent's
 * rotation. Start queues three one-shot steps with the shared TaskRunner. The runner executes them
 * in its next LateUpdate, sorted by their Order values. All three steps read and write the same
 * rotation, so that order decides the final result.
 */
using BelmeZa;
using AllalorTools;
using SolarSystem;
using UnityEngine;

namespace SolarSystem
{
    /// <summary>
    /// Sets rotation of a object to it's inclination on parent axis
    /// </summary>
    public class OrbitAngle : UnityBehaviour
    {
        #region Fields

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private CelestialBody body;

        #endregion

        #region Private Properties

        private float OrbitInclination
        {
            get
            {
                float angle = this.body.OrbitInclination;

                return angle;
            }
        }

        private float OrbitYaw
        {
            get { return this.body.OrbitYaw; }
        }

        #endregion

        #region Private methods

        private void Start()
        {
            TaskRunner.Instance.AddAction((int)Order.AddLocalInclinationAngle, this.AddLocalOrbitAngle);
            TaskRunner.Instance.AddAction((int)Order.AddLocalParentRotation, this.AddParentRotation);
            TaskRunner.Instance.AddAction((int)Order.AddLocalOrbitYawAngle, this.AddOrbitYaw);
        }

        private void AddOrbitYaw()
        {
            var r = this.transform.localEulerAngles;

            // Subtracts the yaw from the current local Y angle; X and Z keep the Euler values read
            // back from the rotation.
            r.y += -this.OrbitYaw;

            this.transform.localRotation = Quaternion.Euler(r);
        }

        private void AddLocalOrbitAngle()
        {
            var q = Quaternion.AngleAxis(this.OrbitInclination, Vector3.left);
            // Multiplying on the right applies the tilt about the object's own left axis, after
            // any rotation already present.
            this.transform.localRotation = this.transform.localRotation* q;
        }

        private void AddParentRotation()
        {
            if (this.body.Parent.HasValue && this.body.AddParentAxialRotation == true)
            {
                // Composes in world space with whatever rotation the parent has at the moment this
                // step runs.
                this.transform.rotation = this.transform.rotation * this.body.Parent.Value.transform.rotation;
            }
            else if(this.body.AddParentAxialRotation == true)
            {
                Debug.Log("Child wants to add parent orbit inclination, but does not have a parent", this.gameObject);
            }
        }
        #endregion
    }
}
