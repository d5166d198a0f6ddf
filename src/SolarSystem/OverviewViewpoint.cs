/*
 * Viewpoint at the sun for viewing the whole system. On activation it switches the view mode to
 * overview, turns the extra head rotation so the head faces the sun, and selects the sun's group.
 * In Selection mode, a press on a celestial body toggles examination when it is the sun and
 * otherwise fades to the viewpoint of that body's MainBody. In Information mode the press shows
 * the body's information panel. While examining, this viewpoint registers as an input overrider,
 * so the next press ends examination.
 */
using UnityEngine;

namespace SolarSystem
{
    public class OverviewViewpoint : Viewpoint
    {
        [SerializeField, SerializationOptions(RequireNotNull = true)]
        FadeTransition fadeTransition;
        [SerializeField, SerializationOptions(RequireNotNull = true)]
        CelestialBody sun;
        [SerializeField, SerializationOptions(RequireNotNull = true)]
        ViewMode viewMode;
        [SerializeField, SerializationOptions(RequireNotNull = true)]
        ExtraHeadRotation extraHeadRotation;

        GenericInformationPanel informationPanel;

        readonly ExaminableViewpoint examination = new ExaminableViewpoint();

        public override Vector3 Position
        {
            get { return AttachedCelestialBody.Socket.transform.position; }
        }

        public override CelestialBody AttachedCelestialBody
        {
            get { return sun; }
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

        public override bool IsTimeControllerActive
        {
            get { return true; }
        }

        public override void OnActivate(SolarSystemViewer solarSystemViewer, ViewpointTransition transition)
        {
            base.OnActivate(solarSystemViewer, transition);
            viewMode.StartOverview();
            // Passes the socket position as the head position; MakeLookAt lifts it to the sun's
            // height before aiming.
            extraHeadRotation.MakeLookAt(AttachedCelestialBody.transform, Position);
            AttachedCelestialBody.SelectGroup();
        }

        public override Optional<InputOverrider> RedirectInput(InteractionInfo interactionInfo)
        {
            var solarSystemViewer = interactionInfo.Viewer.GetComponent<SolarSystemViewer>();
            var thisFrameBest = interactionInfo.ThisFrameBest.Value as CelestialBody;

            // A non-CelestialBody target gives null from the as cast, and Unity's implicit bool
            // check then skips both actions.
            if (thisFrameBest)
            {
                DoSelection(solarSystemViewer, thisFrameBest);
                // Both run on the same press, but at most one acts, since each checks a different
                // interaction mode.
                DoInformation(solarSystemViewer, thisFrameBest);
            }

            return GetOverridingSelectable();
        }

        public override Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
        {
            // Any press while overriding ends examination. GetOverridingSelectable then returns
            // none, and the viewer drops this overrider.
            examination.SetState(false);
            return GetOverridingSelectable();
        }

        void DoSelection(SolarSystemViewer solarSystemViewer, CelestialBody selectable)
        {
            if (solarSystemViewer.InteractionType == ViewerInteractionType.Selection)
            {
                if (ShouldToggleExamination(solarSystemViewer, selectable))
                {
                    examination.Toggle();
                }
                else
                {
                    // The destination is the viewpoint of the picked body's MainBody, not
                    // necessarily the picked body's own.
                    var mainBody = selectable.MainBody;
                    Viewpoint viewpoint = GetCelestialBodyViewpoint(mainBody);

                    fadeTransition.Setup(solarSystemViewer, this, viewpoint);
                }
            }
        }

        void DoInformation(SolarSystemViewer solarSystemViewer, Selectable selectable)
        {
            // Only bodies that also implement InformationPanelDataContainer can show a panel.
            var selectableProvider = selectable as InformationPanelDataContainer;

            if (solarSystemViewer.InteractionType == ViewerInteractionType.Information && selectableProvider != null)
            {
                informationPanel.Show(solarSystemViewer.HeadRotation, selectableProvider);
            }
        }

        bool ShouldToggleExamination(SolarSystemViewer solarSystemViewer, CelestialBody selectable)
        {
            // True only for the sun while the viewer is attached to it, which is the case while
            // this viewpoint is current.
            return (selectable == AttachedCelestialBody && solarSystemViewer.AttachedCelestialBody == selectable);
        }

        public Optional<InputOverrider> GetOverridingSelectable()
        {
            // After normal input the viewer adds a returned overrider. After override input it
            // keeps this viewpoint only while one is returned.
            if (examination.IsEnabled())
            {
                return new Optional<InputOverrider>(this);
            }

            return new Optional<InputOverrider>();
        }

        public override void UpdateSelectedViewpoint(SolarSystemViewer solarSystemViewer)
        {
            base.UpdateSelectedViewpoint(solarSystemViewer);
            examination.RotatePlanetRotator(solarSystemViewer, this, solarSystemViewer.RotationDelta);
        }

        void Start()
        {
            // Looked up once at Start; DoInformation calls Show on it in Information mode.
            informationPanel = FindObjectOfType<GenericInformationPanel>();
        }
    }
}
