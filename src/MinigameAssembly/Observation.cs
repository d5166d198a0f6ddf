/*
 * Scene state without per-frame logic. Initializing it calls the assembly's EnableAllModules,
 * which brings back modules hidden when Connection initialized; activation and deactivation only
 * log.
 */
using UnityEngine;

namespace MinigameAssembly
{
    public class Observation : AssemblySceneState
    {
        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private Assembly assembly;

        public override void ActivateState()
        {
            Debug.Log("[Assembly] Activating Observation state!");
        }

        public override void InitializeState(AssemblyViewer assemblyViewer, Optional<AssemblySceneState> lastState)
        {
            assembly.EnableAllModules();
        }

        public override void DeactivateState()
        {
            Debug.Log("[Assembly] Deactivating Observation state!");
        }
    }
}
