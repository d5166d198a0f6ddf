/*
 * Plays the alignment minigame's sounds through a singleton. Each static method reads one
 * serialized Sounds field on the instance and passes the enum member's name to
 * AudioController.Play. The audio system is therefore keyed by those names, and a scene can swap
 * which sound each event plays.
 */
namespace MinigameAlignment
{
	using UnityEngine;

	public class MinigameAlignmentSounds : AutoSingleton<MinigameAlignmentSounds>
	{
		/// <summary>
		/// Member names are the ids sent to the audio controller, so renaming one changes what
		/// plays. The explicit numbers keep serialized choices stable, since Unity stores enum
		/// fields as integers.
		/// </summary>
		public enum Sounds
		{
			None = 0,
			MiniGame_LaunchSequence_GameSFX_BtnSuccess01 = 1,
			MiniGame_LaunchSequence_Ambiance_Phase3_Thrusters = 2,
            MiniGame_MoonLanding_GameSFX_Thrusts = 3,
            MiniGame_MoonLanding_GameSFX_LandingPositive = 4,
            MiniGame_LaunchSequence_GameSFX_LiftOff = 5,
            MiniGame_MoonLanding_GameSFX_EmptyFuelAlarm = 6
        }

		[SerializeField]
        private Sounds thrustersSound = Sounds.MiniGame_MoonLanding_GameSFX_Thrusts;

		[SerializeField]
        private Sounds alarmSound = Sounds.MiniGame_MoonLanding_GameSFX_EmptyFuelAlarm;

		[SerializeField]
		private Sounds landingSound = Sounds.MiniGame_MoonLanding_GameSFX_LandingPositive;

		[SerializeField]
		private Sounds liftoffSound = Sounds.MiniGame_LaunchSequence_GameSFX_LiftOff;

		public static void PlayThrusters()
		{
			AudioController.Play(GetInstance().thrustersSound.ToString());
		}

		public static void PlayAlarm()
		{
			AudioController.Play(GetInstance().alarmSound.ToString());
		}

		public static void PlayLanding()
		{
			AudioController.Play(GetInstance().landingSound.ToString());
		}

		public static void PlayLiftoff()
		{
			AudioController.Play(GetInstance().liftoffSound.ToString());
		}
	}
}
