/*
 * Eases its own transform toward targetTransform's local rotation at rotationSpeed degrees per
 * second while an animation runs. The animation is marked complete when the remaining z angle
 * drops below animationDeadZone. StartAnimation begins easing and ForceTilt snaps straight to the
 * target.
 */
using BelmeZa;
using System;
using UnityEngine;

namespace MinigameAlignment
{
	public class TiltAnimation : UnityBehaviour
	{
		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private Transform targetTransform;

		[SerializeField]
		private float rotationSpeed;

		[SerializeField]
		private float animationDeadZone;

		private float targetRotation;
		/// <summary>
		/// Starts as complete, so nothing moves until StartAnimation is called.
		/// </summary>
		private bool isAnimationCompleted = true;

		public bool IsAnimationCompleted
		{
			get
			{
				return isAnimationCompleted;
			}
		}

		private void Update()
		{
			if (IsAnimationCompleted == false)
			{
				transform.localRotation = Quaternion.RotateTowards(transform.localRotation, targetTransform.localRotation, Time.deltaTime * rotationSpeed);
				CheckEndAnimation();
			}
		}

		private void CheckEndAnimation()
		{
			Quaternion animationVariation = Quaternion.Inverse(targetTransform.localRotation) * transform.localRotation;
			// eulerAngles.z lies in 0 to 360; RotateTowards reaches the target exactly, giving 0
			// and ending the animation.
			isAnimationCompleted = Math.Abs(animationVariation.eulerAngles.z) < animationDeadZone;
		}

		public void StartAnimation()
		{
			isAnimationCompleted = false;
		}

		public void ForceTilt()
		{
			isAnimationCompleted = true;
			// Sets the flag and rotation together, so no further easing happens.
			transform.localRotation = targetTransform.localRotation;
		}
	}
}
