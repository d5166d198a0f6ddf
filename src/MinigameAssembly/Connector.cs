/*
 * A selectable connector on a module. Input counts only when the connector is unconnected, belongs
 * to the group the viewer is attached to, and the viewpoint is not examining and allows input,
 * with no state transition under way. A click on a connector of another group instead moves the
 * viewer to that group's module viewpoint. A pick goes into the viewer's two slots. If no
 * transition is under way, a matching pair hands both connectors to the Connection state and moves
 * to this connector's connection viewpoint. A mismatch clears only the second pick. Initialize
 * places the socket and connection-viewpoint children using configured distances.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameAssembly
{
    public class Connector : UnityBehaviour, InputOverrider, Selectable
    {
        /// <summary>
        /// The assigned colour; hover temporarily sets the material to gray, and OnHoverLost
        /// restores this value.
        /// </summary>
        private Color color;
        private bool isConnected;

        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private Assembly assembly;
        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private Connection connectionState;
        [SerializeField, SerializationOptions(AutoInjectFromChildren = true, RequireNotNull = true)]
        private ConnectorModuleSocket socket;
        [SerializeField, SerializationOptions(AutoInjectFromChildren = true, RequireNotNull = true)]
        private ModuleConnectionViewpoint connectionViewpoint;
        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private MinigameConfiguration config;
        bool InputOverrider.AllowCardboardInput { get { return false; } }

        public Color Color
        {
            get { return color; }
            set
            {
                color = value;
                renderer.material.color = color;
            }
        }
        /// <summary>
        /// Connecting hides the renderer and also makes IsSelectable false, which blocks further
        /// interaction.
        /// </summary>
        public bool IsConnected
        {
            get { return isConnected; }
            set
            {
                isConnected = value;
                renderer.enabled = !isConnected;
            }
        }
        /// <summary>
        /// Goes through Parent, which Module.FindConnectors assigns. After a merge the root rescans
        /// its children, so Parent becomes the group's root module.
        /// </summary>
        public Module Root { get { return Parent.Root; } }
        public Module Parent { get; set; }
        public Connector Sibling { get; private set; }
        public bool IsSelectable { get { return !IsConnected; } }
        public Vector3 Position { get { return transform.position; } }
        /// <summary>
        /// Pose relative to the root module; Connection.SetupAnimation uses both to work out where
        /// the root must go.
        /// </summary>
        public Vector3 LocalPosition { get { return Root.transform.InverseTransformPoint(transform.position); } }
        public Quaternion Rotation { get { return transform.rotation; } }
        public Quaternion LocalRotation { get { return Quaternion.Inverse(Root.transform.rotation) * transform.rotation; } }
        public ConnectorModuleSocket Socket { get { return socket; } }
        /// <summary>
        /// Unit vector from the parent module's centre out to this connector, or zero while no
        /// parent is set.
        /// </summary>
        public Vector3 Normal
        {
            get
            {
                if (Parent == null) return Vector3.zero;
                return (transform.position - Parent.transform.position).normalized;
            }
        }

        /// <summary>
        /// The socket sits ConnectorSocketDistance ahead. The connection viewpoint sits
        /// ConnectionViewpointDistance to the right and halfway along the socket distance, yawed
        /// -90° so its forward points back toward the connector's axis. Example: distances 2 and 1
        /// put it at (2, 0, 0.5) in connector space.
        /// </summary>
        public void Initialize(Connector sibling, Color color)
        {
            Sibling = sibling;
            Color = color;

            Socket.transform.localPosition = Vector3.forward * config.ConnectorSocketDistance;
            connectionViewpoint.transform.localPosition = Vector3.right * config.ConnectionViewpointDistance + Vector3.forward * config.ConnectorSocketDistance / 2;
            connectionViewpoint.transform.localRotation = Quaternion.Euler(0, -90, 0);
            connectionViewpoint.LookAt.localPosition = Vector3.forward * config.ConnectionViewpointDistance;
        }

        public void DoConnectorSelection(AssemblyViewer assemblyViewer)
        {
            assemblyViewer.SelectConnector(this);
            Connector otherConnector = assemblyViewer.FirstConnector.Value;
            if (assembly.AreConnectorsMatching(otherConnector, assemblyViewer.SecondConnector.Value))
            {
                // The assembly.IsInStateTransition() is not convinient in case your look
                // doesn't change and the connection attempt is repeated while the state
                // is still transitioning.
                Debug.Log("[Assembly] Connection successful!");
                if(assembly.IsInStateTransition() == false)
                {
                    // The first pick (otherConnector) is the one whose group moves; this
                    // connector, the second pick, stays in place.
                    connectionState.SetConnectors(otherConnector, this);
                    assemblyViewer.CurrentViewpoint.TransitionToViewpoint(assemblyViewer, connectionViewpoint);
                    // Both slots clear only when the connection is started; during a transition
                    // the pair stays selected.
                    assemblyViewer.ResetBothConnectors();
                }
            }
            else if (assemblyViewer.SecondConnector.HasValue)
            {
                Debug.Log("[Assembly] Connection failed!");
                // After a mismatch, this connector's group is hidden unless it contains the first
                // pick or its sibling.
                if (Root.HasConnector(otherConnector) == false && Root.HasConnector(otherConnector.Sibling) == false)
                {
                    Root.Disable();
                }
                // Only the second slot is cleared, so the first pick remains and another candidate
                // can be tried.
                assemblyViewer.ResetSecondConnector();
            }

            // A connector held in a slot is shown full size; otherwise it is shrunk to half size.
            if (assemblyViewer.FirstConnector.Value == this || assemblyViewer.SecondConnector.Value == this)
            {
                transform.localScale = Vector3.one;
            }
            else
            {
                transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            }
        }

        private bool CanBeInteractedWith(AssemblyViewer assemblyViewer)
        {
            /*
             * 1: Is currently cannot be interacted with if root
             * module is animating/moving because attempting to
             * connect right after an animation could fail due to
             * the connectors not being in their final position yet.
             */
            return IsConnected == false &&
                assemblyViewer.CurrentViewpoint.IsExamining == false &&
                assemblyViewer.AttachedModule == Root &&
                assembly.IsInStateTransition() == false && // #1
                assemblyViewer.CurrentViewpoint.AllowInput;
        }

        public override string ToString()
        {
            return string.Format(name + " of " + Parent.name + " (" + color + ")");
        }

        public Optional<InputOverrider> OnInput(InteractionInfo interactionInfo)
        {
            DoInput(interactionInfo);
            return GetOverridingInteractable();
        }

        private void DoInput(InteractionInfo interactionInfo)
        {
            var viewer = interactionInfo.Viewer.GetComponent<AssemblyViewer>();
            if (CanBeInteractedWith(viewer))
            {
                DoConnectorSelection(viewer);
            }
            else if(viewer.AttachedModule != Root)
            {
                var target = Viewpoint.GetModuleViewpoint(Root);
                viewer.CurrentViewpoint.TransitionToViewpoint(viewer, target);
            }
        }

        public Optional<InputOverrider> GetOverridingInteractable()
        {
            return new Optional<InputOverrider>();
        }

        public void OnHover(InteractionInfo interactionInfo)
        {
            var viewer = interactionInfo.Viewer.GetComponent<AssemblyViewer>();
            if (CanBeInteractedWith(viewer))
            {
                // The gray highlight applies only when a click would be accepted, matching the
                // condition DoInput uses.
                this.renderer.material.color = Color.gray;
            }
        }
        public void OnHoverLost(InteractionInfo interactionInfo)
        {
            var viewer = interactionInfo.Viewer.GetComponent<AssemblyViewer>();
            if (CanBeInteractedWith(viewer))
            {
                // Restores the stored Color, undoing the gray hover highlight.
                this.renderer.material.color = Color;
            }
        }
        public Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
        {
            return new Optional<InputOverrider>();
        }
    }
}
