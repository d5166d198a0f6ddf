using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MinigameAlignment {
   /// <summary>
   /// The arrow above lily and pad that helps players align.
   /// </summary>
   public class AlignmentArrow : Arrow {

      /// <summary>
      /// A set of targets the arrow knows about.
      /// </summary>
      private List<Node> targets = new List<Node>();

      /// <summary>
      /// An arrow is visible if there is a target in the list that can be seen.
      /// </summary>
      protected override bool IsVisible {
         // Hidden when no target is listed; otherwise the first target decides.
         get {
            if (CurrentArrowTarget.HasValue) {
               return CurrentArrowTarget.Value.ShowArrow;
            }

            return false;
         }
      }

      /// <summary>
      /// The current target to show, null if nothing should be shown.
      /// </summary>
      private Optional<ArrowTarget> CurrentArrowTarget {
         get {
            if (targets.Count == 0) {
               return new Optional<ArrowTarget>();
            }

            // Only the oldest remaining node is shown; later ones wait until it is removed.
            return new Optional<ArrowTarget>(targets[0].target);
         }
      }

      /// <summary>
      /// Return the currently active arrow's target, or nothing.
      /// </summary>
      protected override Optional<GameObject> Target {
         get {
            if (CurrentArrowTarget.HasValue) {
               return new Optional<GameObject>(CurrentArrowTarget.Value.ArrowFollowObject);
            }

            return new Optional<GameObject>();
         }
      }

      /// <summary>
      /// Add a target to the arrow.
      /// </summary>
      /// <param name="target"></param>
      public void AddTarget(ArrowTarget target, float timer = -1) {
         // dont't allow doubles to be added.
         if (targets.Exists(x => x.target == target)) {
            // Adding the same target again keeps its original timer.
            return;
         }

         Node node = new Node();
         node.target = target;
         node.timer = timer;
         // -1 means no timeout; such a node stays until RemoveTarget.
         node.useTimer = (timer != -1);
         targets.Add(node);
      }

      /// <summary>
      /// Remove a target from the arrow.
      /// </summary>
      /// <param name="target"></param>
      public void RemoveTarget(ArrowTarget target) {
         // Walks backward so removals don't skip the next entry.
         for (int i = targets.Count - 1; i >= 0; i--) {
            if (targets[i].target == target) {
               // in case there is more than one of this value.
               targets.RemoveAt(i);
            }
         }
      }

      /// <summary>
      /// Called by the base only while Target has a value, which implies CurrentArrowTarget has one
      /// too.
      /// </summary>
      protected override bool ShouldCullTargetWithDot(float dot) {
         return CurrentArrowTarget.Value.CullWithDot(dot);
      }

      protected override void LateUpdate() {
         // The base runs first, so a node expiring this frame still affected this frame's display.
         base.LateUpdate();

         // for every target, count down timer.
         for (int i = targets.Count - 1; i >= 0; i--) {
            // Untimed nodes also count down, but the removal below ignores them.
            targets[i].timer -= Time.deltaTime;

            // remove all targets with a timer < 0
            if (targets[i].useTimer && targets[i].timer <= 0) {
               // Expiry checks at zero or below, so a timer of 0 is dropped on the first frame.
               targets.RemoveAt(i);
            }
         }
      }

      /// <summary>
      /// Left fader hidden field
      /// </summary>
      public Fading.ImageFader LeftFader {
         // Exposed so other code can fade this arrow's halves directly.
         get { return leftFader; }
      }

      /// <summary>
      /// Right fader hidden field
      /// </summary>
      public Fading.ImageFader RightFader {
         get { return rightFader; }
      }

      /// <summary>
      /// The node is a container for a target and the time it has been being watched.
      /// </summary>
      private class Node {
         /// <summary>
         /// Compared by reference in AddTarget and RemoveTarget.
         /// </summary>
         public ArrowTarget target;
         public float timer;
         public bool useTimer;
      }
   }
}
