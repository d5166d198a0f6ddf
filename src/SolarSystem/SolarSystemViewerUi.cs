/*
 * Links the solar system viewer to its UI. Viewer awake and start are forwarded to the plate
 * handler. Each UpdateUi works out crosshair visibility and refreshes the plate for the current
 * viewpoint. Visibility is exposed through CrosshairState.
 */
using Crosshair;
using BelmeZa;
using UnityEngine;

namespace SolarSystem
{
    public class SolarSystemViewerUi : UnityBehaviour, CrosshairVisibility
    {
        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        CrosshairAdapter crosshair;
        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        GenericInformationPanel panel;
        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        PlateStateHandler plateHandler;

        bool isCrosshairVisible;

        public void OnViewerAwake(SolarSystemViewer solarSystemViewer)
        {
            plateHandler.OnViewerAwake(solarSystemViewer);
        }

        public void OnViewerStart(SolarSystemViewer solarSystemViewer)
        {
            plateHandler.OnViewerStart(solarSystemViewer);
        }

        public void UpdateUi(SolarSystemViewer viewer)
        {
            UpdateCrosshair(viewer, viewer.CurrentViewpoint);
            UpdatePlate(viewer, viewer.CurrentViewpoint);
        }

        void UpdateCrosshair(SolarSystemViewer solarSystemViewer, Viewpoint currentViewpoint)
        {
            // Hidden while examining a body or while a transition viewpoint, such as a fade, is
            // current.
            isCrosshairVisible = !currentViewpoint.IsExamining && !currentViewpoint.IsTransitionViewpoint;
        }

        void UpdatePlate(SolarSystemViewer solarSystemViewer, Viewpoint currentViewpoint)
        {
            plateHandler.UpdatePlate(solarSystemViewer, currentViewpoint);
        }

        public CrosshairState CrosshairState
        {
            get
            {
                // Builds a new state on every read from the cached flag, so it reflects the most
                // recent UpdateUi call.
                return new CrosshairState
                {
                    IsCrosshairVisible = isCrosshairVisible
                };
            }
        }
    }
}
