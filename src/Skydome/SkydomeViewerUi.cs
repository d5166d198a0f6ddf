/*
 * Forwards the viewer's Awake and Start notifications from SkydomeViewer to PlateStateHandler. The
 * handler keeps the viewer reference on Awake and binds the plate's button events on Start.
 */
using BelmeZa;
using Skydome;
using UnityEngine;

namespace Skydome {
   public class SkydomeViewerUi : UnityBehaviour {
      [SerializationOptions(AutoInject = true, RequireNotNull = true)]
      [SerializeField]
      private Crosshair.CrosshairAdapter crosshairAdapter;
      [SerializationOptions(AutoInject = true, RequireNotNull = true)]
      [SerializeField]
      private PlateStateHandler plateHandler;

      private bool isCrosshairVisible;

      public void OnViewerStart(SkydomeViewer skydomeViewer) {
         plateHandler.OnViewerStart(skydomeViewer);
      }

      public void OnViewerAwake(SkydomeViewer skydomeViewer) {
         plateHandler.OnViewerAwake(skydomeViewer);
      }
   }
}
