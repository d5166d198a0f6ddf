/*
 * Spins its transform around the local forward axis from a random starting angle, and exposes a
 * point transform that turns with it.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameAlignment
{
	public class RotatingPoint : UnityBehaviour
	{
		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		public Transform point;

		[SerializeField]
		private float rotationSpeed;

		public Transform RotationPoint
		{
			get { return point; }
		}

		public void Update()
		{
			// Multiplying on the right turns in local space. rotationSpeed is in degrees per
			// second, so 90 at 60 frames per second adds 1.5 degrees per frame.
			transform.localRotation = transform.localRotation * Quaternion.AngleAxis(rotationSpeed * Time.deltaTime, Vector3.forward);
		}

		private void Start()
		{
			transform.localRotation = transform.localRotation * Quaternion.AngleAxis(UnityEngine.Random.Range(-180.0f, 180.0f), Vector3.forward);
		}

		private void OnDrawGizmosSelected()
		{
			Gizmos.DrawSphere(point.position, 0.1f);
			Gizmos.DrawLine(transform.position, transform.position + transform.rotation * Vector3.forward * 10.0f);
		}
	}
}
