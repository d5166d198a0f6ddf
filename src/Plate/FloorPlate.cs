/*
 * Plate behaviour for the floor type. It is always shown and ignores button presses, input and
 * user desire. AlignWith turns the plate to face a target about the vertical axis only,
 * ResetAlignment restores fixed rotations, and icons get the floor-plate rotation.
 */
using Museum;
using UnityEngine;

namespace Plate
{
	public class FloorPlate : PlateUiImpl
	{
		public bool StartInvisible { get { return false; } }

		public override FloorPlateType PlateType { get { return FloorPlateType.FloorPlate; } }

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
			ui.Rotator.transform.localRotation = Quaternion.Euler(90, 0, 0);
			ui.transform.LookAt(target);

			// Pitch and roll are zeroed after LookAt so only yaw remains; a target above the plate
			// still leaves it level.
			var eulerAngles = ui.transform.eulerAngles;
			eulerAngles.x = 0;
			eulerAngles.z = 0;
			ui.transform.rotation = Quaternion.Euler(eulerAngles);
		}

		public override void ResetAlignment(PlateUi ui)
		{
			ui.Rotator.localRotation = Quaternion.Euler(90, 0, 0);
			ui.transform.localRotation = Quaternion.Euler(-90, 0, 0);
		}

		public override void SetUserDesiresPlate(PlateUi ui, bool state)
		{
		}

		protected override void RotateIcons(PlateUi ui)
		{
			for (int i = 0; i < ui.Icons.Count; i++)
			{
				var icon = ui.Icons[i];
				icon.SetRotationForFloorPlate();
			}
		}
	}
}
