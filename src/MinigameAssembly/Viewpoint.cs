/*
 * Base for every camera viewpoint, and a static registry of all live ones. Each instance adds
 * itself in Awake and removes itself in OnDestroy, and the static lookups scan that list to find
 * the viewpoint bound to a given module or connector. The virtual hooks default to doing nothing
 * or to returning an empty Optional, so subclasses override only what they use. The explicit
 * InputOverrider member always refuses cardboard input.
 */
using System;
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;

namespace MinigameAssembly
{
    public abstract class Viewpoint : UnityBehaviour, InputOverrider
    {
        /// <summary>
        /// Shared by every instance; an entry exists from its Awake until its OnDestroy, so a
        /// viewpoint cannot be found before its Awake has run.
        /// </summary>
        private static List<Viewpoint> viewpoints = new List<Viewpoint>();
        public abstract Vector3 Position { get; }
        public abstract Module AttachedModule { get; }
        public abstract bool AllowInput { get; }
        public abstract bool IsTransitionViewpoint { get; }

        bool InputOverrider.AllowCardboardInput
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

        public virtual Optional<InputOverrider> RedirectInput(InteractionInfo interactionInfo)
        {
            return new Optional<InputOverrider>();
        }

        public virtual Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
        {
            return new Optional<InputOverrider>(); // Return the non enabled state by default
        }

        public virtual void OnActivate(AssemblyViewer assemblyViewer, ViewpointTransition transition)
        {
        }

        public virtual void OnDeactivate(AssemblyViewer assemblyViewer)
        {
        }

        public virtual void ResetPosition(AssemblyViewer assemblyViewer)
        {
        }

        public virtual void UpdateSelectedViewpoint(AssemblyViewer assemblyViewer)
        {
        }

        /// <summary>
        /// Linear scan that returns the first ModuleViewpoint, in registration order, whose module
        /// matches. It throws ArgumentException when none matches, so it never returns null.
        /// </summary>
        public static Viewpoint GetModuleViewpoint(Module module)
        {
            for (int i = 0, cnt = viewpoints.Count; i < cnt; i++)
            {
                if (viewpoints[i] as ModuleViewpoint != null && !viewpoints[i].IsTransitionViewpoint &&
                    viewpoints[i].AttachedModule == module)
                {
                    return viewpoints[i];
                }
            }

            throw new ArgumentException("Could not retrive the Module attached to viewpoint");
        }

        /// <summary>
        /// Same scan for connector viewpoints, matching on the connector each one resolves from its
        /// parent transform.
        /// </summary>
        public static Viewpoint GetConnectorViewpoint(Connector connector)
        {
            for (int i = 0, cnt = viewpoints.Count; i < cnt; i++)
            {
                var moduleConnectionViewpoint = viewpoints[i] as ModuleConnectionViewpoint;
                if (moduleConnectionViewpoint != null && !viewpoints[i].IsTransitionViewpoint &&
                    moduleConnectionViewpoint.AttachedConnector == connector)
                {
                    return viewpoints[i];
                }
            }

            throw new ArgumentException("Could not retrive the connector attached to viewpoint");
        }

        protected virtual void Awake()
        {
            viewpoints.Add(this);
        }

        /// <summary>
        /// Unregistering keeps destroyed objects out of the lookups above.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            viewpoints.Remove(this);
        }

        public virtual void TransitionToViewpoint(AssemblyViewer assemblyViewer, Viewpoint otherViewpoint)
        {
        }
    }
}
