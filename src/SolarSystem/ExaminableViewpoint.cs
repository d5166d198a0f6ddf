/*
 * Holds an on/off examination flag for a viewpoint; while it is on, the head's per-frame rotation
 * delta is applied to the attached body's socket and rotator.
 */
using UnityEngine;

namespace SolarSystem
{
    public class ExaminableViewpoint
    {
        bool enabled;

        public void Toggle()
        {
            enabled = !enabled;
        }

        public bool IsEnabled()
        {
            return enabled;
        }

        public void SetState(bool state)
        {
            enabled = state;
        }

        public void RotatePlanetRotator(SolarSystemViewer solarSystemViewer, Viewpoint viewpoint, HeadRotationDelta rotationDelta)
        {
            ViewpointRotator rotator = viewpoint.AttachedCelestialBody.Rotator;
            ViewpointSocket socket = viewpoint.AttachedCelestialBody.Socket;

            if (enabled)
            {
                // Left-multiplying by the world-space delta turns both objects by the amount the
                // head just turned; when disabled they stay put.
                socket.transform.rotation = rotationDelta.DeltaQuaternion() * socket.transform.rotation;
                rotator.transform.rotation = rotationDelta.DeltaQuaternion() * rotator.transform.rotation;
            }
        }
    }
}
