/*
 * Keeps the object's uniform scale equal to its starting x scale, recorded in Start, times the
 * body's current BodyScale. Update writes only when the difference exceeds 0.001; for example, a
 * start of 2 with BodyScale 0.5 gives 1.
 */
using BelmeZa;
using JetBrains.Annotations;
using UnityEngine;

namespace SolarSystem
{
	public class CelestialBodyScale : UnityBehaviour
	{
		[UsedImplicitly]
		[SerializeField, SerializationOptions(RequireNotNull = true)]
		private CelestialBody body;

		private float startScale;

		public float ScaleFactor
		{
			get { return startScale*body.BodyScale;  }
		}

		private void Start()
		{
			startScale = transform.localScale.x;
		}

		private void Update()
		{
			if (Vector3.Distance(transform.localScale, Vector3.one * ScaleFactor) > 0.001)
			{
				transform.localScale = Vector3.one * ScaleFactor;
			}
		}
	}
}
