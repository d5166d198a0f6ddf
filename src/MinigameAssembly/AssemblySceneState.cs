/*
 * Abstract base for assembly scene states: each receives the viewer and the previous state when
 * initialized, then is activated and later deactivated; UpdateSelectedState is an optional
 * per-viewer hook.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameAssembly
{
    public abstract class AssemblySceneState : UnityBehaviour
    {
        protected AssemblySceneState()
        {

        }

        public abstract void InitializeState(AssemblyViewer assemblyViewer, Optional<AssemblySceneState> lastState);
        public abstract void ActivateState();
        public abstract void DeactivateState();
        public virtual void UpdateSelectedState(AssemblyViewer assemblyViewer) { }
    }
}
