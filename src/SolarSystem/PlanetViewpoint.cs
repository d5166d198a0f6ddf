/*
 * Viewpoint attached to one celestial body. On activation it switches to observation mode, selects
 * the body's group and calls Highlight with false. In Selection mode, a press on a body toggles
 * examination when it is this body, reaches a body in the same group through a satellite
 * transition, and otherwise fades to the viewpoint of the other body's MainBody. In Information
 * mode it shows that body's panel. While examining it overrides input, so the next press stops
 * examination and hides the panel. GoBack reaches the overview through the same transition choice.
 */
using UnityEngine;

namespace SolarSystem
{
    public class PlanetViewpoint : Viewpoint
    {
        [SerializeField, SerializationOptions(RequireNotNull = true)]
        SatelliteTransition satelliteTransition;
        [SerializeField, SerializationOptions(RequireNotNull = true)]
        FadeTransition fadeTransition;
        [SerializeField, SerializationOptions(RequireNotNull = true)]
        CelestialBody attachedBody;
        [SerializeField, SerializationOptions(RequireNotNull = true)]
        ViewMode viewMode;
        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        GenericInformationPanel informationPanel;

        readonly ExaminableViewpoint examination = new ExaminableViewpoint();

        public override Vector3 Position
        {
            get { return AttachedCelestialBody.Socket.transform.position; }
        }

        public override CelestialBody AttachedCelestialBody
        {
            get { return attachedBody; }
        }

        public override bool AllowInput
        {
            get { return true; }
        }

        public override bool IsTransitionViewpoint
        {
            get { return false; }
        }

        public override bool IsExamining
        {
            get { return examination.IsEnabled(); }
        }

        public override Optional<InputOverrider> RedirectInput(InteractionInfo interactionInfo)
        {
            var viewer = interactionInfo.Viewer.GetComponent<SolarSystemViewer>();
            var thisFrameBest = interactionInfo.ThisFrameBest.Value as CelestialBody;

            // Needs both the viewer component and a CelestialBody target; other selectables are
            // ignored.
            if (viewer != null && thisFrameBest != null)
            {
                DoSelection(viewer, thisFrameBest);
                DoInformation(viewer, thisFrameBest);
            }

            return GetOverridingSelectable();
        }

        public override Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
        {
            // Thanks to the guard, this Toggle only ever switches examination off.
            if (examination.IsEnabled())
            {
                examination.Toggle();
            }

            // A shown panel is hidden by the same press.
            if (informationPanel.IsShown)
            {
                informationPanel.Hide();
            }

            // Examination is now off, so this returns none and the viewer drops this overrider.
            return GetOverridingSelectable();
        }

        void DoSelection(SolarSystemViewer solarSystemViewer, CelestialBody celestialBody)
        {
            if (solarSystemViewer.InteractionType == ViewerInteractionType.Selection)
            {
                if (ShouldToggleExamination(solarSystemViewer, celestialBody))
                {
                    examination.Toggle();
                }
                else if (celestialBody is CelestialBody)
                {
                    TransitionToSelectable(solarSystemViewer, celestialBody);
                }
            }
        }

        void DoInformation(SolarSystemViewer solarSystemViewer, CelestialBody celestialBody)
        {
            if (solarSystemViewer.InteractionType == ViewerInteractionType.Information)
            {
                var panelData = celestialBody.InformationPanelData;
                // Panel data is read straight from the body, and the panel is placed using the
                // viewer's world head rotation.
                informationPanel.Show(solarSystemViewer.HeadRotation, panelData);
            }
        }

        bool ShouldToggleExamination(SolarSystemViewer solarSystemViewer, CelestialBody celestialBody)
        {
            // The picked body must be this viewpoint's body and the viewer must be attached to it,
            // which holds while this viewpoint is current.
            return (celestialBody == AttachedCelestialBody
                    && solarSystemViewer.AttachedCelestialBody == celestialBody);
        }

        void TransitionToSelectable(SolarSystemViewer solarSystemViewer, CelestialBody celestialBody)
        {
            var target = celestialBody;

            // Unity's implicit bool check rejects both null and destroyed objects.
            if (target)
            {
                Viewpoint targetViewpoint = GetCelestialBodyViewpoint(target);
                TransitionToViewpoint(solarSystemViewer, targetViewpoint);
            }
        }

        void TransitionToViewpoint(SolarSystemViewer solarSystemViewer, Viewpoint otherViewpoint)
        {
            // Bodies in the same group get the satellite transition. Any other body gets a fade to
            // the viewpoint of its MainBody rather than to its own.
            if (otherViewpoint.AttachedCelestialBody.IsInSameGroupAs(AttachedCelestialBody))
            {
                satelliteTransition.Setup(solarSystemViewer, this, otherViewpoint);
            }
            else
            {
                var mainSelectableToOtherSelectable = otherViewpoint.AttachedCelestialBody.MainBody;
                var otherMainSelectableViewpoint = GetCelestialBodyViewpoint(mainSelectableToOtherSelectable);

                fadeTransition.Setup(solarSystemViewer, this, otherMainSelectableViewpoint);
            }
        }

        public Optional<InputOverrider> GetOverridingSelectable()
        {
            if (examination.IsEnabled())
            {
                return new Optional<InputOverrider>(this);
            }

            return new Optional<InputOverrider>();
        }

        public override bool CanBack
        {
            get { return true; }
        }

        public override void GoBack(SolarSystemViewer solarSystemViewer)
        {
            // Searched at call time. The overview goes through TransitionToViewpoint, so it gets a
            // satellite transition only if the sun shares this body's group.
            var overviewViewpoint = FindObjectOfType<OverviewViewpoint>();
            TransitionToViewpoint(solarSystemViewer, overviewViewpoint);
        }

        public override void OnActivate(SolarSystemViewer solarSystemViewer, ViewpointTransition transition)
        {
            base.OnActivate(solarSystemViewer, transition);
            viewMode.StartCelestialObservation();
            AttachedCelestialBody.SelectGroup();
            AttachedCelestialBody.Highlight(solarSystemViewer, false);
        }

        public override void OnDeactivate(SolarSystemViewer solarSystemViewer)
        {
            base.OnDeactivate(solarSystemViewer);
        }

        public override void ResetPosition(SolarSystemViewer solarSystemViewer)
        {
            // Runs on the end viewpoint during FadeTransition.Setup; it asks the body's rotator to
            // align with the viewer transform while the screen is fading.
            var rotator = AttachedCelestialBody.Rotator;
            rotator.AlignWithViewer(solarSystemViewer.transform);
        }

        public override void UpdateSelectedViewpoint(SolarSystemViewer solarSystemViewer)
        {
            base.UpdateSelectedViewpoint(solarSystemViewer);
            examination.RotatePlanetRotator(solarSystemViewer, this, solarSystemViewer.RotationDelta);
        }

        void SetupPanelState()
        {
        }

        void Start()
        {
            SetupPanelState();
        }
    }
}
