/*
 * Plate behaviour for the behind-plate type. It is always shown and ignores button presses, input
 * and user desire. AlignWith ignores its target and resets to fixed rotations, and icons get the
 * behind-plate rotation.
 */
using Museum;
using UnityEngine;

namespace Plate
{
	public class BehindPlate : PlateUiImpl
	{
		public bool StartInvisible { get { return false; } }

		public override FloorPlateType PlateType { get { return FloorPlateType.BehindPlate; } }

		public override bool ShouldBeShown { get { return true; } }

		public override void OnButtonPressed(PlateUi plateUi, ButtonType buttonType)
		{
		}

		public override PlateInputReturn OnInput(PlateUi ui, InteractionInfo interactionInfo)
		{
			return default(PlateInputReturn);
		}

		public override void AlignWith(PlateUi ui, Transform target)
		{
			ResetAlignment(ui);
		}

		public override void ResetAlignment(PlateUi ui)
		{
			// Fixed angles are applied to the plate and to its Rotator, so the result is the same
			// on every call.
			ui.transform.localRotation = Quaternion.Euler(90, 180, 0);
			ui.Rotator.transform.localRotation = Quaternion.Euler(-180, 0, 0);
		}

		public override void SetUserDesiresPlate(PlateUi ui, bool state)
		{
		}

		protected override void RotateIcons(PlateUi ui)
		{
			for (int i = 0; i < ui.Icons.Count; i++)
			{
				var icon = ui.Icons[i];
				icon.SetRotationForBehindPlate();
			}
		}
	}
}
