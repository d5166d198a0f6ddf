/*
 * Rotates a plate icon about its local Z axis to one of three configured angles, one per plate
 * layout, and pulses an animator flag on page swaps.
 */
using BelmeZa;
using UnityEngine;

namespace Plate
{
	public class PlateIcon : UnityBehaviour
	{
		[SerializeField]
		private float floorPlateAngle;

		[SerializeField]
		private float standingPlateAngle;

		[SerializeField]
		private float behindPlateAngle;

		[SerializeField]
		private Animator switchAnimator;

		public void SetRotationForFloorPlate()
		{
			transform.localRotation = Quaternion.Euler(0,0,floorPlateAngle);
		}

		public void SetRotationForStandingPlate()
		{
			transform.localRotation = Quaternion.Euler(0, 0, standingPlateAngle);
		}
		
		public void SetRotationForBehindPlate()
		{
			transform.localRotation = Quaternion.Euler(0, 0, behindPlateAngle);
		}

		/// <summary>
		/// Sets the "Switch" bool, and the coroutine clears it one frame later, so the animator
		/// sees a one-frame pulse. Without an animator, both steps do nothing.
		/// </summary>
		public void PlaySwitchAnimation()
		{
			SetAnimatorSwitch(true);
			StartCoroutine(DelayTurnOffSwitch());
		}

		private System.Collections.IEnumerator DelayTurnOffSwitch()
		{
			yield return null;
			SetAnimatorSwitch(false);
		}

		private void SetAnimatorSwitch(bool state)
		{
			if (switchAnimator)
			{
				switchAnimator.SetBool("Switch", state);
			}
		}
	}
}
