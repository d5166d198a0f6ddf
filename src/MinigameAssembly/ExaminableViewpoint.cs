/*
 * Plain on/off state for examine mode. While the state is enabled, each RotateRotator call applies
 * the head's rotation delta to the attached module's socket and rotator, so the module turns with
 * head movement. When disabled, the call does nothing.
 */
using UnityEngine;

using MinigameAlignment;

namespace MinigameAssembly
{
    public class ExaminableViewpoint
    {
        private bool enabled;

        public ExaminableViewpoint() { }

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

        public void RotateRotator(AssemblyViewer assemblyViewer, Viewpoint viewpoint, HeadRotationDelta rotationDelta)
        {
            var rotator = viewpoint.AttachedModule.Rotator;
            var socket = viewpoint.AttachedModule.Socket;
            if (enabled == true)
            {
                // Pre-multiplying applies the delta in world space; socket and rotator receive the
                // same delta, so they stay in step.
                socket.transform.rotation = rotationDelta.DeltaQuaternion() * socket.transform.rotation;
                rotator.transform.rotation = rotationDelta.DeltaQuaternion() * rotator.transform.rotation;
            }
        }
    }
}
