/*
 * Menu entry for one model. Selecting it, unless a faded transition is running, hands its model to
 * the examination state, requests a faded switch there and plays a sound. Hover sets the Animate
 * bool and plays a sound once per hover, and losing hover clears the bool and restarts the
 * animator. Selectability follows the selection state's activation of all selection objects, and
 * Start labels the entry with the model's panel title.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Museum
{
    public class SelectionItem : ModelSelectionObject, InputOverrider, Selectable
    {
        [SerializeField, SerializationOptions(RequireNotNull = true)]
        ExaminableModel model;

        [SerializeField, SerializationOptions(RequireNotNull = true)]
        ModelExamination modelExamination;

        [SerializeField, SerializationOptions(RequireNotNull = true)]
        Museum museum;

        [SerializeField, SerializationOptions(RequireNotNull = true)]
        Text text;

        [SerializeField, SerializationOptions(RequireNotNull = true)]
        ExaminableModelSettings settings;

        LazyComponent<Animator> animator;
        bool isSelectable;
        bool isHovered;

        /// <summary>
        /// Hashed once per instance so each SetBool call skips the string lookup.
        /// </summary>
        readonly int animateName = Animator.StringToHash("Animate");

        bool InputOverrider.AllowCardboardInput
        {
            get { return false; }
        }

        public bool IsSelectable
        {
            get { return isSelectable; }
        }

        public Vector3 Position
        {
            get { return transform.position; }
        }

        public InformationPanelData InformationPanelData
        {
            get { return global::InformationPanelData.NullState; }
        }

        public Optional<InputOverrider> OnInput(InteractionInfo interactionInfo)
        {
            // Guards against a second click during the fade replacing the examination model
            // mid-transition.
            if (!museum.IsInStateTransition())
            {
                modelExamination.SetExaminationModel(model);
                museum.ChangeStateFadeToBlack(modelExamination);

                SelectionMenuSounds.PlayModelSelection();
            }

            return default(Optional<InputOverrider>);
        }

        public Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
        {
            return default(Optional<InputOverrider>);
        }

        public void OnHover(InteractionInfo interactionInfo)
        {
            // OnHover can repeat while hover lasts, so this flag keeps the animation and sound to
            // the first call.
            if (!isHovered)
            {
                animator.Component(this).SetBool(animateName, true);
                SelectionMenuSounds.PlayModelHover();
                isHovered = true;
            }
        }

        public void OnHoverLost(InteractionInfo interactionInfo)
        {
            isHovered = false;
            animator.Component(this).SetBool(animateName, false);

            // Turning the Animator off and on resets it, so the next hover starts the animation
            // from its default state.
            animator.Component(this).enabled = false;
            animator.Component(this).enabled = true;
        }

        public override void Activate()
        {
            isSelectable = true;
        }

        public override void Deactivate()
        {
            isSelectable = false;
        }

        void OnDisable()
        {
            // Reset on disable so the first hover after re-enabling plays the animation and sound
            // again.
            isHovered = false;
        }

        void Start()
        {
            text.text = settings.PanelData.Title;
        }
    }
}
