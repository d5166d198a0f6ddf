/*
 * Each frame, sets the time controller to Enabled or Disabled from the current viewpoint's
 * IsTimeControllerActive flag, so a viewpoint change takes effect on the next frame.
 */
using UnityEngine;
using BelmeZa;

namespace SolarSystem
{
    /// <summary>
    /// Enables the time controller only while the current viewpoint allows it, re-evaluated every
    /// frame.
    /// </summary>
    public class ViewpointTimeControllerState : UnityBehaviour
    {
        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)] 
        private TimeController timeController;

        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)] 
        private SolarSystemViewer viewer;

        private void Update()
        {
            // The state is written every frame, even when unchanged, so the next Update overrides
            // any state set elsewhere.
            if (this.viewer.CurrentViewpoint.IsTimeControllerActive == true)
            {
                this.timeController.TimeControllerState = TimeControllerState.Enabled;
            }
            else
            {
                this.timeController.TimeControllerState = TimeControllerState.Disabled;
            }

        }
    }
}
