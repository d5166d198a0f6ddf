/*
 * Base for solar system viewpoints: every instance joins a static registry in Awake and leaves it
 * in OnDestroy, which lets GetCelestialBodyViewpoint find the viewpoint for a body. Virtual
 * members default to inert behaviour, and the activation hooks raise the base class's activated
 * and deactivated notifications.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolarSystem
{
    public abstract class Viewpoint : AbstractViewpoint, InputOverrider
    {
        /// <summary>
        /// Shared by all viewpoints; subclasses that override Awake or OnDestroy must call the base
        /// versions to keep this registry in step.
        /// </summary>
        private static List<Viewpoint> viewpoints = new List<Viewpoint>();

        bool InputOverrider.AllowCardboardInput
        {
            get { return false; }
        }

        public bool IsSelectable
        {
            get { return false; }
        }

        public virtual bool IsExamining
        {
            get { return false; }
        }

        public virtual bool CanBack
        {
            get { return false; }
        }

        public virtual bool IsTimeControllerActive
        {
            get { return false; }
        }

        public virtual void GoBack(SolarSystemViewer solarSystemViewer)
        {
            
        }

        /// <summary>
        /// Overrides should call this base version, or the activation notification is not raised.
        /// </summary>
        public virtual void OnActivate(SolarSystemViewer solarSystemViewer, ViewpointTransition transition)
        {
            InvokeViewpointActivated();
        }

        public virtual void OnDeactivate(SolarSystemViewer solarSystemViewer)
        {
            InvokeViewpointDeactivated();
        }

        public virtual void ResetPosition(SolarSystemViewer solarSystemViewer)
        {
        }

        public virtual void UpdateSelectedViewpoint(SolarSystemViewer solarSystemViewer)
        {
            
        }

        /// <summary>
        /// Returns the first registered non-transition viewpoint attached to the body, in
        /// registration order. Transition viewpoints are never returned, and ArgumentException is
        /// thrown when nothing matches.
        /// </summary>
        public static Viewpoint GetCelestialBodyViewpoint(CelestialBody body)
        {
            for (int i = 0; i < viewpoints.Count; i++)
            {
                if (!viewpoints[i].IsTransitionViewpoint && viewpoints[i].AttachedCelestialBody == body)
                {
                    return viewpoints[i];
                }
            }

            throw new ArgumentException("Could not retrive the celestial body attached to viewpoint " + body.name);
        }

        public abstract Vector3 Position { get; }
        public abstract CelestialBody AttachedCelestialBody { get; }
        public abstract bool AllowInput { get; }
        public abstract bool IsTransitionViewpoint { get; }
        public abstract Optional<InputOverrider> RedirectInput(InteractionInfo interactionInfo);
        public abstract Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo);

        protected virtual void Awake()
        {
            viewpoints.Add(this);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            viewpoints.Remove(this);
        }
    }
}
