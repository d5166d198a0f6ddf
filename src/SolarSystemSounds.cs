/*
 * A singleton that plays the configured travel sound whenever the solar system viewer switches to
 * a transition viewpoint. It subscribes in Awake after the base singleton setup. The sound is
 * chosen by passing the enum member's name as a string to AudioController, so the enum names
 * double as audio identifiers.
 */
using JetBrains.Annotations;
using SolarSystem;
using UnityEngine;

public class SolarSystemSounds : AutoSingleton<SolarSystemSounds>
{
	[UsedImplicitly, SerializationOptions(AutoInject = true, RequireNotNull = true), SerializeField]
	private SolarSystemViewer viewer;

	[SerializeField]
	private Sounds travelSound;

	[SerializeField]
	private Sounds celestialBodySelect = Sounds.General_SolarSystem_Ambience_CelestialRotation;

	private enum Sounds
	{
		General_SolarSystem_GameSFX_Travel,
		General_SolarSystem_Ambience_CelestialRotation,
		General_SolarSystem_Ambience_Solar,
	}

	private void PlayTravelSound()
	{
		AudioController.Play(travelSound.ToString());
	}

	protected override void Awake()
	{
		base.Awake();
		viewer.ViewpointChanged += ViewerChangedViewpoint;
	}

	private void ViewerChangedViewpoint(ViewpointChangedArgs viewpointChangedArgs)
	{
		if (viewpointChangedArgs.NewViewpoint.IsTransitionViewpoint)
		{
			PlayTravelSound();
		}
	}
}
