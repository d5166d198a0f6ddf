/*
 * Temporary viewpoint that moves the camera in a straight line between two other viewpoints over a
 * fixed time. Setup records the start and end, resets the end viewpoint, and makes the viewer
 * switch to this transition at once. UpdateSelectedViewpoint then advances the clock by the frame
 * time and, once totalTransitionTime is reached, switches the viewer on to the end viewpoint.
 * Setup must run before Position or AttachedModule are read, because both read the transition
 * record it fills.
 */
using UnityEngine;

namespace MinigameAssembly
{
    public class ModuleTransition : Viewpoint
    {
        [SerializeField] private float totalTransitionTime;
        private ViewpointTransition transition;

        // Viewpoint
        public override Vector3 Position
        {
            get
            {
                // Vector3.Lerp clamps the fraction to 0..1; with totalTransitionTime 0.5, after
                // 0.25 seconds the camera is halfway between the two positions.
                return Vector3.Lerp(transition.startViewpoint.Position, transition.endViewpoint.Position,
                    transition.timeSinceStart / totalTransitionTime);
            }
        }

        public override Module AttachedModule
        {
            get { return transition.endViewpoint.AttachedModule; }
        }

        public override bool AllowInput
        {
            get { return false; }
        }

        public override bool IsTransitionViewpoint
        {
            get { return true; }
        }

        public void Setup(AssemblyViewer assemblyViewer, Viewpoint start, Viewpoint end)
        {
            transition = new ViewpointTransition();
            transition.startViewpoint = start;
            transition.transitionViewpoint = this;
            transition.endViewpoint = end;
            transition.fadeInPeriod = 0;
            transition.fadeOutPeriod = 0;

            // The end viewpoint is reset before the move starts, so it is already in its final
            // pose when the camera arrives.
            end.ResetPosition(assemblyViewer);
            assemblyViewer.ChangeViewpoint(this, ViewpointTransition.InstantTransition(this));
        }

        public override void UpdateSelectedViewpoint(AssemblyViewer assemblyViewer)
        {
            MoveViewpoint(assemblyViewer);
        }

        public override Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
        {
            return new Optional<InputOverrider>();
        }

        private void MoveViewpoint(AssemblyViewer assemblyViewer)
        {
            transition.timeSinceStart += Time.deltaTime;
            Mathf.Clamp(transition.timeSinceStart, 0, totalTransitionTime);

            if (transition.timeSinceStart >= totalTransitionTime)
            {
                // The whole record, holding start, this transition and end, is handed to the
                // viewer together with the end viewpoint.
                assemblyViewer.ChangeViewpoint(transition.endViewpoint, transition);
            }
        }
    }
}
