/*
 * Places a marker at the device's GPS location around its parent. The marker stays hidden until
 * LocationManager has a fix. It is placed at Start if the fix already exists, or else on the first
 * LocationUpdated event, after which it unsubscribes. LocationSelectHelpViewpoint also reads its
 * longitude and latitude rotations to turn its own rotator to the same spot.
 */
using BelmeZa;
using UnityEngine;

namespace Skydome {
   public class GpsLocationPin : UnityBehaviour {
      public Quaternion LongitudeRotation {
         get {
            return Quaternion.AngleAxis(-LocationManager.Instance.DeviceLongitude + 180, Vector3.up);
         }
      }

      public Quaternion LatitudeRotation {
         get {
            return Quaternion.AngleAxis(-LocationManager.Instance.DeviceLatitude, Vector3.right);
         }
      }
      
      void Start() {
         gameObject.SetActive(false);
         if (LocationManager.Instance.IsInitialized) {
            SetPosition();
         }
         else {
            Debug.Log("LocationManager is not ready yet. Waiting for it to be ready.");
            LocationManager.Instance.LocationUpdated += OnLocationUpdated;
         }
      }

      protected override void OnDestroy() {
         if (LocationManager.Instance != null) {
            LocationManager.Instance.LocationUpdated -= OnLocationUpdated;
         }

         base.OnDestroy();
      }

      private void OnLocationUpdated() {
         LocationManager.Instance.LocationUpdated -= OnLocationUpdated;
         SetPosition();
      }

      private void SetPosition() {
         gameObject.SetActive(true);
         var longitudeRotation = LongitudeRotation;
         var latitudeRotation = LatitudeRotation;

         transform.localRotation = longitudeRotation * latitudeRotation;
         // After the rotation is set, the marker steps outward along its own forward axis by the
         // parent's z scale plus 0.1, then turns to face the parent.
         transform.Translate(new Vector3(0, 0, transform.parent.localScale.z + 0.1f), Space.Self);
         transform.LookAt(transform.parent);
      }
   }
}
