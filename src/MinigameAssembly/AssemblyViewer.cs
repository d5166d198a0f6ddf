/*
 * Drives the player's view in the assembly minigame: each LateUpdate the current Viewpoint may
 * choose a successor, then the cardboard head and this transform move to the viewpoint's position,
 * and the UI refreshes. ChangeViewpoint deactivates the old viewpoint, activates the new one and
 * raises OnViewpointChanged with the new and old viewpoints. The viewer also holds the player's
 * connector picks in two optional slots, filled in order by SelectConnector. An idle timer, once
 * expired, shows an arrow toward the module of the first pick's sibling.
 */
using System;
using UnityEngine;

namespace MinigameAssembly
{
    public class AssemblyViewer : Viewer
    {
        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private ExtraHeadRotation extraHeadRotation;
        [SerializeField, SerializationOptions(RequireNotNull = true)]
        private Viewpoint currentViewpoint;
        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private AssemblyViewerUi viewerUi;
        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private HeadRotationDelta headRotationDelta;
        /// <summary>
        /// Seconds after StartIdleTimer before the hint fires; the check uses &gt;=, so zero fires
        /// on the next LateUpdate.
        /// </summary>
        [SerializeField]
        private float idleTimout;
        private float idleTimer;
        private bool isIdleTimerActive;

        public event Action<AssemblyViewer, Viewpoint, Viewpoint> OnViewpointChanged;

        /// <summary>
        /// Filled in order by SelectConnector; an empty Optional means no pick yet.
        /// </summary>
        public Optional<Connector> FirstConnector { get; private set; }
        public Optional<Connector> SecondConnector { get; private set; }
        public Viewpoint CurrentViewpoint
        {
            get
            {
                return currentViewpoint;
            }
            set { currentViewpoint = value; }
        }
        public Module AttachedModule { get { return CurrentViewpoint.AttachedModule; } }
        public HeadRotationDelta RotationDelta { get { return headRotationDelta; } }

        /// <summary>
        /// The old viewpoint is captured and deactivated before the swap, so listeners get (viewer,
        /// new, old) and never see two active viewpoints.
        /// </summary>
        public void ChangeViewpoint(Viewpoint target, ViewpointTransition transition)
        {
            var lastViewpoint = CurrentViewpoint;
            CurrentViewpoint.OnDeactivate(this);
            CurrentViewpoint = target;
            CurrentViewpoint.OnActivate(this, transition);
            FunctionUtil.SafeInvoke(OnViewpointChanged, this, CurrentViewpoint, lastViewpoint);
        }

        public void MoveTo(Vector3 position)
        {
            CardboardSurrogate.MoveCardboardTo(position);
        }

        public void LookAt(Transform target)
        {
            extraHeadRotation.MakeLookAt(target, CurrentViewpoint.Position, true);
        }

        /// <summary>
        /// UpdateSelectedViewpoint runs first because a viewpoint such as FadeTransition can switch
        /// to another one there; head and viewer then follow the viewpoint chosen this frame.
        /// </summary>
        protected override void LateUpdate()
        {
            base.LateUpdate();

            UpdateIdleTimer();
        
            UpdateSelectedViewpoint();
            MoveCardboardHead();
            MoveViewer();
            UpdateUi();
        }

        private void UpdateSelectedViewpoint()
        {
            CurrentViewpoint.UpdateSelectedViewpoint(this);
        }

        private void MoveCardboardHead()
        {
            CardboardSurrogate.MoveCardboardTo(CurrentViewpoint.Position);
        }

        private void MoveViewer()
        {
            transform.position = CurrentViewpoint.Position;
        }

        private void UpdateUi()
        {
            viewerUi.UpdateUi(this);
        }

        /// <summary>
        /// Picks are ignored when they repeat the first pick or when both slots are full. Example:
        /// select A, then A again (no change), then B gives (A, B), then C still leaves (A, B)
        /// until a reset.
        /// </summary>
        public void SelectConnector(Connector connector)
        {
            if (FirstConnector.HasValue)
            {
                if (connector == FirstConnector.Value) return;
                if (SecondConnector.HasValue == false)
                {
                    SecondConnector = new Optional<Connector>(connector);
                }
            }
            else
            {
                FirstConnector = new Optional<Connector>(connector);
            }
        }

        public void ResetBothConnectors()
        {
            ResetFirstConnector();
            ResetSecondConnector();
        }

        public void ResetFirstConnector()
        {
            FirstConnector = new Optional<Connector>();
        }

        public void ResetSecondConnector()
        {
            SecondConnector = new Optional<Connector>();
        }

        /// <summary>
        /// The serialized starting viewpoint is activated directly with an instant transition
        /// rather than through ChangeViewpoint, so OnViewpointChanged is not raised for it.
        /// </summary>
        void Start()
        {
            transform.rotation = cardboardHead.transform.rotation;
            currentViewpoint.OnActivate(this, ViewpointTransition.InstantTransition(currentViewpoint));

            viewerUi.OnViewerStart(this);
        }

        public void StartIdleTimer()
        {
            idleTimer = 0.0f;
            isIdleTimerActive = true;
        }

        /// <summary>
        /// One-shot: after firing, the timer stops and stays off until StartIdleTimer is called
        /// again.
        /// </summary>
        private void UpdateIdleTimer()
        {
            if (isIdleTimerActive)
            {
                idleTimer += Time.deltaTime;

                if (idleTimer >= idleTimout)
                {
                    // The idle hint points to the module of the first pick's sibling; with no pick
                    // left (the minigame is done) there is nothing to point at.
                    if (FirstConnector.HasValue)
                    {
                        viewerUi.ShowArrow(FirstConnector.Value.Sibling.Parent);
                    }
                    StopIdleTimer();
                }
            }
        }

        public void StopIdleTimer()
        {
            isIdleTimerActive = false;
        }
    }
}
