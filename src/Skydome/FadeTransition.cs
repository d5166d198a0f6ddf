/*
 * A temporary viewpoint that covers a switch between two viewpoints with a fade. Setup records the
 * start and end viewpoints, starts the fader and makes this viewpoint the viewer's current one.
 * Update then accumulates elapsed time, and the viewer's per-frame UpdateSelectedViewpoint call
 * hands over to the end viewpoint. While it is current, it reports the start viewpoint's position
 * and no rotator.
 */
using Skydome;
using UnityEngine;

namespace Skydome {
   public class FadeTransition : Viewpoint {
      [SerializationOptions(RequireNotNull = true)]
      [SerializeField]
      private Fading.Fader fader;
      [SerializeField]
      private float fadeToBlackTime;

      private ViewpointTransition transition;

      public override Vector3 Position {
         get {
            return transition.startViewpoint.Position;
         }
      }

      public override ViewpointRotator Rotator {
         get {
            return null;
         }
      }

      public void Setup(SkydomeViewer skydomeViewer, Viewpoint start, Viewpoint end) {
         transition = new ViewpointTransition();
         transition.startViewpoint = start;
         transition.transitionViewpoint = this;
         transition.endViewpoint = end;
         transition.fadeInPeriod = FadeValues.Instance.FadeToBlackTime / 2;
         transition.fadeOutPeriod = FadeValues.Instance.FadeToBlackTime / 2;
         StartFade();
         skydomeViewer.ChangeViewpoint(this, ViewpointTransition.InstantTransition(this));
      }

      public override void UpdateSelectedViewpoint(SkydomeViewer skydomeViewer) {
         // Example: a FadeToBlackTime of 1 s gives two 0.5 s periods, so the switch to the end
         // viewpoint happens on the first frame after 0.5 s of accumulated time.
         if (transition.timeSinceStart >= transition.fadeOutPeriod) {
            skydomeViewer.ChangeViewpoint(transition.endViewpoint, transition);
         }
      }

      public override Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo) {
         return new Optional<InputOverrider>();
      }

      protected void Update() {
         transition.timeSinceStart += Time.deltaTime;
      }

      void StartFade() {
         var preFadeAction = new System.Action<Fading.Fader>(faderObject => { faderObject.FadeOut(transition.fadeInPeriod, null); });
         fader.FadeIn(transition.fadeOutPeriod, preFadeAction);
      }
   }
}
