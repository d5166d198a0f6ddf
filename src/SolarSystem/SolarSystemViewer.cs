/*
 * Moves the viewer through the solar system by following its current Viewpoint. ChangeViewpoint
 * deactivates the old viewpoint, activates the new one and raises ViewpointChanged. Each
 * LateUpdate runs the base viewer step, lets the current viewpoint update, moves the Cardboard
 * surrogate and this transform to the viewpoint's position, and refreshes the UI. A static
 * minigame source, which outlives this instance, can pick the starting planet viewpoint in Start
 * and is cleared once used.
 */
using System;
using System.Collections.Generic;
using Fading;
using UnityEngine;

namespace SolarSystem
{
    public class SolarSystemViewer : Viewer
    {
        [SerializeField, SerializationOptions(RequireNotNull = true)] Viewpoint currentViewpoint;
        [SerializeField, SerializationOptions(RequireNotNull = true)] SolarSystemViewerUi viewerUi;
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        [SerializeField] HeadRotationDelta headRotationDelta;
        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        CrosshairTooltip tooltip;
        [SerializeField, SerializationOptions(RequireNotNull = true)]
        List<Viewpoint> planetViewpoints;

        /// <summary>
        /// Static, so a value set before this viewer starts is still there when Start reads it.
        /// </summary>
        static PlanetType? minigameSource;

        public event Action<ViewpointChangedArgs> ViewpointChanged;

        public CelestialBody AttachedCelestialBody
        {
            get { return currentViewpoint.AttachedCelestialBody; }
        }

        public bool AllowInput
        {
            get { return currentViewpoint.AllowInput; }
        }

        public HeadRotationDelta RotationDelta
        {
            get { return headRotationDelta; }
        }

        public Viewpoint CurrentViewpoint
        {
            get { return currentViewpoint; }
            set { currentViewpoint = value; }
        }

        public void ChangeViewpoint(Viewpoint target, ViewpointTransition transition)
        {
            // Captured before reassignment so the event can report both viewpoints.
            Viewpoint oldViewpoint = currentViewpoint;

            // Deactivation runs before the field changes and activation after, so OnActivate code
            // reading the viewer's current viewpoint sees the new one.
            currentViewpoint.OnDeactivate(this);
            currentViewpoint = target;
            currentViewpoint.OnActivate(this, transition);

            var viewpointChangedArgs = new ViewpointChangedArgs
            {
                Viewer = this,
                OldViewpoint = oldViewpoint,
                NewViewpoint = target,
                Transition = transition
            };
            FunctionUtil.SafeInvoke(ViewpointChanged, viewpointChangedArgs);
        }

        public void SetTooltip(string text)
        {
            tooltip.SetText(text);
        }

        public static void SetMinigameSource(PlanetType? planetType)
        {
            minigameSource = planetType;
        }

        void Start()
        {
            // Aligns the viewer with the head's current world rotation.
            transform.rotation = cardboardHead.transform.rotation;

            if (minigameSource != null)
            {
                // The index is the enum's numeric value, so planetViewpoints must follow
                // PlanetType's order; e.g. value 2 picks the third entry.
                currentViewpoint = planetViewpoints[(int)minigameSource];
                // Cleared so that a later start uses the serialized viewpoint again.
                SetMinigameSource(null);
            }

            var instantTransition = ViewpointTransition.InstantTransition(currentViewpoint);
            // The current viewpoint is passed as both old and new, so it is deactivated and then
            // reactivated to run its OnActivate setup.
            ChangeViewpoint(currentViewpoint, instantTransition);

            viewerUi.OnViewerStart(this);
        }

        void Awake()
        {
            viewerUi.OnViewerAwake(this);
        }
		
        protected override void LateUpdate()
        {
            base.LateUpdate();

            // The viewpoint updates first, so a change made there, such as a finished fade,
            // already sets this frame's position.
            UpdateSelectedViewpoint();
            MoveCardboardHead();
            MoveViewer();
            UpdateUi();
        }

        void UpdateSelectedViewpoint()
        {
            currentViewpoint.UpdateSelectedViewpoint(this);
        }

        void MoveCardboardHead()
        {
            CardboardSurrogate.MoveCardboardTo(currentViewpoint.Position);
        }

        void MoveViewer()
        {
            transform.position = currentViewpoint.Position;
        }

        void UpdateUi()
        {
            viewerUi.UpdateUi(this);
        }
    }
}
