/*
 * Scene state that is active while the user picks a location on the earth model. Each LateUpdate
 * it turns the current viewpoint's rotator angles into a latitude and longitude and highlights the
 * matching latitude zone. SetLocation stores that zone's centre latitude and the raw longitude in
 * LocationManager.
 */
using Skydome;
using UnityEngine;

namespace Skydome {
   public class LocationSelect : SkydomeSceneState {
      [SerializeField]
      [SerializationOptions(RequireNotNull = true, AutoInject = true)]
      private EarthShader earth;
      [SerializeField]
      [SerializationOptions(RequireNotNull = true, AutoInject = true)]
      private ZoneHighlighter zoneHighlighter;
      [SerializationOptions(RequireNotNull = true)]
      [SerializeField]
      private Selector selector;
      private float latitude;
      private float longitude;

      public override void InitializeState() {
         selector.KdSettings.UseThisAlgorithm = false;
      }

      public override void ActivateState(SkydomeViewer skydomeViewer) {
      }

      public override void DeactivateState(SkydomeViewer skydomeViewer) {
         earth.gameObject.SetActive(false);
      }

      public void SetLocation() {
         LocationManager.Instance.Latitude = zoneHighlighter.ZoneLatitude;
         LocationManager.Instance.Longitude = longitude;
      }

      public override void UpdateSelectedState(SkydomeViewer skydomeViewer) {
         base.UpdateSelectedState(skydomeViewer);
         UpdateLocation(skydomeViewer);
      }

      private void UpdateLocation(SkydomeViewer skydomeViewer) {
         // Skipped while the current viewpoint has no rotator, as during a FadeTransition.
         if (skydomeViewer.CurrentViewpoint.Rotator != null) {
            latitude = skydomeViewer.CurrentViewpoint.Rotator.transform.eulerAngles.x;
            // Unity reports pitch as 0–90 or 270–360, so 30 maps to -30 and 330 maps to 30.
            // Likewise, yaw 90 maps to longitude -90 and yaw 200 maps to 160.
            latitude = latitude > 90 ? 360 - latitude : -latitude; 
            longitude = skydomeViewer.CurrentViewpoint.Rotator.transform.eulerAngles.y;
            longitude = longitude > 180 ? 360 - longitude : -longitude;
            zoneHighlighter.UpdateZoneHighlight(latitude);
         }
      }
   }
}
