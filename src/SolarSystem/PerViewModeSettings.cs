/*
 * Serializable bundle of per-view-mode values for a body: orbit and body scale, axial-rotation and
 * orbit time multipliers, and visibility. Defaults are 1 and visible. The values are set only
 * through Unity serialization because the properties are read-only, and view mode states choose
 * which bundle applies.
 */
using BelmeZa;
using UnityEngine;

namespace SolarSystem
{
    [System.Serializable]
    public class PerViewModeSettings
    {
        #region Fields


        [SerializeField]
        private float orbitScale = 1;

        [SerializeField]
        private float bodyScale = 1;

        [SerializeField]
        private float axialRotationTimeDilatation = 1;

        [SerializeField]
        private float orbitTimeDilatation = 1;

        [SerializeField]
        private bool isVisible = true;

        #endregion

        #region Public Properties

        public float OrbitScale
        {
            get { return this.orbitScale; }
        }

        public float BodyScale
        {
            get { return this.bodyScale; }
        }

        public float AxialRotationTimeDilatation
        {
            get { return this.axialRotationTimeDilatation; }
        }

        public float OrbitTimeDilatation
        {
            get { return this.orbitTimeDilatation; }
        }

        public bool IsVisible
        {
            get { return isVisible; }
        }
        #endregion
    }
}
