/*
 * Base for the plate's layout strategies; PlateUi passes itself into each call instead of the
 * implementation keeping a reference. By default, Initialize resets alignment and then rotates the
 * icons, while ResetVisibility and UpdateImplementation do nothing.
 */
using BelmeZa;
using UnityEngine;

namespace Plate
{
	public abstract class PlateUiImpl : UnityBehaviour
	{
		public abstract FloorPlateType PlateType { get; }
		public abstract bool ShouldBeShown { get; }

		public virtual void ResetVisibility()
		{
		}

		public virtual void Initialize(PlateUi ui)
		{
			ResetAlignment(ui);
			RotateIcons(ui);
		}
		public abstract void OnButtonPressed(PlateUi plateUi, ButtonType buttonType);
		public abstract PlateInputReturn OnInput(PlateUi ui, InteractionInfo interactionInfo);
		public virtual void UpdateImplementation(PlateUi ui, Transform head) { }
		public abstract void AlignWith(PlateUi ui, Transform target);
		public abstract void ResetAlignment(PlateUi ui);

		public abstract void SetUserDesiresPlate(PlateUi ui, bool state);

		protected abstract void RotateIcons(PlateUi ui);
	}
}
