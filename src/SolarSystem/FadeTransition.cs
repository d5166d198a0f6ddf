/*
 * A temporary viewpoint used while moving between two viewpoints behind a fade. Setup records the
 * start and end viewpoints, starts a two-phase fade, switches the viewer to this viewpoint at once
 * and resets the end viewpoint's position. While active it reports the start viewpoint's position
 * and body and accepts no input. Once its timer reaches fadeOutPeriod, it hands the viewer to the
 * end viewpoint.
 */
using Fading;
using UnityEngine;

namespace SolarSystem
{
    public class FadeTransition : Viewpoint
    {
        [SerializeField, SerializationOptions(RequireNotNull = true)]
        Fader fader;
        [SerializeField]
        float fadeToBlackTime;

        ViewpointTransition transition;

        public override Vector3 Position
        {
            get { return transition.startViewpoint.Position; }
        }

        public override CelestialBody AttachedCelestialBody
        {
            get { return transition.startViewpoint.AttachedCelestialBody; }
        }

        public override bool AllowInput
        {
            get { return false; }
        }

        public override bool IsTransitionViewpoint
        {
            get { return true; }
        }

        public void Setup(SolarSystemViewer solarSystemViewer, Viewpoint start, Viewpoint end)
        {
            transition = new ViewpointTransition
            {
                startViewpoint = start,
                transitionViewpoint = this,
                endViewpoint = end,
                fadeInPeriod = FadeValues.Instance.FadeToBlackTime / 2,
                fadeOutPeriod = FadeValues.Instance.FadeToBlackTime / 2
            };

            StartFade();

            solarSystemViewer.ChangeViewpoint(this, ViewpointTransition.InstantTransition(this));
            // The end viewpoint is reset while the screen fades, before the viewer moves to it.
            end.ResetPosition(solarSystemViewer);
        }

        public override void UpdateSelectedViewpoint(SolarSystemViewer solarSystemViewer)
        {
            base.UpdateSelectedViewpoint(solarSystemViewer);

            // Switches once timeSinceStart reaches half the total fade time, passing the
            // transition on to the end viewpoint's OnActivate.
            if (transition.timeSinceStart >= transition.fadeOutPeriod)
            {
                solarSystemViewer.ChangeViewpoint(transition.endViewpoint, transition);
            }
        }

        public override Optional<InputOverrider> RedirectInput(InteractionInfo interactionInfo)
        {
            // Returns no overrider, so a press during the fade neither adds nor keeps an override.
            return new Optional<InputOverrider>();
        }

        public override Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
        {
            return new Optional<InputOverrider>();
        }

        protected void Update()
        {
            // The timer advances in Update, which Unity runs before LateUpdate, where the viewer
            // calls UpdateSelectedViewpoint.
            transition.timeSinceStart += Time.deltaTime;
        }

        void StartFade()
        {
            // The second phase is chained to the completion of the first, so it starts only after
            // the first finishes.
            System.Action<Fader> fadeOnComplete = faderObject => { faderObject.FadeOut(transition.fadeInPeriod); };

            fader.FadeIn(transition.fadeOutPeriod, fadeOnComplete);
        }
    }
}
