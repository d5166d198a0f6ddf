/*
 * Draws an elliptical orbit with a LineRenderer in local space. When the view mode changes and the
 * orbit should be visible, the line is rebuilt by sampling the orbit. Every frame the renderer is
 * enabled or disabled by the same visibility test.
 */
using BelmeZa;
using UnityEngine;


namespace SolarSystem
{
    [RequireComponent(typeof(LineRenderer))]
    public class OrbitDrawer : UnityBehaviour
    {
        #region Fields

        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private ViewMode viewMode;

        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private EllipticalOrbit orbit;

        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private LineRenderer lineRenderer;


        // Project to xz is added to the calulations
        private const float offsetY = 0.0f;

        [SerializeField]
        private Color orbitColor = Color.grey;

        /// <summary>
        /// Ninety divisions of 4 degrees cover 0 to 356 degrees. Vertex 90 repeats the 0-degree
        /// point to close the loop, hence 91 vertices.
        /// </summary>
        private const int divisions = 90;

        #endregion

        #region Private properties

        private bool IsVisible
        {
            get { return this.viewMode.ShouldDrawOrbit(this.orbit); }
        }

        #endregion

        #region Private methods

        private void SetupLineRenderer()
        {
            // The serialized reference is replaced by the LineRenderer on this object.
            this.lineRenderer = gameObject.GetComponent<LineRenderer>();
            this.lineRenderer.useWorldSpace = false;
            this.lineRenderer.SetVertexCount(divisions + 1);

            for (var i = 0; i < divisions; i++)
            {
                float sampleAngle = 4.0f * i;

                Vector2 position = this.orbit.SamplePositionAt(sampleAngle);

                Vector3 pos = new Vector3(position.x, 0.0f, position.y);
                // The scale factor is read at rebuild time, so the shape reflects the scales in
                // effect when the view mode changed.
                pos *= this.orbit.OrbitScaleFactor;

                this.lineRenderer.SetPosition(i, pos);
            }

            {
                Vector2 position = this.orbit.SamplePositionAt(0);

                Vector3 pos = new Vector3(position.x, 0.0f, position.y);
                pos *= this.orbit.OrbitScaleFactor;

                this.lineRenderer.SetPosition(divisions, pos);
            }

            this.lineRenderer.SetColors(this.orbitColor, this.orbitColor);
        }


        private void Awake()
        {
            // Subscribing in Awake means the first view mode change already reaches this drawer.
            this.viewMode.ViewModeChanged += this.ViewModeOnViewModeChanged;
        }

        private void ViewModeOnViewModeChanged(ViewMode viewMode)
        {
            if (this.IsVisible == true)
            {
                this.SetupLineRenderer();
            }
        }

        private void Update()
        {
            this.lineRenderer.enabled = this.IsVisible;
        }

        #endregion
    }
}
