/*
 * Scene item that shows a photo's localized name and thumbnail and, when clicked, opens that photo
 * in the PhotoExamination state. OnInput hands the PhotoData to the examination state before
 * requesting the fade transition, so the state already has its photo when it activates; clicks
 * during a transition are ignored. Hover plays an animation and a sound once per hover, tracked by
 * isHovered, which OnHoverLost and OnDisable clear.
 */
using Museum;
using BelmeZa;
using AllalorTools.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace Heritage
{

    /// <summary>
    /// A PhotoItem is an item displayed in the musem that when selected it will show an information about a photo.
    /// It has a NameData, a thumbnail, and the image itself.
    /// It is deselectable and not "pickable", react to the input, and animate when it's hovered.
    /// </summary>
    public class PhotoItem : UnityBehaviour, InputOverrider, Selectable
    {
        [SerializationOptions(RequireNotNull = true, AutoInject = true)]
        [SerializeField] private PhotoExamination photoExaminationState;

        [SerializeField] [SerializationOptions(RequireNotNull = true, AutoInject=true)] private Heritage heritage;
    
        [SerializationOptions(RequireNotNull = true)]
        [SerializeField] private Text text;

        [SerializeField] [SerializationOptions(RequireNotNull = true)] private PhotoData data;

        [SerializationOptions(RequireNotNull = true, AutoInjectFromChildren = true)]
        [SerializeField] private Image image;

        private LazyComponent<Animator> animator;
        /// <summary>
        /// The parameter name is hashed once per instance so each SetBool call uses the integer ID.
        /// </summary>
        private readonly int animateName = Animator.StringToHash("Animate");
        private bool isHovered;
    
        /// <summary>
        /// Explicit interface implementation, so this false value is reachable only through an
        /// InputOverrider reference.
        /// </summary>
        bool InputOverrider.AllowCardboardInput
        {
            get { return false; }
        }

        void Start()
        {
            text.text = data.Name.LocalizedString;
            // Text and thumbnail are filled once at start; later changes to data are not
            // reflected.
            image.sprite = data.Thumbnail;
        }

        /// <summary>
        /// Selectable Section
        /// </summary>

        public bool IsSelectable
        {
            get { return true; }
        }

        public Vector3 Position
        {
            get { return transform.position; }
        }

        public Optional<InputOverrider> OnInput(InteractionInfo interactionInfo)
        {
            // Returning early means a second click during the fade cannot start another transition
            // or overwrite the photo.
            if(heritage.IsInStateTransition())
            {
                return new Optional<InputOverrider>();
            }

            photoExaminationState.SetPhoto(data);
            heritage.ChangeStateFadeToBlack(photoExaminationState, true);
            SelectionMenuSounds.PlayModelSelection();
            return new Optional<InputOverrider>();
        }

        public Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
        {
            return new Optional<InputOverrider>();
        }

        public void OnHover(InteractionInfo interactionInfo)
        {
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
            // Disabling and re-enabling the Animator makes it reinitialize, which with default
            // settings drops the hover animation back to its default state.
            animator.Component(this).enabled = false;
            animator.Component(this).enabled = true;

        }

        /// <summary>
        /// Clearing the flag here lets the next hover after re-enabling play its animation and
        /// sound again, even if no OnHoverLost arrived.
        /// </summary>
        private void OnDisable()
        {
            isHovered = false;
        }
    }
}
