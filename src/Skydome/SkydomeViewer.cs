/*
 * Viewer that is placed at its current viewpoint. ChangeViewpoint deactivates the old viewpoint,
 * switches, activates the new one with the given transition, then raises ViewpointChanged. Each
 * LateUpdate first lets the current viewpoint update itself, which may switch viewpoints as
 * FadeTransition does. Only then does it move the Cardboard head and this transform to that
 * viewpoint's position. Awake and Start forward to SkydomeViewerUi, so the plate handler learns of
 * the viewer before it binds buttons.
 */
using System;
using UnityEngine;

namespace Skydome {
   public class SkydomeViewer : Viewer {
      [SerializationOptions(AutoInject = true, RequireNotNull = true)]
      [SerializeField]
      private HeadRotationDelta headRotationDelta;
      [SerializeField]
      [SerializationOptions(RequireNotNull = true, AutoInject = true)]
      private ExtraHeadRotation extraHeadRotation;
      [SerializeField]
      [SerializationOptions(RequireNotNull = true)]
      private Viewpoint currentViewpoint;

      [SerializationOptions(RequireNotNull = true, AutoInject = true)]
      [SerializeField]
      private SkydomeViewerUi viewerUi;

      public event Action<ViewpointChangedArgs> ViewpointChanged;

      public Viewpoint CurrentViewpoint {
         get {
            return currentViewpoint;
         }
         set {
            currentViewpoint = value;
         }
      }
      
      public bool AllowInput {
         get {
            return true;
         }
      }

      public ViewerInteraction Interaction {
         get {
            return interaction;
         }
      }

      public HeadRotationDelta RotationDelta {
         get {
            return headRotationDelta;
         }
      }

      public void ChangeViewpoint(Viewpoint target, ViewpointTransition transition) {
         Viewpoint oldViewpoint = CurrentViewpoint;
         // The new viewpoint is assigned before OnActivate, so code running inside OnActivate
         // already sees it as CurrentViewpoint.
         CurrentViewpoint.OnDeactivate(this);
         CurrentViewpoint = target;
         CurrentViewpoint.OnActivate(this, transition);
         var args = new ViewpointChangedArgs() {
            viewer = this,
            oldViewpoint = oldViewpoint,
            newViewpoint = target
         };
         FunctionUtil.SafeInvoke(ViewpointChanged, args);
      }

      public void MoveTo(Vector3 position) {
         CardboardSurrogate.MoveCardboardTo(position);
      }

      public void LookAt(Transform target) {
         extraHeadRotation.MakeLookAt(target, CurrentViewpoint.Position, true);
      }

      protected override void LateUpdate() {
         base.LateUpdate();
         UpdateSelectedViewpoint();
         MoveCardboardHead();
         MoveViewer();
      }

      private void UpdateSelectedViewpoint() {
         CurrentViewpoint.UpdateSelectedViewpoint(this);
      }

      private void MoveCardboardHead() {
         CardboardSurrogate.MoveCardboardTo(CurrentViewpoint.Position);
      }

      private void MoveViewer() {
         transform.position = CurrentViewpoint.Position;
      }

      void Start() {
         transform.rotation = cardboardHead.transform.rotation;
#pragma warning disable 618
         // Warning 618 flags use of an obsolete member. Start re-enters the serialized viewpoint
         // through ChangeViewpoint, so that viewpoint gets OnDeactivate then OnActivate, and
         // listeners get ViewpointChanged with the same old and new viewpoint.
         ChangeViewpoint(currentViewpoint, ViewpointTransition.InstantTransition(currentViewpoint));
#pragma warning restore 618
         viewerUi.OnViewerStart(this);
      }

      void Awake() {
         viewerUi.OnViewerAwake(this);
      }
   }
}
