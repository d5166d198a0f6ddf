/*
 * Clickable marker that sends the tour to its destination state through that state's
 * ChangeToState, which uses the IssTour fade. Awake aims its Lookat so the marker faces the
 * Cardboard head. Hovering sets the animator's Hovered flag and shows the localized tooltip text
 * once per hover; losing hover clears the flag, restarts the animator and empties the tooltip.
 */
using BelmeZa;
using AllalorTools.Annotations;
using Museum;
using UnityEngine;

namespace IssTour
{

	/// <summary>
	/// This object must be created in the IssTour and calls sceneChange in the IssTour.
	/// </summary>
	public class Waypoint : UnityBehaviour, InputOverrider, Selectable
	{
		[SerializationOptions (RequireNotNull = true)]
		[SerializeField] private IssTourSceneState destinationState;

		[SerializeField] [SerializationOptions (RequireNotNull = true)]
		private Animator animator;
		
		[SerializationOptions (AutoInject = true, RequireNotNull = true)]
		[SerializeField] private CrosshairTooltip tooltip;
		[SerializationOptions (AutoInject = true, RequireNotNull = true)]
		[SerializeField] private CardboardHead head;
		[SerializationOptions (RequireNotNull = true)]
		[SerializeField] private Lookat lookAt;
		[SerializeField]
		[SerializationOptions (RequireNotNull = true)]
		private LocalizableString tooltipText;

		private bool isHovered;

		private readonly int animateName = Animator.StringToHash("Hovered");

		private void Awake()
		{
			lookAt.toRotate = transform;
			lookAt.lookAt = head.transform;
		}

		public Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
		{
			return new Optional<InputOverrider>();
		}

		/// <summary>
		/// Unlike the Heritage items, this reports true for AllowCardboardInput.
		/// </summary>
		public bool AllowCardboardInput { get { return true;} }

		public Optional<InputOverrider> OnInput(InteractionInfo interactionInfo)
		{
			// Repeated clicks during a fade are dropped by the transition check in
			// IssTour.ChangeStateFadeToBlack.
			destinationState.ChangeToState();
			return new Optional<InputOverrider>();
		}

		public void OnHover(InteractionInfo interactionInfo)
		{
			if (!isHovered)
			{
				animator.SetBool(animateName, true);
				tooltip.SetText(tooltipText.LocalizedString);
				isHovered = true;
			}
		}

		public void OnHoverLost(InteractionInfo interactionInfo)
		{

			isHovered = false;
			animator.SetBool(animateName, false);

			// Toggling the Animator off and on reinitializes it to its default state under default
			// settings.
			animator.enabled = false;
			animator.enabled = true;

			tooltip.SetText(string.Empty);
		}

		public bool IsSelectable { get { return true; } }

		public Vector3 Position { get { return transform.position; } }
	}
	
}
