/*
 * Connects the plate's POI, time-controller and exit buttons to the viewer. SkydomeViewer's Awake,
 * through SkydomeViewerUi, stores the viewer before its Start binds the button events, so the
 * handlers find currentViewer set. The buttons toggle POI selection mode, toggle the time
 * controller UI, or leave for the location-select help viewpoint.
 */
using BelmeZa;
using Plate;
using UnityEngine;

namespace Skydome {
   public class PlateStateHandler : UnityBehaviour {
      [SerializationOptions(RequireNotNull = true, AutoInject = true)]
      [SerializeField]
      private PlateAdapter plate;

      [SerializeField]
      [SerializationOptions(AutoInject = true, RequireNotNull = true)]
      private TimeControllerUi timeControllerUi;
      [SerializeField]
      [SerializationOptions(RequireNotNull = true, AutoInject = true)]
      private LocationSelectHelpViewpoint locationSelectViewpoint;
      [SerializationOptions(RequireNotNull = true)]
      [SerializeField]
      private Transform earth;

      private SkydomeViewer currentViewer;

      public void OnViewerStart(SkydomeViewer skydomeViewer) {
         BindPlateEvents();
      }

      public void OnViewerAwake(SkydomeViewer skydomeViewer) {
         currentViewer = skydomeViewer;
      }

      private void BindPlateEvents() {
         plate.PoiPressed += OnPoiPressed;
         plate.TimeControllerPressed += OnTimeControllerPressed;
         plate.ExitPressed += OnExitPressed;
      }

      private void OnPoiPressed() {
         // Toggles between Selection and Information. Any other mode, such as Viewing, also goes
         // to Selection.
         if (currentViewer.InteractionType == ViewerInteractionType.Selection)
            currentViewer.InteractionType = ViewerInteractionType.Information;
         else
            currentViewer.InteractionType = ViewerInteractionType.Selection;
      }

      private void OnTimeControllerPressed() {
         timeControllerUi.gameObject.SetActive(!timeControllerUi.gameObject.activeSelf);
      }
      
      private void OnExitPressed() {
         timeControllerUi.gameObject.SetActive(false);
         // Whichever viewpoint is current runs the transition, using its own
         // TransitionToViewpoint.
         currentViewer.CurrentViewpoint.TransitionToViewpoint(currentViewer, locationSelectViewpoint);
      }
   }
}
