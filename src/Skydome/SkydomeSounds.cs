/*
 * Auto-created singleton with static helpers that play skydome sound effects. Each sound is chosen
 * in the inspector from the enum and passed to AudioController by name, so renaming an enum member
 * changes the requested sound.
 */
using UnityEngine;

namespace Skydome {
   public class SkydomeSounds : AutoSingleton<SkydomeSounds> {
      private enum Sounds {
         General_Skydome_GameSFX_ConstellationHover,
         General_Skydome_GameSFX_ConstellationSwitch,
         General_SolarSystem_GameSFX_Travel
      }

      /// <summary>
      /// Has no initializer, so it defaults to the enum's first member, the constellation hover
      /// sound.
      /// </summary>
      [SerializeField]
      private Sounds constellationHoverSound;
      [SerializeField]
      private Sounds constellationSwitchSounds = Sounds.General_Skydome_GameSFX_ConstellationSwitch;
      [SerializeField]
      private Sounds travelSound = Sounds.General_SolarSystem_GameSFX_Travel;

      public static void PlayTravelSound() {
         AudioController.Play(GetInstance().travelSound.ToString());
      }
      
      public static void PlayConstellationHoverSound() {
         AudioController.Play(GetInstance().constellationHoverSound.ToString());
      }

      public static void PlayConstellationSwitchSound() {
         AudioController.Play(GetInstance().constellationSwitchSounds.ToString());
      }
   }
}
