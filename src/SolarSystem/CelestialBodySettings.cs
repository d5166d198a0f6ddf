/*
 * An asset holding one body's configuration: orbital values, view flags, information panel data
 * and three per-view-mode sets. The sets are for the overview, for observation when the body's
 * group is selected, and for observation when it is not. View mode states choose among these sets;
 * the observation state picks selected or unselected by group. The sampler then reads scale,
 * dilatation and visibility from the chosen set.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace SolarSystem
{
	[UsedImplicitly]
	public class CelestialBodySettings : ScriptableObject
	{
		[SerializeField, SerializationOptions(RequireNotNull = true)]
		private CelestialOrbitalSettings orbitalSettings;

		[SerializeField, SerializationOptions(RequireNotNull = true)]
		private PerViewModeSettings overviewSettings;
        
		[SerializeField, SerializationOptions(RequireNotNull = true)]
		private PerViewModeSettings selectedObservationSettings;
		
		[SerializeField, SerializationOptions(RequireNotNull = true)]
		private PerViewModeSettings unselectedObservationSettings;

		[SerializeField, SerializationOptions(RequireNotNull = true)]
		private CelestialBodyViewSettings viewSettings;

		[SerializeField, SerializationOptions(RequireNotNull = true)]
		private InformationPanelData informationPanelData;

		public CelestialOrbitalSettings OrbitalSettings
		{
			get { return orbitalSettings; }
		}

		public PerViewModeSettings OverviewSettings
		{
			get { return overviewSettings; }
		}

		public PerViewModeSettings UnselectedObservationSettings
		{
			get { return unselectedObservationSettings; }
		}


		public PerViewModeSettings SelectedObservationSettings
		{
			get { return selectedObservationSettings; }
		}

		public CelestialBodyViewSettings ViewSettings
		{
			get { return viewSettings; }
		}

		public InformationPanelData InformationPanelData
		{
			get { return informationPanelData; }
		}
	}
}
