/*
 * Splits latitude -90..90 into equal bands. It highlights the band that holds a given latitude
 * through two earth shader floats and reports that band's centre latitude.
 */
using BelmeZa;
using UnityEngine;

namespace Skydome {
   public class ZoneHighlighter : UnityBehaviour {
      [SerializeField]
      [SerializationOptions(RequireNotNull = true)]
      private EarthShader earthShader;
      
      private float zoneLength;
      private int currentZone;
      [SerializeField]
      private int numberOfZones = 9;

      public int CurrentZone {
         get {
            return currentZone;
         }
         private set {
            currentZone = value;
         }
      }

      public int ZoneLatitude {
         get {
            int latitudeChuncks = 180 / numberOfZones;
            // Integer centre: with 9 zones, zone 6 gives 20*6+10-90 = 40.
            return latitudeChuncks * CurrentZone + latitudeChuncks / 2 - 90;
         }
      }
      
      void Start() {
         zoneLength = 1f / numberOfZones;
      }

      public void UpdateZoneHighlight(float latitude) {
         // Example with 9 zones: latitude 35 gives floor(125/180*9) = 6, so the shader range is
         // 6/9..7/9. Latitude 90 would give 9 and is clamped to 8.
         int zone = Mathf.Min(Mathf.FloorToInt((latitude + 90) / 180f * numberOfZones), numberOfZones - 1);
         if (zone != CurrentZone) {
            CurrentZone = zone;
            float zoneStart = CurrentZone * zoneLength;
            earthShader.GroundMaterial.SetFloat("_ZoneStart", zoneStart);
            earthShader.GroundMaterial.SetFloat("_ZoneEnd", zoneStart + zoneLength);
         }
      }
   }
}
