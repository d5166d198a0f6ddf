/*
 * Each frame, sets a uniform local scale equal to startScale times the linked body's current
 * BodyScale, so the belt follows view-mode scaling.
 */
using BelmeZa;
using JetBrains.Annotations;
using UnityEngine;

namespace SolarSystem
{
	[UsedImplicitly]
	public class AsteroidBeltSize : UnityBehaviour
	{
		[UsedImplicitly]
		[SerializeField, SerializationOptions(RequireNotNull = true)]
		private CelestialBody body;

		[UsedImplicitly]
		private float startScale = 1.0f;

		private void Update()
		{
			var scaleFactor = startScale * body.BodyScale;
			transform.localScale = Vector3.one * scaleFactor;
		}
	}
}
