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
            // The viewer object must have a SolarSystemViewer component; it is known from the
            // viewer's first LateUpdate on, so the first frame takes no input.
            return viewer != null && viewerComponent.Component(viewer).AllowInput;
        }
    }
}
