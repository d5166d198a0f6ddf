/*
 * Scene item that, when clicked, fades the Heritage scene into the PhotoSelection state and plays
 * a selection sound, ignoring clicks while a transition is running. Hovering sets the animator
 * flag and plays a sound once per hover, tracked by isHovered, which OnHoverLost and OnDisable
 * reset.
 */
using Museum;
using BelmeZa;
using AllalorTools.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace Heritage
{

    public class SectionItem : UnityBehaviour, InputOverrider, Selectable
    {
        [SerializationOptions(RequireNotNull = true, AutoInject = true)]
        [SerializeField] private PhotoSelection photoSelectionState;

        [SerializationOptions (RequireNotNull = true, AutoInject = true)]
        [SerializeField] private Heritage heritage;

        [SerializationOptions(RequireNotNull = true)]
        [SerializeField] private Text text;

        private LazyComponent<Animator> animator;
        private readonly int animateName = Animator.StringToHash("Animate");
        private bool isHovered;
    
        /// <summary>
        /// Explicit implementation, so false is reported only through an InputOverrider reference.
        /// </summary>
        bool InputOverrider.AllowCardboardInput
        {
            get { return false; }
        }
    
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
            // Without this check, clicks during a fade would request another transition.
            if(heritage.IsInStateTransition())
            {
                return new Optional<InputOverrider>();
            }

            heritage.ChangeStateFadeToBlack(photoSelectionState, true);
            SelectionMenuSounds.PlayModelSelection();
            return new Optional<InputOverrider>();
        }

        public Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
        {
            return new Optional<InputOverrider>();
        }

        public void OnHover(InteractionInfo interactionInfo)
        {
            // OnHover can be called repeatedly while the item stays hovered; the flag limits the
            // animation and sound to the first call.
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
            // Toggling the Animator off and on reinitializes it, returning it to its default state
            // under default settings.
            animator.Component(this).enabled = false;
            animator.Component(this).enabled = true;
        }

        /// <summary>
        /// Resets the flag so the next hover after re-enabling is treated as a new one.
        /// </summary>
        private void OnDisable()
        {
            isHovered = false;
        }
    }
    
}
