/*
 * Spins this object about its local z axis at rotationSpeed degrees per second.
 */
using BelmeZa;
using UnityEngine;

namespace SolarSystem
{
	public class AsteroidBeltRotation : UnityBehaviour
	{
		[SerializeField]
		private float rotationSpeed;

		private void Update()
		{
			transform.Rotate(Vector3.forward, rotationSpeed * Time.deltaTime);
		}
	}
}
