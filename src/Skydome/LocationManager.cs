/*
 * Singleton wrapper around Unity's location service. StartService runs a coroutine that starts
 * Input.location and polls its status. On success the coroutine sets IsInitialized and raises
 * LocationUpdated, and that event is raised nowhere else, so listeners treat it as a one-time
 * ready signal. Latitude and Longitude hold a separately chosen location: LocationSelect sets them
 * and Observation reads them. The Device properties read the last GPS sample.
 */
using System;
using System.Collections;
using BelmeZa;
using UnityEngine;

namespace Skydome {
   public class LocationManager : MonoSingleton<LocationManager> {
      //latitude [-90, 90] = [south, north], longitude [-180, 180]
      public event Action LocationUpdated;
      public float Latitude { get; set; }
      public float Longitude { get; set; }
      public bool IsInitialized { get; private set; }
      public float DeviceLatitude {
         get {
            return Input.location.lastData.latitude;
         }
      }
      public float DeviceLongitude {
         get {
            return Input.location.lastData.longitude;
         }
      }

      protected override void Init() {
      }

      protected override void OnDestroy() {
         StopService();
         base.OnDestroy();
      }

      IEnumerator StartServiceInternal() {
         if (!Input.location.isEnabledByUser) {
            print("Location service is not enabled in user settings.");
            yield break;
         }

         Input.location.Start();
         // Up to 10 polls 0.3 s apart, so initialization gets about 3 seconds before it is
         // reported as timed out.
         int maxWait = 10;
         while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0) {
            yield return new WaitForSeconds(0.3f);
            maxWait--;
         }

         if (maxWait < 1) {
            Debug.Log("[LocationManager] Timed out");
            yield break;
         }

         if (Input.location.status == LocationServiceStatus.Failed) {
            Debug.Log("[LocationManager] Unable to determine device location");
            // On failure the manager's GameObject is deactivated, IsInitialized stays false and
            // LocationUpdated is not raised.
            gameObject.SetActive(false);
            yield break;
         }

         Debug.Log("[LocationManager] Location: " + Input.location.lastData.latitude + " " + Input.location.lastData.longitude + " " + Input.location.lastData.altitude + " "
                   + Input.location.lastData.horizontalAccuracy + " " + Input.location.lastData.timestamp);
         IsInitialized = true;
         FunctionUtil.SafeInvoke(LocationUpdated);
      }

      public void StartService() {
         StartCoroutine(StartServiceInternal());
      }

      public void StopService() {
         Input.location.Stop();
      }
   }
}
