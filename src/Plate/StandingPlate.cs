/*
 * Implements a plate layout that stays hidden until summoned. Normal input opens it facing the
 * viewer's head, while other input or pressing Information hides it. Appear and disappear sounds
 * play through PlateSounds.
 */
using BelmeZa;
using UnityEngine;

namespace Plate
{
	public class StandingPlate : PlateUiImpl
	{

		// Should the plate be shown? Set by user
		private bool shouldBeShown;

		public override void Initialize(PlateUi ui)
		{
			base.Initialize(ui);
			ui.HideInstantly();
			shouldBeShown = false;
		}

		public override FloorPlateType PlateType { get { return FloorPlateType.StandingPlate; } }
		public override bool ShouldBeShown { get { return shouldBeShown; } }

		public override void OnButtonPressed(PlateUi plateUi, ButtonType buttonType)
		{
			if (buttonType == ButtonType.Information)
			{
				// Getting out of info page of standing plate hides the plate
				shouldBeShown = false;
			}
		}

		/// <summary>
		/// Opens only on Normal input with no ThisFrameBest while hidden, and then asks for page 0
		/// instantly. Every other input closes it, playing the sound only if it was open, so a
		/// second such Normal input closes an opened plate.
		/// </summary>
		public override PlateInputReturn OnInput(PlateUi ui, InteractionInfo interactionInfo)
		{
			PlateInputReturn ret = new PlateInputReturn();
			if (interactionInfo.InputType == InputType.Normal && !interactionInfo.ThisFrameBest.HasValue && !shouldBeShown)
			{
				ret.SetPageInstantly = 0;
				shouldBeShown = true;
				Viewer viewer = interactionInfo.Viewer.GetComponent<Viewer>();
				RotateTowards(ui, viewer);
				PlateSounds.PlayStandingPlateAppear();
			}
			else
			{
				if (shouldBeShown)
				{
					PlateSounds.PlayStandingPlateDisappear();
				}
				shouldBeShown = false;
			}

			return ret;
		}

		public override void AlignWith(PlateUi ui, Transform target)
		{
			ui.transform.localRotation = Quaternion.Euler(-90.0f, 0, 0);
			ui.Rotator.transform.LookAt(target);
		}

		/// <summary>
		/// Keeps the plate tilted -90 degrees about X and copies the viewer's world head rotation
		/// onto the rotator.
		/// </summary>
		public void RotateTowards(PlateUi ui, Viewer viewer)
		{
			ui.transform.localRotation = Quaternion.Euler(-90.0f, 0, 0);
			ui.Rotator.transform.rotation = viewer.HeadRotation;
		}

		/// <summary>
		/// Undoes both AlignWith and RotateTowards by zeroing the rotator's local rotation.
		/// </summary>
		public override void ResetAlignment(PlateUi ui)
		{
			ui.transform.localRotation = Quaternion.Euler(-90.0f, 0, 0);
			ui.Rotator.localRotation = Quaternion.identity;
		}

		public override void SetUserDesiresPlate(PlateUi ui, bool state)
		{
			shouldBeShown = state;
		}

		protected override void RotateIcons(PlateUi ui)
		{
			for (int i = 0; i < ui.Icons.Count; i++)
			{
				PlateIcon icon = ui.Icons[i];
				icon.SetRotationForStandingPlate();
			}
		}

		public override void ResetVisibility()
		{
			shouldBeShown = false;
		}

		public override void UpdateImplementation(PlateUi ui, Transform head)
		{

		}
	}
}
