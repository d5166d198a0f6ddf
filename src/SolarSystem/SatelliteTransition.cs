/*
 * A temporary viewpoint that moves the view from one viewpoint to another. Setup records the pair,
 * resets the destination and makes this the active viewpoint. Each update then advances the clock
 * until control is handed to the destination. Input is refused throughout.
 */
using UnityEngine;

namespace SolarSystem
{
    public class SatelliteTransition : Viewpoint
    {
        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private ViewMode viewMode;

        [SerializeField]
        private float totalTransitionTime;

        private ViewpointTransition transition;

        public override Vector3 Position
        {
            // Interpolates by the elapsed fraction: with totalTransitionTime 2 and 0.5 s elapsed,
            // the position is a quarter of the way. Vector3.Lerp clamps the fraction to 0..1.
            get { return Vector3.Lerp(transition.startViewpoint.Position, transition.endViewpoint.Position, transition.timeSinceStart / totalTransitionTime); }
        }

        public override CelestialBody AttachedCelestialBody
        {
            // Reports the destination's body already, so body lookups during travel see where the
            // view is heading.
            get { return transition.endViewpoint.AttachedCelestialBody; }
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
            transition = new ViewpointTransition();
            transition.startViewpoint = start;
            transition.transitionViewpoint = this;
            transition.endViewpoint = end;

            transition.fadeInPeriod = 0;
            transition.fadeOutPeriod = 0;

            // The destination is reset before the switch so Position interpolates toward its reset
            // spot.
            end.ResetPosition(solarSystemViewer);

            solarSystemViewer.ChangeViewpoint(this, ViewpointTransition.InstantTransition(this));
        }

        public override void UpdateSelectedViewpoint(SolarSystemViewer solarSystemViewer)
        {
            base.UpdateSelectedViewpoint(solarSystemViewer);
            MoveViewpoint(solarSystemViewer);
        }

        public override Optional<InputOverrider> RedirectInput(InteractionInfo interactionInfo)
        {
            return new Optional<InputOverrider>();
        }

        public override Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
        {
            return new Optional<InputOverrider>();
        }

        private void MoveViewpoint(SolarSystemViewer solarSystemViewer)
        {
            transition.timeSinceStart += Time.deltaTime;
            Mathf.Clamp(transition.timeSinceStart, 0, totalTransitionTime);

            // Hands over to the destination, passing the transition record with its start, this
            // viewpoint and its end.
            if (transition.timeSinceStart >= totalTransitionTime)
            {
                solarSystemViewer.ChangeViewpoint(transition.endViewpoint, transition);
            }
        }
    }
}
