/*
 * Scene state for watching the sky. Each time it becomes the Skydome state, it sets up the floor
 * plate, turns on the selector's KD algorithm and registers its points of interest. Activation
 * shows the ground, the celestial sphere and, near the poles, the aurora. While current, it
 * advances a simulated clock that rotates the sphere. It switches between browsing POIs and
 * viewing one: image POIs hide the scene until the next input, and the crosshair is hidden while
 * viewing.
 */
using Skydome;
using UnityEngine;

namespace Skydome {
   public class Observation : SkydomeSceneState, Crosshair.CrosshairVisibility {
      [SerializationOptions(RequireNotNull = true)]
      [SerializeField]
      private GameObject ground;
      [SerializationOptions(RequireNotNull = true, AutoInject = true)]
      [SerializeField]
      private CelestialSphere celestialSphere;
      [SerializationOptions(RequireNotNull = true, AutoInject = true)]
      [SerializeField]
      private TimeController timeController;

      [SerializationOptions(RequireNotNull = true)]
      [SerializeField]
      private MeshRenderer aurora;

      [SerializationOptions(RequireNotNull = true, AutoInject = true)]
      [SerializeField]
      private Plate.PlateAdapter plate;
      [SerializationOptions(RequireNotNull = true)]
      [SerializeField]
      private Selector selector;

      [SerializeField]
      [SerializationOptions(RequireNotNull = true, AutoInject = true)]
      private System.Collections.Generic.List<PointOfInterestData> poi;
      [SerializeField]
      [SerializationOptions(RequireNotNull = true, AutoInject = true)]
      private PoiAdapter poiAdapter;

      /// <summary>
      /// Simulated seconds into the day, kept in [0, ONE_DAY).
      /// </summary>
      private float currentTime;
      private SkydomeViewer currentViewer;

      public const int ONE_MINUTE = 60;
      public const int ONE_HOUR = ONE_MINUTE * 60;
      public const int ONE_DAY = ONE_HOUR * 24;

      private bool AreAuroraEnabled {
         get {
            // Uses the chosen location, not the device's. With 9 zones the stored latitude is a
            // zone centre such as ±80 or ±60, so ±80 enables the aurora and ±60 does not.
            bool areAuroraEnabled = Mathf.Abs(LocationManager.Instance.Latitude) >= 80;
            return areAuroraEnabled;
         }
      }

      public override void OnSceneStart() {
         poiAdapter.Initialize();
      }

      public override void InitializeState() {
         // Runs on every ChangeState into this state, so POIs and the PoiClicked handler are added
         // again each time. DeactivateState removes both, which keeps them paired.
         InitializeFloorPlate();
         InitializeSelector();
         InitializePoi();
      }

      private void InitializePoi() {
         poiAdapter.PoiClicked += OnPoiClicked;
         for (int i = 0; i < poi.Count; ++i) {
            poiAdapter.AddPoi(poi[i], true);
         }
      }

      public override void ActivateState(SkydomeViewer skydomeViewer) {
         // Stored for OnAnyInput, OnPoiClicked and the crosshair. Before the first activation,
         // CrosshairState returns a default state.
         currentViewer = skydomeViewer;
         skydomeViewer.Interaction.InteractionTypeChanged += OnInteractionTypeChanged;
         skydomeViewer.Interaction.OnAnyInput += OnAnyInput;

         EnableObjects();
      }

      public override void DeactivateState(SkydomeViewer skydomeViewer) {
         skydomeViewer.Interaction.InteractionTypeChanged -= OnInteractionTypeChanged;
         skydomeViewer.Interaction.OnAnyInput -= OnAnyInput;

         DisableObjects();
         poiAdapter.PoiClicked -= OnPoiClicked;
         poiAdapter.RemoveAllPoi();
      }
      
      private void EnableObjects() {
         ground.SetActive(true);
         // Aurora visibility is evaluated only here, that is, on activation and when leaving
         // viewing mode.
         aurora.gameObject.SetActive(AreAuroraEnabled);
         celestialSphere.gameObject.SetActive(true);
      }
      
      private void DisableObjects() {
         ground.SetActive(false);
         aurora.gameObject.SetActive(false);
         celestialSphere.gameObject.SetActive(false);
      }

      public override void UpdateSelectedState(SkydomeViewer skydomeViewer) {
         base.UpdateSelectedState(skydomeViewer);
         RotateCelestialSphere();
      }

      void RotateCelestialSphere() {
         // Advances by half the controller's dilation per real second. A dilation of 120 adds 60
         // simulated seconds per second, and the modulo wraps at 86400.
         currentTime += Time.deltaTime * (timeController.TimeDilatation / 2f);
         currentTime %= ONE_DAY;
         celestialSphere.UpdateRotation(currentTime);
      }

      private void InitializeFloorPlate() {
         plate.ChangeFloorPlateType(Plate.FloorPlateType.FloorPlate);
      }

      private void InitializeSelector() {
         selector.KdSettings.UseThisAlgorithm = true;
      }

      private void OnInteractionTypeChanged(InteractionInfo args) {
         if (args.InteractionType == ViewerInteractionType.Information)
            poiAdapter.ShowAllPoi();
         else
            poiAdapter.HideAllPoi();
      }

      private void OnAnyInput(InteractionInfo args) {
         // Any input while viewing a POI returns to information mode and restores the objects that
         // OnPoiClicked hid.
         if (args.InteractionType == ViewerInteractionType.Viewing) {
            currentViewer.Interaction.InteractionType = ViewerInteractionType.Information;
            poiAdapter.HideImage();
            poiAdapter.HideInfoPanel();
            EnableObjects();
         }
      }

      void OnPoiClicked(PointOfInterestData data) {
         // Image POIs hide the ground, the aurora and the sphere so the image is seen alone. Every
         // click enters Viewing, which hides the crosshair.
         if (data is MonoImagePOIData || data is StereoImagePOIData) {
            DisableObjects();
         }
         
         currentViewer.InteractionType = ViewerInteractionType.Viewing;
      }
      
      public Crosshair.CrosshairState CrosshairState {
         get {
            if (currentViewer == null)
               return new Crosshair.CrosshairState();

            return new Crosshair.CrosshairState {
               IsCrosshairVisible = currentViewer.InteractionType != ViewerInteractionType.Viewing
            };
         }
      }

   }
}
