/*
 * Plays the minigame's sound effects through a singleton. Each static method reads the instance's
 * serialized sound choice and passes the enum member's name to AudioController, with a position or
 * a transform.
 */
using UnityEngine;

namespace MinigameGravity
{
    public class MinigameGravitySounds : AutoSingleton<MinigameGravitySounds>
    {
        [SerializeField]
        private Sounds launcherAdjustementSound;

        [SerializeField]
        private Sounds projectileFireSound = Sounds.MiniGame_Gravity_GameSFX_ProjectileLaunch;

        [SerializeField]
        private Sounds targetHitSound = Sounds.MiniGame_Gravity_GameSFX_TargetHit;

        /// <summary>
        /// Member names are passed as strings to AudioController, so renaming one changes which
        /// sound is requested.
        /// </summary>
        private enum Sounds
        {
            MiniGame_Gravity_GameSFX_LauncherAdjustment,
            MiniGame_Gravity_GameSFX_ProjectileLaunch,
            MiniGame_Gravity_GameSFX_TargetHit
        }

        public static void PlayProjectileFire(Vector3 playLocation)
        {
            AudioController.Play(GetInstance().projectileFireSound.ToString(), playLocation);
        }

        public static void PlayLauncherAdjustement(Transform adjustementTransform)
        {
            AudioController.Play(GetInstance().launcherAdjustementSound.ToString(), adjustementTransform);
        }

        public static void PlayTargetHit(Vector3 hitLocation)
        {
            AudioController.Play(GetInstance().targetHitSound.ToString(), hitLocation);
        }
    }
}
