/*
 * Switches between an overview and a single-body observation view and drives the transition
 * between them. Each switch remembers the previous state, restarts the shared transition timer
 * with the target's duration and raises ViewModeChanged. Listeners can then read current and
 * previous settings for a body and blend them with TransitionLerpValue. Queries such as orbit
 * drawing and highlight visibility are answered from the current state.
 */
using System;
using BelmeZa;
using SolarSystem;
using UnityEngine;

namespace SolarSystem
{
    public class ViewMode : UnityBehaviour
    {
        #region Private Fields
        
        /// <summary>
        /// Both switches reuse this one timer, and starting a new switch resets it, so an
        /// interrupted transition starts again from zero.
        /// </summary>
        private readonly ViewModeTransitionTime transitionTime = new ViewModeTransitionTime();
        
        #endregion

        #region Fields

        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private SolarSystemViewer solarSystemViewer;

        [SerializeField]
        private float toOverviewTransitionTime;

        [SerializeField]
        private float toObservationTransitionTime;

        private CelestialObservationViewModeState celestialObservation;

        private OverviewViewModeState overviewViewMode;

        private ViewModeState currentViewMode;

        private ViewModeState previousViewMode;

        #endregion

        #region Events

        public event Action<ViewMode> ViewModeChanged;

        #endregion

        #region Public methods

        public PerViewModeSettings GetCurrentSettings(CelestialBody currentBody, CelestialBodySettings settings)
        {
            return this.currentViewMode.SelectSettings(currentBody, settings, this.solarSystemViewer);
        }

        /// <summary>
        /// Before any switch, previous equals current, so both settings calls return the same
        /// values.
        /// </summary>
        public PerViewModeSettings GetPreviousSettings(CelestialBody currentBody, CelestialBodySettings settings)
        {
            return this.previousViewMode.SelectSettings(currentBody, settings, this.solarSystemViewer);
        }

        public bool IsPlanetHighlightVisible
        {
            get { return this.currentViewMode.IsPlanetHighlightVisible; }
        }

        public bool IsOverview
        {
            get { return this.currentViewMode.IsOverview; }
        }

        public void StartOverview()
        {
            // Both switches set up and start the shared timer.
            this.transitionTime.SetupTransition(this.toOverviewTransitionTime);
            this.transitionTime.StartTransition();
           
            // Previous is set to the state being left, even when the target equals the current
            // state.
            this.previousViewMode = this.currentViewMode;
            this.currentViewMode = this.overviewViewMode;

            this.InvokeViewModeChanged();
        }

        public void StartCelestialObservation()
        {
            this.transitionTime.SetupTransition(this.toObservationTransitionTime);
            this.transitionTime.StartTransition();

            this.previousViewMode = this.currentViewMode;
            this.currentViewMode = this.celestialObservation;
            
            this.InvokeViewModeChanged();
        }

        /// <summary>
        /// True once the time of the current transition has elapsed.
        /// </summary>
        public bool IsTransitionDone()
        {
            return this.transitionTime.IsTransitionDone();
        }

        public float TransitionLerpValue()
        {
            return this.transitionTime.TransitionLerpValue();
        }

        public bool ShouldDrawOrbit(EllipticalOrbit orbit)
        {
            // Compared by reference against the two state instances created in Awake.
            if (this.currentViewMode == this.overviewViewMode)
            {
                return orbit.Body.OrbitVisibleInOverview;
            }
            else if(this.currentViewMode == this.celestialObservation)
            {
                // In observation, an orbit is drawn only when its body allows it, shares a group
                // with the body being viewed, and is not that body itself.
                return orbit.Body.OrbitVisibleWhenGroupSelected && orbit.Body.IsInSameGroupAs(this.solarSystemViewer.AttachedCelestialBody) &&
                       orbit.Body != this.solarSystemViewer.AttachedCelestialBody;
            }else
            {
                throw new Exception("Invalid view mode state");
            }
        }

        #endregion

        #region Private methods
        private void InvokeViewModeChanged()
        {
            // Advances the timer by one frame's deltaTime before listeners run, so with a nonzero
            // duration they see a lerp value just above 0.
            this.transitionTime.Update();

            if (ViewModeChanged != null)
            {
                ViewModeChanged(this);
            }
        }

        private void Awake()
        {
            // Both states are created here and the mode starts in overview, so other components
            // can query it from their own Start.
            this.overviewViewMode = new OverviewViewModeState();
            this.celestialObservation = new CelestialObservationViewModeState();

            this.currentViewMode = this.overviewViewMode;
            this.previousViewMode = this.currentViewMode;
        }

        #region ViewModes

        private void Update()
        {
            this.transitionTime.Update();
        }
        #endregion
        #endregion
    }
}
