/*
 * Starts the device location service when the AR menu object raises Activated, or else the VR
 * selection item does; when both are set, only the AR object is subscribed.
 */
using BelmeZa;
using AllalorTools.Annotations;
using Skydome;
using UnityEngine;

public class LocationStarter : UnityBehaviour {
   [SerializeField]
   private ARMenuObject arObject;
   [SerializeField]
   private VrMenu.VrSelectionItem vrItem;
   
   [UsedImplicitly]
   void Start () {
      if (arObject != null) {
         arObject.Activated += OnActivated;
      }
      else if (vrItem != null) {
         vrItem.Activated += OnActivated;
      }
   }
   
   private void OnActivated() {
      LocationManager.Instance.StartService();
   }
}
