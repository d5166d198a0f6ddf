/*
 * Holds a required ViewMode reference; its per-frame Update does no work.
 */
using BelmeZa;
using JetBrains.Annotations;
using UnityEngine;

namespace SolarSystem
{
	[UsedImplicitly]
	public class CelestialBodyHighlight : UnityBehaviour
	{
		[SerializeField, SerializationOptions(RequireNotNull = true)]
		private ViewMode viewMode;

		private void Update()
		{
		}
	}
}
