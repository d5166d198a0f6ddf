/*
 * A module piece of the assembly and a node in a merged group. Each module starts at a random
 * pose, collects the connectors below it and marks itself as their parent. Merge attaches another
 * group under this group's root, updates the root of every module in it and recomputes the root's
 * viewpoint centre and socket distance. Root therefore names the top module, or the module itself
 * when it is ungrouped. MoveTo either teleports or starts a timed interpolation in Update, raising
 * MoveAnimationComplete either way. Input on a module is redirected to the module viewpoint of
 * whichever module the viewer is attached to.
 */
using System;
using System.Collections.Generic;

using BelmeZa;
using UnityEngine;

using MinigameAlignment;

namespace MinigameAssembly
{
    public class Module : UnityBehaviour, ArrowTarget, InputOverrider, Selectable
    {
        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private MinigameConfiguration config;
        [SerializeField, SerializationOptions(AutoInjectFromChildren = true, RequireNotNull = true)]
        private ViewpointSocket socket;
        [SerializeField, SerializationOptions(AutoInjectFromChildren = true, RequireNotNull = true)]
        private ViewpointRotator rotator;

        /// <summary>
        /// Interpolation state for MoveTo; start values are captured when the move begins.
        /// </summary>
        private bool isAnimating;
        private float totalAnimationTime;
        private Vector3 startPosition;
        private Vector3 endPosition;
        private Quaternion startRotation;
        private Quaternion endRotation;

        private List<Connector> connectors;

        /// <summary>
        /// Null until assigned, in which case Root falls back to this module.
        /// </summary>
        private Module root;

        public event Action MoveAnimationComplete;
        bool InputOverrider.AllowCardboardInput
        {
            get
            {
                return false;
            }
        }

        public Module Parent { get; set; }
        public Module Root
        {
            get { return root ?? this; } 
            // Assigning the root also re-parents this transform under it and makes the root rescan
            // its children. The root's connector list therefore covers every merged module, and
            // those connectors report the root as their Parent.
            set { 
                root = value;
                transform.parent = root.transform;
                Root.FindConnectors();
            }
        }

        private void Awake()
        {
            FindConnectors();

            // The random starting pose uses any rotation, with each coordinate an integer from -10
            // to 9, because integer Random.Range excludes its maximum.
            transform.rotation = UnityEngine.Random.rotation;
            transform.position = new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10));
        }

        private void FindConnectors()
        {
            connectors = new List<Connector>(GetComponentsInChildren<Connector>());
            foreach (var child in connectors)
            {
                child.Parent = this;
            }
        }

        /// <summary>
        /// Draws connectors at random without replacement until a selectable one is found, then
        /// runs the same selection path as a player click. It returns false when none is
        /// selectable, for example when all are connected.
        /// </summary>
        public bool SelectRandomConnector(AssemblyViewer viewer)
        {
            bool hasSelected = false;
            if (IsSelectable == true)
            {
                var connectorsToSelect = new List<Connector>(connectors);
                while (connectorsToSelect.Count > 0 && hasSelected == false)
                {
                    int index = UnityEngine.Random.Range(0, connectorsToSelect.Count);
                    if (connectorsToSelect[index].IsSelectable == true)
                    {
                        connectorsToSelect[index].DoConnectorSelection(viewer);
                        hasSelected = true;
                    }
                    else
                    {
                        connectorsToSelect.RemoveAt(index);
                    }
                }
            }

            return hasSelected;
        }

        public bool IsSelectable { get { return true; } }
        public Vector3 Position { get { return transform.position; } }
        /// <summary>
        /// Zero for a root; otherwise the position relative to the transform parent, which is the
        /// root after a merge.
        /// </summary>
        public Vector3 LocalPosition { get { return Root == this ? Vector3.zero : transform.localPosition; } }
        public Quaternion Rotation { get { return transform.rotation; } }
        public ViewpointSocket Socket { get { return socket; } }
        public ViewpointRotator Rotator { get { return rotator; } }

        public void Select()
        {

        }

        /// <summary>
        /// An instant move raises MoveAnimationComplete synchronously before returning; an animated
        /// one raises it later from Update.
        /// </summary>
        public void MoveTo(Vector3 position, Quaternion rotation, bool isInstant = false)
        {
            if (isInstant == true)
            {
                transform.position = position;
                transform.rotation = rotation;
                FunctionUtil.SafeInvoke(MoveAnimationComplete);
            }
            else
            {
                startPosition = Position;
                startRotation = Rotation;
                endPosition = position;
                endRotation = rotation;
                totalAnimationTime = 0.0f;
                isAnimating = true;
            }
        }

        private void Update()
        {
            if (isAnimating == true)
            {
                totalAnimationTime += Time.deltaTime;
                // Position is spread over 2 seconds (t/2) and rotation over 1 second (t); both
                // Lerps clamp, so values hold at the end. Example: at 1.5 s, position is 75% of
                // the way and rotation is complete.
                transform.position = Vector3.Lerp(startPosition, endPosition, totalAnimationTime / 2);
                transform.rotation = Quaternion.Lerp(startRotation, endRotation, totalAnimationTime);

                if (totalAnimationTime >= 2)
                {
                    isAnimating = false;
                    FunctionUtil.SafeInvoke(MoveAnimationComplete);
                }
            }
        }

        /// <summary>
        /// moduleToAdd gets this module as Parent. Walking up the Parent links finds the top of
        /// this group, which becomes the root of the whole added subtree. Example: merging C into
        /// B, where B.Parent is A, sets C.Parent to B and gives C and everything under it root A.
        /// </summary>
        public void Merge(Module moduleToAdd)
        {
            moduleToAdd.Parent = this;
            var root = (Module)this;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            moduleToAdd.Root = root;
            moduleToAdd.UpdateChildrenRoot();
            root.UpdateViewpoints();
        }

        private void UpdateChildrenRoot()
        {
            // The list includes this module itself. Each assignment re-parents a module under the
            // root, so the entire added subtree ends up as direct transform children of the root.
            var children = new List<Module>(GetComponentsInChildren<Module>());
            foreach (var child in children)
            {
                child.Root = Root;
            }
        }

        /// <summary>
        /// The centre is the mean LocalPosition over all modules in the group, with the root
        /// counting as zero. The socket distance is the farthest module's distance from that
        /// centre. Example: a root plus one child at (2, 0, 0) gives centre (1, 0, 0), distance 1
        /// and a socket 1 + ModuleSocketDistance ahead.
        /// </summary>
        private void UpdateViewpoints()
        {
            var children = new List<Module>(GetComponentsInChildren<Module>());
            var centerPosition = GetCenterPosition(children);
            var socketDistance = GetSocketDistance(children, centerPosition);

            UpdateModuleViewpoint(centerPosition, socketDistance);
            UpdateConnectorViewpoint();
        }

        private Vector3 GetCenterPosition(List<Module> children)
        {
            var averagePosition = Vector3.zero;
            foreach (var child in children)
            {
                averagePosition += child.LocalPosition;
            }
            return averagePosition / children.Count;
        }

        private float GetSocketDistance(List<Module> children, Vector3 centerPosition)
        {
            var maxDistance = 0.0f;
            foreach (var child in children)
            {
                var distance = (child.LocalPosition - centerPosition).magnitude;
                if (distance > maxDistance) maxDistance = distance;
            }
            return maxDistance;
        }

        private void UpdateModuleViewpoint(Vector3 centerPosition, float socketDistance)
        {
            var viewpoint = Viewpoint.GetModuleViewpoint(this);
            viewpoint.transform.localPosition = centerPosition;
            socket.transform.localPosition = Vector3.forward * (socketDistance + config.ModuleSocketDistance);
        }

        private void UpdateConnectorViewpoint()
        {
            var children = new List<Connector>(GetComponentsInChildren<Connector>());
            foreach (var child in children)
            {
                var viewpoint = Viewpoint.GetConnectorViewpoint(child);
            }
        }

        /// <summary>
        /// Editor-only arrow from a grouped module to its root. The two short rays, turned 200° and
        /// 160° about Y from the arrow direction, form the arrowhead at the root.
        /// </summary>
        private void OnDrawGizmos()
        {
            if (Root != this)
            {
                Gizmos.color = Color.green;
                Vector3 startPos = Position;
                Vector3 dir = Root.Position - Position;
                Gizmos.DrawRay(startPos, dir);
                Vector3 dir1 = Quaternion.LookRotation(dir) * Quaternion.Euler(0, 200, 0) * new Vector3(0, 0, 1);
                Vector3 dir2 = Quaternion.LookRotation(dir) * Quaternion.Euler(0, 160, 0) * new Vector3(0, 0, 1);
                Gizmos.DrawRay(startPos + dir, dir1 * 0.25f);
                Gizmos.DrawRay(startPos + dir, dir2 * 0.25f);
            }
        }

        /// <summary>
        /// Input goes to the viewpoint of the module the viewer is attached to, which is not
        /// necessarily this one.
        /// </summary>
        public Optional<InputOverrider> OnInput(InteractionInfo interactionInfo)
        {
            var viewer = interactionInfo.Viewer.GetComponent<AssemblyViewer>();
            var currentViewpoint = Viewpoint.GetModuleViewpoint(viewer.AttachedModule);
            return currentViewpoint.RedirectInput(interactionInfo);
        }

        public Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
        {
            return new Optional<InputOverrider>();
        }

        public void OnHover(InteractionInfo interactionInfo)
        {
        }

        public void OnHoverLost(InteractionInfo interactionInfo)
        {
        }

        /// <summary>
        /// Checks the list from the last FindConnectors; on a root that has absorbed merges, this
        /// covers the whole group.
        /// </summary>
        public bool HasConnector(Connector connector)
        {
            return connectors.Contains(connector);
        }

        /// <summary>
        /// Only a root toggles its GameObject, which shows or hides the whole group because merged
        /// modules are its transform children. On a non-root module the call does nothing.
        /// </summary>
        public void Enable()
        {
            if (Root == this)
            {
                gameObject.SetActive(true);
            }
        }

        public void Disable()
        {
            if (Root == this)
            {
                gameObject.SetActive(false);
            }
        }

        public bool ShowArrow { get { return true; } }

        public bool CullWithDot(float dot)
        {
            return dot > 0.95f;
        }

        public GameObject ArrowFollowObject
        {
            get { return gameObject; }
        }
    }
}
