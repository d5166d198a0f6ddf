/*
 * Base class for Skydome's states. OnSceneStart runs once at scene start, InitializeState then
 * ActivateState on entry, DeactivateState on exit, and UpdateSelectedState each LateUpdate while
 * current.
 */
using BelmeZa;
using Skydome;

namespace Skydome {
   public abstract class SkydomeSceneState : UnityBehaviour {
      public virtual void OnSceneStart() {
      }

      public virtual void UpdateSelectedState(SkydomeViewer skydomeViewer) {
      }

      public abstract void InitializeState();
      public abstract void ActivateState(SkydomeViewer skydomeViewer);
      public abstract void DeactivateState(SkydomeViewer skydomeViewer);
   }
}
