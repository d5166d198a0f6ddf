/*
 * Turns a body's settings into current values by asking the ViewMode which per-view-mode settings
 * are in effect, then reading one field. Time dilatations multiply the chosen set's factor by the
 * time controller's global dilatation; for example, 2 times 0.5 gives 1. Every call repeats the
 * lookup, so results follow the view mode as soon as it changes.
 */
using BelmeZa;
using JetBrains.Annotations;
using UnityEngine;

namespace SolarSystem
{
	public class CelestialBodySettingsSampler : UnityBehaviour
	{
		[SerializeField, SerializationOptions(RequireNotNull = true)]
		private ViewMode viewMode;

		[SerializeField, SerializationOptions(RequireNotNull = true)]
		private TimeController timeController;

		public float GetOrbitScale(CelestialBody body, CelestialBodySettings settings)
		{
			PerViewModeSettings perViewModeSettings = viewMode.GetCurrentSettings(body, settings);
			var orbitScale = perViewModeSettings.OrbitScale;

			return orbitScale;
		}

		public float GetBodyScale(CelestialBody body, CelestialBodySettings settings)
		{
			PerViewModeSettings perViewModeSettings = viewMode.GetCurrentSettings(body, settings);
			var bodyScale = perViewModeSettings.BodyScale;
			
			return bodyScale;
		}

		public float GetAxialTimeDilatation(CelestialBody body, CelestialBodySettings settings)
		{
			PerViewModeSettings perViewModeSettings = viewMode.GetCurrentSettings(body, settings);
			var axialTimeDilatation = perViewModeSettings.AxialRotationTimeDilatation;
			axialTimeDilatation *= timeController.TimeDilatation;

			return axialTimeDilatation;
		}

		public float GetOrbitTimeDiltation(CelestialBody body, CelestialBodySettings settings)
		{
			PerViewModeSettings perViewModeSettings = viewMode.GetCurrentSettings(body, settings);
			var orbitTimeDilatation = perViewModeSettings.OrbitTimeDilatation;
			orbitTimeDilatation *= timeController.TimeDilatation;

			return orbitTimeDilatation;
		}

		public bool GetIsSelectable(CelestialBody body, CelestialBodySettings settings)
		{
			PerViewModeSettings perViewModeSettings = viewMode.GetCurrentSettings(body, settings);
			// A scale of zero or less in the current mode blocks selection in that mode only,
			// while IsNeverSelectable blocks it in every mode. For example, a scale of 0.3 with
			// the flag false makes the body selectable.
			return perViewModeSettings.BodyScale > 0 && !settings.ViewSettings.IsNeverSelectable;
		}

		public bool GetVisibility(CelestialBody body, CelestialBodySettings settings)
		{
			PerViewModeSettings perViewModeSettings = viewMode.GetCurrentSettings(body, settings);
			return perViewModeSettings.IsVisible;
		}
	}
}
