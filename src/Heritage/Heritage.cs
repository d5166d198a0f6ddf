/*
 * Runs the heritage scene as a state machine of HeritageSceneState components. Heritage
 * deactivates all states, loads the Heritage sound bank, playing the enter sound once it is
 * loaded, and activates the starting state. Each change deactivates the current state, optionally
 * pushes it on a history stack, and activates the new one with the previous state passed in.
 * Fading changes go through a plane fader, and GoBack pops the history through that fade path,
 * while each active state hooks the shared plate's exit and home buttons.
 */
using BelmeZa;
using System.Collections.Generic;
using UnityEngine;

namespace Heritage
{
    public class HeritageSounds : AutoSingleton<HeritageSounds>
    {
        /// <summary>
        /// Member names are passed as strings to AudioController.Play, so renaming one changes
        /// which sound is requested.
        /// </summary>
        private enum Sounds
        {
            VM_InsertDisc,
	        VM_ReelAdvance_1,
            VM_ReelAdvance_2,
            VM_ReelAdvance_3,
            VM_RemoveDisc
        }

        [SerializeField]
        private Sounds enterSound;

        [SerializeField]
        private Sounds nextImageSound = Sounds.VM_ReelAdvance_2;

        [SerializeField]
        private Sounds leaveSound = Sounds.VM_RemoveDisc;

        public static void PlayEnterSound()
        {
            // GetInstance is resolved on each call, so these static methods read the serialized
            // choices of the singleton instance.
            AudioController.Play(GetInstance().enterSound.ToString());
        }

        public static void PlayNextImageSound()
        {
            AudioController.Play(GetInstance().nextImageSound.ToString());
        }

        public static void PlayLeaveSound()
        {
            AudioController.Play(GetInstance().leaveSound.ToString());
        }
    }

    public class Heritage : BelmeZa.UnityBehaviour
    {
        [SerializationOptions(RequireNotNull = true, FindAll = true)]
        [SerializeField]
        private List<HeritageSceneState> states;

        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private HeritageSceneState startingState;

        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        [SerializeField]
        private HeritageViewer heritageViewer;

        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private Fading.PlaneFader fader;

        /// <summary>
        /// Previous states for GoBack; a state is pushed only when keepHistory is true and a state
        /// was active.
        /// </summary>
        private Stack<HeritageSceneState> history = new Stack<HeritageSceneState>();

        /// <summary>
        /// Empty until the first ChangeState; LateUpdate checks it before forwarding updates.
        /// </summary>
        private Optional<HeritageSceneState> state;

        /// <summary>
        /// Holds the target while a fade is running; its HasValue is what IsInStateTransition
        /// reports.
        /// </summary>
        private Optional<HeritageSceneState> currentTransition;

        private void Start()
        {
            // Every state is deactivated first so only the starting state ends up active; with no
            // current state yet, ChangeState pushes nothing.
            states.ForEach(x => x.DeactivateState());
            LoadSoundBank();
            ChangeState(startingState, true);
        }

        private void LoadSoundBank()
        {
            SoundBankLoader.LoadSingleBank(SoundBank.Heritage, OnSoundBankLoaded);
        }

        private void OnSoundBankLoaded(SoundBankInfo soundBank)
        {
            // The enter sound waits for the load callback, so it plays only once the bank is
            // available.
            HeritageSounds.PlayEnterSound();
        }

        public void ChangeState(HeritageSceneState newState, bool keepHistory = true)
        {
            // Captured before overwriting, so the old state can be pushed and handed to the new
            // state.
            var lastState = state;

            if (state.HasValue)
            {
                // Deactivating first removes the old state's handlers from the shared plate
                // adapter before the new state adds its own.
                state.Value.DeactivateState();
            }

            this.state = new Optional<HeritageSceneState>(newState);

            if (keepHistory && lastState.HasValue)
            {
                this.history.Push(lastState.Value);
            }

            // Example: with A active, ChangeState(B) deactivates A, pushes A and activates B with
            // lastState A; GoBack then pops A and changes to it without pushing B.
            this.state.Value.ActivateState(heritageViewer, lastState);
        }

        public void ChangeStateFadeToBlack(HeritageSceneState newState, bool keepHistory = true)
        {
            // A change requested while a fade is running is dropped, not queued.
            if (!IsInStateTransition())
            {
                currentTransition = new Optional<HeritageSceneState>(newState);
                // The switch happens in the callback passed as the last argument, not right away;
                // the transition is cleared just before it, so ChangeState runs with nothing
                // pending.
                fader.FadeInThenFadeOut(FadeValues.Instance.FadeToBlackTime, null, unused =>
                {
                    currentTransition = default(Optional<HeritageSceneState>);
                    ChangeState(newState, keepHistory);
                });
            }
        }

        public bool IsInStateTransition()
        {
            return currentTransition.HasValue;
        }
        
        private void LateUpdate()
        {
            if (state.HasValue)
            {
                // Forwarded in LateUpdate, so states act after the frame's Update calls.
                state.Value.UpdateSelectedState(heritageViewer);
            }
        }

        /// <summary>
        /// Does nothing in the first state (empty history) or during a fade, so no entry is lost.
        /// </summary>
        public void GoBack()
        {
            if (history.Count > 0 && !IsInStateTransition())
            {
                ChangeStateFadeToBlack(history.Pop(), false);
            }
        }
    }

    public class HeritageSelector : Selector
    {
    }

    public class HeritageViewer : Viewer
    {
        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private ExtraHeadRotation extraHeadRotation;

        public bool AllowInput
        {
            get { return true; }
        }

        public void MoveTo(Vector3 position)
        {
            CardboardSurrogate.MoveCardboardTo(position);
        }

        public void LookAt(Transform target)
        {
            // The look-at is computed from the Cardboard head's current position and applied
            // through ExtraHeadRotation.
            extraHeadRotation.MakeLookAt(target, cardboardHead.transform.position);
        }

        protected override void LateUpdate()
        {
            base.LateUpdate();
            // MoveTo moves the surrogate; this viewer reaches the new position in its next
            // LateUpdate, after the base update has run.
            transform.position = CardboardSurrogate.GetCardboardPosition();
        }
    }

    /// <summary>
    /// Asset describing one photo: a localizable name, a thumbnail sprite, and left and right image
    /// references, each exposed through a getter and a setter.
    /// </summary>
    public class PhotoData : ScriptableObject
    {
        [SerializeField]
        private LocalizableString photoName;

        [SerializeField]
        private Sprite thumbnail;

        [SerializeField]
        private RData leftImage;

        [SerializeField]
        private RData rightImage;

        public LocalizableString Name
        {
            get
            {
                return photoName;
            }
            set
            {
                photoName = value;
            }
        }

        public Sprite Thumbnail
        {
            get
            {
                return thumbnail;
            }
            set
            {
                thumbnail = value;
            }
        }

        public RData LeftImage
        {
            get
            {
                return leftImage;
            }
            set
            {
                leftImage = value;
            }
        }

        public RData RightImage
        {
            get
            {
                return rightImage;
            }
            set
            {
                rightImage = value;
            }
        }
    }

    /// <summary>
    /// Base for one heritage scene state. Activation shows the object, enables the optional help,
    /// records the previous state, moves the object to the origin and configures the shared plate.
    /// Deactivation disables help, moves the object 50000 units out on each axis, removes the plate
    /// handlers and hides the object.
    /// </summary>
    public abstract class HeritageSceneState : BelmeZa.UnityBehaviour
    {
        [SerializationOptions(RequireNotNull = true, AutoInject = true)]
        [SerializeField]
        protected Heritage heritage;

        [SerializationOptions(RequireNotNull = true, AutoInject = true)]
        [SerializeField]
        protected Plate.PlateAdapter plateAdapter;
        
        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private Plate.Template template;

        [SerializeField]
        private TogglableHelpSource help;

        /// <summary>
        /// The state that was active before this one, as passed by Heritage.ChangeState; empty for
        /// the first state.
        /// </summary>
        protected Optional<HeritageSceneState> lastState;

        public virtual void ActivateState(HeritageViewer viewer, Optional<HeritageSceneState> lastState)
        {
            gameObject.SetActive(true);

            // Help is optional; states without it skip this.
            if (help != null)
            {
                help.IsHelpUsable = true;
            }

            this.lastState = lastState;
            MoveObjectsFarAway(false);
            SetupPlate(viewer);
        }

        public virtual void DeactivateState()
        {
            if (help != null)
            {
                help.IsHelpUsable = false;
            }

            MoveObjectsFarAway(true);
            UnregisterPlateEvents();
            gameObject.SetActive(false);
        }

        public virtual void UpdateSelectedState(HeritageViewer viewer)
        {
        }

        protected void ToggleInformation(HeritageViewer viewer)
        {
            // Switches between Information and Selection; any other interaction type becomes
            // Information.
            if (viewer.InteractionType != ViewerInteractionType.Information)
            {
                viewer.InteractionType = ViewerInteractionType.Information;
            }
            else
            {
                viewer.InteractionType = ViewerInteractionType.Selection;
            }
        }

        private void SetupPlate(HeritageViewer viewer)
        {
            SetupPlateAppearance();
            RegisterPlateEvents(viewer);
        }

        private void SetupPlateAppearance()
        {
            plateAdapter.ChangeFloorPlateType(Plate.FloorPlateType.StandingPlate);
            plateAdapter.Template = template;
        }

        /// <summary>
        /// Every handler added here must be removed in UnregisterPlateEvents, because the plate
        /// adapter is shared and the next state registers its own handlers on it.
        /// </summary>
        protected virtual void RegisterPlateEvents(HeritageViewer viewer)
        {
            plateAdapter.ExitPressed += OnExitPressed;
            plateAdapter.HomePressed += OnHomePressed;
        }

        protected virtual void UnregisterPlateEvents()
        {
            plateAdapter.ExitPressed -= OnExitPressed;
            plateAdapter.HomePressed -= OnHomePressed;
        }

        private void OnExitPressed()
        {
            // Exit goes back one state through the fading path, and does nothing when the history
            // is empty.
            heritage.GoBack();
        }

        private void OnHomePressed()
        {
            // Home only plays the leave sound here.
            HeritageSounds.PlayLeaveSound();
        }

        private void MoveObjectsFarAway(bool state)
        {
            if (!state)
            {
                // Active states sit at the origin; inactive ones are moved to 50000 on each axis
                // before being disabled.
                gameObject.transform.position = Vector3.zero;
            }
            else
            {
                gameObject.transform.position = new Vector3(50000.0f, 50000.0f, 50000.0f);
            }
        }
    }
}
