/*
 * Viewpoint through which the location-select scene is entered. Activating it switches Skydome to
 * the LocationSelect state, shows the earth and points the head at the socket. It also turns its
 * rotator to the device's GPS position, waiting for LocationManager if there is no fix yet. While
 * it is the active viewpoint, selecting the attached object starts a faded transition to
 * LocationSelectViewpoint. PlateStateHandler's exit button transitions back here.
 */
using Skydome;
using UnityEngine;

namespace Skydome {
   public class LocationSelectHelpViewpoint : Viewpoint {
      [SerializeField]
      [SerializationOptions(RequireNotNull = true, AutoInject = true)]
      private Skydome skydome;
      [SerializeField]
      [SerializationOptions(RequireNotNull = true, AutoInject = true)]
      private LocationSelect locationSelectState;
      [SerializeField]
      [SerializationOptions(RequireNotNull = true)]
      private ViewpointRotator rotator;
      [SerializeField]
      [SerializationOptions(RequireNotNull = true)]
      private ViewpointSocket socket;
      [SerializeField]
      [SerializationOptions(RequireNotNull = true)]
      private LocationSelectViewpoint locationSelectViewpoint;
      [SerializeField]
      [SerializationOptions(RequireNotNull = true, AutoInject = true)]
      private FadeTransition fadeTransition;
      [SerializeField]
      [SerializationOptions(AutoInject = true, RequireNotNull = true)]
      private SkydomeViewer viewer;
      [SerializationOptions(AutoInject = true, RequireNotNull = true)]
      [SerializeField]
      private ExtraHeadRotation extraHeadRotation;
      [SerializeField]
      [SerializationOptions(RequireNotNull = true)]
      private SelectableObject selectableObject;
      [SerializeField]
      [SerializationOptions(RequireNotNull = true, AutoInject = true)]
      private EarthShader earth;
      [SerializationOptions(RequireNotNull = true, AutoInject = true)]
      [SerializeField]
      private GpsLocationPin gpsLocationPin;
      
      /// <summary>
      /// True between OnActivate and OnDeactivate; selections outside that window are ignored.
      /// </summary>
      private bool isStateActive;


      public override Vector3 Position {
         get {
            return transform.position;
         }
      }
      public override ViewpointRotator Rotator {
         get {
            return rotator;
         }
      }

      public override void OnActivate(SkydomeViewer skydomeViewer, ViewpointTransition transition) {
         base.OnActivate(skydomeViewer, transition);
         isStateActive = true;
         skydome.ChangeState(locationSelectState);
         if (LocationManager.Instance.IsInitialized) {
            RotateToMatchLocation();
         }
         else {
            // One-shot wait: OnLocationUpdated unsubscribes itself, and OnDeactivate and OnDestroy
            // also remove the handler, so a late fix cannot rotate an inactive viewpoint.
            LocationManager.Instance.LocationUpdated += OnLocationUpdated;
         }

         extraHeadRotation.MakeLookAt(rotator.transform, socket.transform.position, false);
         earth.gameObject.SetActive(true);
      }

      private void OnLocationUpdated() {
         LocationManager.Instance.LocationUpdated -= OnLocationUpdated;
         RotateToMatchLocation();
      }

      private void RotateToMatchLocation() {
         // Same rotation the GPS pin uses as its local rotation. LocationSelect reads this
         // rotator's Euler angles back each frame, so this decides which zone is highlighted
         // first.
         rotator.transform.rotation = (gpsLocationPin.LongitudeRotation * gpsLocationPin.LatitudeRotation);
      }
      
      protected override void OnDestroy() {
         if (LocationManager.Instance != null) {
            LocationManager.Instance.LocationUpdated -= OnLocationUpdated;
         }
         
         base.OnDestroy();
      }

      public override void OnDeactivate(SkydomeViewer skydomeViewer) {
         base.OnDeactivate(skydomeViewer);
         isStateActive = false;
         LocationManager.Instance.LocationUpdated -= OnLocationUpdated;
      }

      public override void TransitionToViewpoint(SkydomeViewer skydomeViewer, Viewpoint otherViewpoint) {
         base.TransitionToViewpoint(skydomeViewer, otherViewpoint);
         // Setup makes fadeTransition the viewer's current viewpoint, which deactivates this one;
         // the fade later hands over to otherViewpoint.
         fadeTransition.Setup(skydomeViewer, this, otherViewpoint);
      }

      void Update() {
         // Follows the socket every frame. SkydomeViewer moves the head to Position, so the viewer
         // follows the socket too.
         transform.position = socket.transform.position;
      }

      void Awake() {
         // Subscribed once for the object's lifetime; isStateActive decides whether a selection
         // has any effect.
         selectableObject.Selected += SelectableObjectOnSelected;
      }

      private void SelectableObjectOnSelected(SelectableObject.SelectionArgs selectionArgs) {
         if (isStateActive) {
            TransitionToViewpoint(viewer, locationSelectViewpoint);
         }
      }
   }
}
