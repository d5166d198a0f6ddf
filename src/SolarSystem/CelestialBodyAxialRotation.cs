/*
 * Spins a body around its local up axis each frame, and once, through the task runner, turns it
 * toward its parent and applies its axial tilt. The angle for a frame is 360 divided by the period
 * in Unity time, times the dilatation, times Hours.DeltaTime(). For example, a period of 10 with
 * dilatation 1 gives 36 degrees per unit of Hours.DeltaTime().
 */
using BelmeZa;
using JetBrains.Annotations;
using UnityEngine;

namespace SolarSystem
{
	public class CelestialBodyAxialRotation : UnityBehaviour
	{
		[SerializeField, SerializationOptions(RequireNotNull = true), UsedImplicitly]
		private CelestialBody body;

		private float startYaw;

		private void Awake()
		{
			// Records the yaw before any facing, so LookAtParent can remove it later.
			startYaw = transform.localEulerAngles.y;
			MonoSingleton<TaskRunner>.Instance.AddAction(3, LookAtParent);
		}

		private void Update()
		{
			RotateBody();
		}

		private void RotateBody()
		{
			var rotationPerHour = 360/body.AxialRotationPeriodHours.GetAsUnityTime();
			rotationPerHour *= body.AxialRotationTimeDilatation;
			rotationPerHour *= Hours.DeltaTime();
			
			var rotationY = Quaternion.AngleAxis(rotationPerHour, Vector3.up);
			transform.localRotation = transform.localRotation * rotationY;
		}

		private void LookAtParent()
		{
			if (body.Parent.HasValue)
			{
				transform.LookAt(body.Parent.Value.transform);
			}

			var euler = transform.localEulerAngles;
			// After the body faces its parent, the recorded starting yaw is removed and the tilt
			// is added about x.
			euler.y -= startYaw;
			euler.x += body.AxialTiltDegrees;
			transform.localRotation = Quaternion.Euler(euler);
		}
	}
}
