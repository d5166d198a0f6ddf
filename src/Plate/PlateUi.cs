/*
 * Draws the plate's buttons and delegates layout-specific behaviour to a PlateUiImpl chosen by
 * FloorPlateType. Refresh paints sprites, colours, icons and interactability from a palette,
 * template and page. UpdateUi fades the canvas group toward IsShown and lets the implementation
 * update. Visibility combines a flag set from outside with the implementation's own ShouldBeShown,
 * and input is forwarded to the implementation, whose result goes back to the caller.
 */
using System;
using System.Collections.Generic;
using BelmeZa;
using Fading;
using UnityEngine;
using UnityEngine.UI;

namespace Plate
{
	/// <summary>
	/// Pairs a clickable button with the icon image drawn on it.
	/// </summary>
	[Serializable]
	public class PlateButton
	{
		[SerializeField]
		private AlphaButton button;

		[SerializeField]
		private Image icon;

		public AlphaButton Button { get { return button; } }
		public Image Icon { get { return icon; } set { icon = value; } }
	}

	public class PlateUi : UnityBehaviour
	{
		public const int QtyButtonPerPage = 6;

		[SerializeField]
		private ButtonStateResolver stateResolver;

		[SerializationOptions(RequireNotNull = true)]
		[SerializeField]
		private List<PlateButton> buttons;

		[SerializeField, SerializationOptions(RequireNotNull = true)]
		private CanvasGroupFader fader;

		[SerializationOptions(RequireNotNull = true)]
		[SerializeField]
		private Transform rotator;

		[SerializeField, SerializationOptions(FindAll = true, RequireNotNull = true)]
		private List<PlateIcon> icons;

		[SerializeField]
		private CenterTooltip centerTooltips;

		[SerializeField]
		private List<LateralTooltip> lateralTooltips;

		[SerializeField]
		private FloorPlateType defaultType;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private List<PlateUiImpl> implementations;

		[SerializeField]
		private bool setDefaultType = true;

		private PlateUiImpl impl;
		private bool desiredCanvasState = true;

		/// <summary>
		/// Falls back to the defaultType implementation on first access if Awake did not set one.
		/// Assigning runs Initialize and then ResetAlignment, so switching type re-applies icon
		/// rotation and alignment; for StandingPlate it also hides the plate at once.
		/// </summary>
		private PlateUiImpl Impl
		{
			get
			{
				if (impl == null)
				{
					Impl = GetImplementation(defaultType);
				}
				return impl;
			}
			set
			{
				impl = value;
				Impl.Initialize(this);
				impl.ResetAlignment(this);
			}
		}

		public List<PlateIcon> Icons { get { return icons; } }
		public Transform Rotator { get { return rotator; } }

		public bool IsShown { get { return desiredCanvasState && Impl.ShouldBeShown; } }
		public FloorPlateType PlateType { get { return Impl.PlateType; } }



		public void AlignWith(Transform target)
		{
			Impl.AlignWith(this, target);
		}

		public void ResetAlignment()
		{
			Impl.ResetAlignment(this);
		}

		public void SetPlateType(FloorPlateType plateType)
		{
			Impl = GetImplementation(plateType);
		}

		/// <summary>
		/// Returns the first implementation with a matching PlateType; if none matches, it throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private PlateUiImpl GetImplementation(FloorPlateType type)
		{
			for (int i = 0; i < implementations.Count; i++)
			{
				if (implementations[i].PlateType == type)
				{
					return implementations[i];
				}
			}
			throw new ArgumentOutOfRangeException("type");
		}

		public void PlaySwapAnimation()
		{
			for (int i = 0; i < Icons.Count; i++)
			{
				Icons[i].PlaySwitchAnimation();
			}
		}

		/// <summary>
		/// Button i shows template entry i + page * 6; for example, i = 2 on page 1 reads entry 8.
		/// Each button's targetGraphic must be an Image, and the palette needs a sprite for every
		/// button index. The icon is hidden whenever the button is not interactable.
		/// </summary>
		public void Refresh(Palette palette, Template template, int page)
		{
			for (int i = 0; i < buttons.Count; i++)
			{
				(buttons[i].Button.targetGraphic as Image).sprite = palette.ButtonSprites[i];
				buttons[i].Button.colors = palette.ButtonColors;
				ButtonType type = template.GetButtonType(i, page);

				buttons[i].Button.interactable = template.IsButtonEnabled(type);
				ButtonStateType state = stateResolver.GetState(type);

				buttons[i].Icon.sprite = palette.GetIconSprite(type, state);
				buttons[i].Icon.enabled = buttons[i].Button.interactable;
			}
		}


		public void SetCanvasState(bool canvasState)
		{
			desiredCanvasState = canvasState;
		}

		public void OnButtonPressed(ButtonType buttonType)
		{
			Impl.OnButtonPressed(this, buttonType);
		}

		public void HideInstantly()
		{
			fader.FadeOutInstantly();
		}

		public void UpdateUi(Transform head)
		{
			// Fades toward the combined visibility on every call, so a hide from either
			// SetCanvasState or the implementation takes effect here.
			fader.Fade(IsShown, FadeValues.Instance.FullFloorPlateFadeTime, null);
			Impl.UpdateImplementation(this, head);
			UpdateLateralTooltips(head);
		}

		public void ResetVisibility()
		{
			Impl.ResetVisibility();
		}

		public void SetUserDesiresPlate(bool state)
		{
			Impl.SetUserDesiresPlate(this, state);
		}

		public PlateInputReturn OnInput(InteractionInfo interactionInfo)
		{
			return Impl.OnInput(this, interactionInfo);
		}

		private void UpdateLateralTooltips(Transform head)
		{
			centerTooltips.UpdateRotation(head);
		}

		private void Awake()
		{
			// Only create the default implementation if setDefaultType is true
			if (setDefaultType)
			{
				Impl = GetImplementation(defaultType);
			}
		}
	}
}
