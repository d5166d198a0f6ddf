/*
 * Holds the tilt as this transform's local rotation and applies lever presses to it. A press
 * toward the current lean, or any press while level, adds tiltRotation in that direction. A press
 * against the lean resets to identity and counts one reset against tiltQuantity. Each change
 * starts the TiltAnimation. Once the rotation passes dangerZone, tilts are refused and the
 * dead-zone flag stays set until the next reset.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameAlignment
{
	public class TiltController : UnityBehaviour
	{
		[SerializeField]
		private Vector3 tiltRotation;

		[SerializeField]
		private float dangerZone;

		[SerializeField]
		private int tiltQuantity;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private TiltAnimation tiltAnimation;

		private bool isDeadZone;
		private int remainingTiltQuantity;

		public bool IsAnimationCompleted
		{
			get
			{
				return tiltAnimation.IsAnimationCompleted;
			}
		}

		public bool IsTiltSectionCompleted
		{
			get
			{
				// ResetTiltController refills the counter, so this counts only resets made since
				// then.
				return remainingTiltQuantity <= 0;
			}
		}

		public bool IsPerfectAngle
		{
			get
			{
				// Within 0.01 degrees of level, using the signed angle from GetCurrentAngleZ.
				return Mathf.Abs(GetCurrentAngleZ()) < 0.01f;
			}
		}

		public bool IsDeadZone
		{
			get
			{
				return isDeadZone;
			}
		}

		public bool IsDangerZone
		{
			get
			{
				// Uses the quaternion's z component, not degrees; for a pure z rotation of 30
				// degrees it is about 0.259.
				return Mathf.Abs(transform.localRotation.z) > dangerZone;
			}
		}

		private float GetCurrentAngleZ()
		{
			// Maps 0 to 360 onto -180 to 180, so 350 becomes -10.
			return transform.localRotation.eulerAngles.z <= 180 ? transform.localRotation.eulerAngles.z : transform.localRotation.eulerAngles.z - 360;
		}

		public bool AddLeftAngle()
		{
			// Level, angle 0, counts as correct for both levers.
			bool leverIsCorrect = GetCurrentAngleZ() >= 0;
			if (leverIsCorrect)
			{
				AddTilt(tiltRotation);
			}
			else
			{
				ResetTilt();
			}
			return leverIsCorrect;
		}

		public bool AddRightAngle()
		{
			bool leverIsCorrect = GetCurrentAngleZ() <= 0;
			if (leverIsCorrect)
			{
				AddTilt(-tiltRotation);
			}
			else
			{
				ResetTilt();
			}
			return leverIsCorrect;
		}

		private void AddTilt(Vector3 aTilt)
		{
			if (IsDangerZone == false)
			{
				// Adds in Euler space; for a pure z tilt of 10 followed by another 10, the z angle
				// becomes 20.
				transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles + aTilt);
				tiltAnimation.StartAnimation();
			}
			else
			{
				// A refused tilt starts no animation and leaves the rotation unchanged.
				isDeadZone = true;
			}
		}

		private void ResetTilt(bool needAnimation = true)
		{
			// ResetTiltController calls this before restoring the count, so its own decrement is
			// overwritten.
			--remainingTiltQuantity;
			transform.localRotation = Quaternion.identity;
			if (needAnimation)
			{
				tiltAnimation.StartAnimation();
			}
			else
			{
				tiltAnimation.ForceTilt();
			}
			isDeadZone = false;
		}

		public void ResetTiltController()
		{
			ResetTilt(false);
			remainingTiltQuantity = tiltQuantity;
		}

		/// <summary>
		/// Always presses toward the current lean, so it tilts further until refused past
		/// dangerZone and never resets.
		/// </summary>
		public void TiltAsYouCan()
		{
			float angle = GetCurrentAngleZ();
			if (angle > 0)
			{
				AddLeftAngle();
			}
			else if (angle < 0)
			{
				AddRightAngle();
			}
			else
			{
				// The integer Range excludes its upper bound, giving 0 or 1 with even odds when
				// the module is level.
				if (Random.Range(0, 2) > 0)
				{
					AddLeftAngle();
				}
				else
				{
					AddRightAngle();
				}
			}
		}
	}
}
