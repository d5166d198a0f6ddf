using UnityEngine;
using BelmeZa;

namespace SolarSystem
{
    /// <summary>
    ///   Orbit which is anchored to the cameras movements. Can be used for moons,
    ///   so that they follow the camera sun
    /// </summary>
    public class ImmobileOrbit : Orbit
    {
        #region Public Properties

        public override float BodyScale
        {
            get { return 1.0f; }
        }

        #endregion

        #region Fields

        private Vector3 floatingCameraOffset;

        #endregion

        #region Public methods

        public override Vector2 SamplePositionAt(float degrees)
        {
            return new Vector2(0, 0);
        }

        /// <summary>
        /// Zero scales sampled positions to the origin, so any orbit line drawn from it collapses
        /// to a point.
        /// </summary>
        public override float OrbitScaleFactor
        {
            get { return 0f; }
        }

        #endregion

        #region Private methods

        private void Update()
        {
            this.transform.localPosition = this.floatingCameraOffset;
        }

        // Event receiver 
        public void OnCameraMoved(Vector3 offset, Vector3 totalOffset)
        {
            // Accumulates offset, the movement of this call, onto the stored value.
            this.floatingCameraOffset += offset;
        }

        #endregion
    }
}
