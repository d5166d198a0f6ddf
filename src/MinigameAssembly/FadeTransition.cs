/*
 * A temporary viewpoint that covers a switch between two viewpoints with a fade. Setup records the
 * start and end viewpoints, starts the fader, switches the viewer onto itself instantly and resets
 * the end viewpoint's position. While it is active, it reports the start viewpoint's position and
 * module and refuses input. Update advances the transition clock, and once that reaches
 * fadeOutPeriod, UpdateSelectedViewpoint hands the viewer to the end viewpoint, passing this
 * transition along.
 */
using System;

using UnityEngine;

namespace MinigameAssembly
{
    public class FadeTransition : Viewpoint
    {
        [SerializeField, SerializationOptions(RequireNotNull = true)]
        private Fading.Fader fader;
        [SerializeField]
        private float fadeToBlackTime;

        private ViewpointTransition transition;

        public override Vector3 Position { get { return transition.startViewpoint.Position; } }
        public override Module AttachedModule { get { return transition.startViewpoint.AttachedModule; } }
        public override bool AllowInput { get { return false; } }
        public override bool IsTransitionViewpoint { get { return true; } }

        public void Setup(AssemblyViewer assemblyViewer, Viewpoint start, Viewpoint end)
        {
            transition = new ViewpointTransition();
            transition.startViewpoint = start;
            transition.transitionViewpoint = this;
            transition.endViewpoint = end;
            // Each half is half the shared fade time. Example: a fade time of 1 s gives 0.5 s per
            // half, and the end viewpoint takes over after the first 0.5 s.
            transition.fadeInPeriod = FadeValues.Instance.FadeToBlackTime / 2.0f;
            transition.fadeOutPeriod = FadeValues.Instance.FadeToBlackTime / 2.0f;
            StartFade();

            assemblyViewer.ChangeViewpoint(this, ViewpointTransition.InstantTransition(this));
            end.ResetPosition(assemblyViewer);
        }

        public override void UpdateSelectedViewpoint(AssemblyViewer assemblyViewer)
        {
            if (transition.timeSinceStart >= transition.fadeOutPeriod)
            {
                assemblyViewer.ChangeViewpoint(transition.endViewpoint, transition);
            }
        }

        public override Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
        {
            return new Optional<InputOverrider>();
        }

        protected void Update()
        {
            // Advances the clock that UpdateSelectedViewpoint compares against fadeOutPeriod.
            transition.timeSinceStart += Time.deltaTime;
        }

        private void StartFade()
        {
            // The second half of the fade is passed to FadeIn as its callback, receiving the fader
            // object.
            Action<Fading.Fader> fadeToBlack = ((Fading.Fader faderObject) =>
                {
                    faderObject.FadeOut(transition.fadeInPeriod, null);
                });
            fader.FadeIn(transition.fadeOutPeriod, fadeToBlack);
        }
    }
}
