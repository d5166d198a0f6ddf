/*
 * Scene state that moves one module group onto another group's connector. SetConnectors must be
 * called first. InitializeState then passes both roots to the assembly's DisableAllModules,
 * computes the target pose, teleports the moving group to a start point at the socket and turns
 * the viewer toward the connection. ActivateState waits animationDelay seconds and animates the
 * group into place. When the move finishes, both connectors are marked connected, the roots are
 * merged and ConnectionCompleted fires.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace MinigameAssembly
{
    public class Connection : AssemblySceneState
    {
        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private Assembly assembly;
        private Connector toMove;
        private Connector connectTo;
        private Module moduleToMove;
        private Vector3 finalPosition;
        private Quaternion finalRotation;

        /// <summary>
        /// Seconds between activation and the start of the move animation.
        /// </summary>
        private float animationDelay = 3.0f;

        public event Action ConnectionCompleted;

        public override void ActivateState()
        {
            Debug.Log("[Assembly] Activating Connection state!");
            StartCoroutine(StartAnimation());
        }

        IEnumerator StartAnimation()
        {
            yield return new WaitForSeconds(animationDelay);

            // Subscribing only here means the MoveAnimationComplete raised by the instant move in
            // SetupAnimation does not merge early; the handler unsubscribes itself.
            moduleToMove.MoveAnimationComplete += OnAnimationComplete;
            moduleToMove.MoveTo(finalPosition, finalRotation);

        }

        private void OnAnimationComplete()
        {
            connectTo.IsConnected = true;
            toMove.IsConnected = true;
            connectTo.Root.Merge(toMove.Root);
            moduleToMove.MoveAnimationComplete -= OnAnimationComplete;
            FunctionUtil.SafeInvoke(ConnectionCompleted);
        }

        public override void InitializeState(AssemblyViewer assemblyViewer, Optional<AssemblySceneState> lastState)
        {
            Debug.Log("[Assembly] Initializing Connection state!");
            var assembly = this.assembly;
            var modules = new List<Module>();
            modules.Add(connectTo.Root);
            modules.Add(toMove.Root);
            assembly.DisableAllModules(modules);
            SetupAnimation();
            // Requires the current viewpoint to be a ModuleConnectionViewpoint, since its LookAt
            // transform is used.
            assemblyViewer.LookAt( (assemblyViewer.CurrentViewpoint as ModuleConnectionViewpoint).LookAt );
        }

        public override void DeactivateState()
        {
            Debug.Log("[Assembly] Deactivating Connection state!");
        }

        public void SetConnectors(Connector toMove, Connector connectTo)
        {
            Debug.Log("[Assembly] Connecting " + toMove + " to " + connectTo);
            this.toMove = toMove;
            this.connectTo = connectTo;
        }

        private void SetupAnimation()
        {
            // newRotation points from the socket toward the connector. Multiplying by the inverse
            // of toMove's rotation relative to its root gives the root rotation that aligns toMove
            // that way. finalPosition then places the root so that toMove lands exactly on
            // connectTo's position. The instant move uses the same offset but measured from the
            // socket, and it keeps the current rotation, so the animation starts at the socket.
            Quaternion newRotation = Quaternion.LookRotation(connectTo.Position - connectTo.Socket.transform.position, connectTo.transform.up);
            Quaternion oldRotation = toMove.LocalRotation;
            finalRotation = newRotation * Quaternion.Inverse(oldRotation);
            finalPosition = connectTo.Position - finalRotation * toMove.LocalPosition;
            moduleToMove = toMove.Root;

            moduleToMove.MoveTo(connectTo.Socket.transform.position - finalRotation * toMove.LocalPosition, moduleToMove.Rotation, true);
        }
    }
}
