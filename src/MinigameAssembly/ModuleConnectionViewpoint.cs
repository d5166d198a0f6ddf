/*
 * Camera viewpoint for looking at a module connector. It sits under the connector's transform,
 * reports the connector's parent module as its attached module, and blocks viewer input.
 * Activating it switches the assembly into the connection state, and deactivating it switches back
 * to observation, so the two calls work as a pair. Any move away from it is handed to the shared
 * module transition, which lerps the camera toward the target viewpoint.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameAssembly
{
    /// <summary>
    /// Describes the camera position when viewing a module connection
    /// </summary>
    public class ModuleConnectionViewpoint : Viewpoint
    {
        // Dependencies
        [SerializeField] [SerializationOptions(RequireNotNull = true, AutoInject = true)]
        private Assembly assembly;
        /// <summary>
        /// connectionState and observationState are the two assembly states that OnActivate and
        /// OnDeactivate swap between.
        /// </summary>
        [SerializeField] [SerializationOptions(RequireNotNull = true, AutoInject = true)]
        private Connection connectionState;
        [SerializeField] [SerializationOptions(RequireNotNull = true, AutoInject = true)]
        private Observation observationState;

        [SerializeField] [SerializationOptions(RequireNotNull = true, AutoInject = true)]
        private ModuleTransition moduleTransition;

        [SerializationOptions(RequireNotNull = true)] [SerializeField]
        private Transform lookAt;

        private Module attachedModule;
        /// <summary>
        /// Resolved from the parent transform, so this viewpoint must be a child of the connector
        /// it views; Viewpoint.GetConnectorViewpoint matches on this connector.
        /// </summary>
        private LazyComponent<Connector> attachedConnector;

        // Viewpoint
        public override Vector3 Position
        {
            get { return transform.position; }
        }

        public Connector AttachedConnector
        {
            get { return attachedConnector.Component(transform.parent); }
        }

        public override bool AllowInput
        {
            get { return false; }
        }

        public override bool IsTransitionViewpoint
        {
            get { return false; }
        }

        public override bool IsExamining
        {
            get { return false; }
        }

        public override Module AttachedModule
        {
            get { return attachedModule; }
        }

        public Transform LookAt
        {
            get { return lookAt; }
        }

        public override void OnActivate(AssemblyViewer assemblyViewer, ViewpointTransition transition)
        {
            assembly.ChangeState(connectionState, true);
        }

        public override void OnDeactivate(AssemblyViewer assemblyViewer)
        {
            assembly.ChangeState(observationState, true);
        }

        public override void TransitionToViewpoint(AssemblyViewer assemblyViewer, Viewpoint otherViewpoint)
        {
            // Every target, whether a module or a connector viewpoint, goes through the lerping
            // module transition; this class has no fade path.
            moduleTransition.Setup(assemblyViewer, this, otherViewpoint);
        }

        public override void ResetPosition(AssemblyViewer assemblyViewer)
        {
        }

        public override void UpdateSelectedViewpoint(AssemblyViewer assemblyViewer)
        {
        }

        // Monobehaviour
        private void Start()
        {
            // Cached once here, so AttachedModule is null until Start runs and keeps this value
            // even if the connector later belongs to another module.
            attachedModule = attachedConnector.Component(transform.parent).Parent;
        }
    }
}
