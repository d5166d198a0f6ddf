/*
 * Selectable menu item that loads its configured scene on input, first raising Activated and
 * playing a selection sound. Hover sets an Animator bool and plays a hover sound once per hover.
 * Losing hover clears the bool and restarts the Animator, and enabling the item rebinds it.
 */
using System;
using BelmeZa;
using Museum;
using UnityEngine;

namespace VrMenu
{
	public class VrSelectionItem : UnityBehaviour, Selectable, InputOverrider
	{
		[SerializeField]
		private EScene sceneToLoad;

		private LazyComponent<Animator> animator;

		public event Action Activated;

		private readonly int animateName = Animator.StringToHash("Animate");

		bool InputOverrider.AllowCardboardInput { get { return false; } }

		public bool IsSelectable { get { return true; } }

		public Vector3 Position { get { return transform.position; } }

		public InformationPanelData InformationPanelData { get { return global::InformationPanelData.NullState; } }

		private bool isHovered;

		public Optional<InputOverrider> OnInput(InteractionInfo interactionInfo)
		{
			FunctionUtil.SafeInvoke(Activated);
			SelectionMenuSounds.PlayModelSelection();
			ESceneMap.Value.VrLoadScene(sceneToLoad);
			return default(Optional<InputOverrider>);
		}

		public Optional<InputOverrider> OnInputOverride(InteractionInfo interactionInfo)
		{
			return default(Optional<InputOverrider>);
		}

		public void OnHover(InteractionInfo interactionInfo)
		{
			// isHovered stops repeated OnHover calls from replaying the sound and setting the
			// animation bool again.
			if (!isHovered)
			{
				isHovered = true;
				animator.Component(this).SetBool(animateName, true);
				SelectionMenuSounds.PlayModelHover();
			}
		}

		public void OnHoverLost(InteractionInfo interactionInfo)
		{
			isHovered = false;
			animator.Component(this).SetBool(animateName, false);
			// Toggling enabled off and on restarts the Animator rather than only clearing the
			// bool.
			animator.Component(this).enabled = false;
			animator.Component(this).enabled = true;
		}

		private void OnEnable()
		{
			animator.Component(this).Rebind();
		}

		private void OnDisable()
		{
			// Cleared on disable so that the first hover after re-enabling plays again.
			isHovered = false;
		}
	}
}
