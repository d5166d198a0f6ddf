using UnityEngine;

namespace SolarSystem
{
    /// <summary>
    /// Takes input only when the viewer object's SolarSystemViewer allows it.
    /// </summary>
    public class SolarSystemInteraction : ViewerInteraction
    {
        private LazyComponent<SolarSystemViewer> viewerComponent;

        protected override bool AllowInput(GameObject viewer)
        {
            // The viewer object must have a SolarSystemViewer component.
            return viewerComponent.Component(viewer).AllowInput;
        }
    }
}
