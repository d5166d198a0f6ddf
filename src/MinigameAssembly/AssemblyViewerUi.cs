/*
 * Per-frame UI for the assembly viewer. AssemblyViewer calls UpdateUi in each LateUpdate, which
 * refreshes the floor plate, the connector indicators and the crosshair flag in that order.
 * Crosshair visibility is cached here and handed out through the CrosshairState property for the
 * crosshair system to read. ShowArrow forwards the viewer's idle hint to the alignment arrow.
 */
using BelmeZa;
using MinigameAlignment;
using UnityEngine;

namespace MinigameAssembly
{
    public class AssemblyViewerUi : UnityBehaviour, Crosshair.CrosshairVisibility
    {
        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private Crosshair.CrosshairAdapter crosshairAdapter;
        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private PlateStateHandler plateHandler;
        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private ConnectorUi connectorUi;
        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private AlignmentArrow arrow;

        private bool isCrosshairVisible;

        public void OnViewerStart(AssemblyViewer assemblyViewer)
        {
            plateHandler.OnViewerStart(assemblyViewer);
        }

        public void UpdateUi(AssemblyViewer viewer)
        {
            UpdatePlate(viewer, viewer.CurrentViewpoint);
            UpdateConnectorUi(viewer);
            UpdateCrosshair(viewer, viewer.CurrentViewpoint);
        }

        private void UpdateCrosshair(AssemblyViewer assemblyViewer, Viewpoint currentViewpoint)
        {
            // Hidden while a module is being examined or while a transition viewpoint is active,
            // the same condition PlateStateHandler uses to hide the plate.
            isCrosshairVisible = !currentViewpoint.IsExamining && !currentViewpoint.IsTransitionViewpoint;
        }

        private void UpdatePlate(AssemblyViewer assemblyViewer, Viewpoint currentViewpoint)
        {
            plateHandler.UpdatePlate(assemblyViewer, currentViewpoint);
        }

        private void UpdateConnectorUi(AssemblyViewer assemblyViewer)
        {
            connectorUi.UpdateIndicators(assemblyViewer);
        }

        public void ShowArrow(ArrowTarget target)
        {
            arrow.AddTarget(target, 1.0f);
        }

        /// <summary>
        /// Builds a new state from the flag cached by the most recent UpdateUi, so it reflects the
        /// last frame that ran UpdateUi.
        /// </summary>
        public Crosshair.CrosshairState CrosshairState
        {
            get {
                return new Crosshair.CrosshairState() {
                    IsCrosshairVisible = isCrosshairVisible
                };
            }
        }
    }
}
