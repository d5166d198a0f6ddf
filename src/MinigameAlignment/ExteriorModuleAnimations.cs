/*
 * Plays the landing clip chosen by a LandingType and hands the module back to physics when the
 * clip ends. PlayAnimations sets isPlayingAnim, starts the clip, puts the module in Animate mode
 * and enables landingFX. UpdateAnimations is called each frame from ExteriorModule.Update. It
 * waits for the clip to stop, then converts the parts' motion into velocity and switches the
 * module to Live. StopAnimation cancels the clip and the effect without that handoff.
 */
using System;
using BelmeZa;
using UnityEngine;

namespace MinigameAlignment
{
    public class ExteriorModuleAnimations : UnityBehaviour
    {
        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private NormalPlayerScore normalPlayerScore;

        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private ExteriorModule exteriorModule;

        [SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private GameObject landingFX;

        private bool isPlayingAnim;

        public bool IsPlayingAnim
        {
            get { return isPlayingAnim; }
        }

        public bool RecordPosition
        {
            get { return isPlayingAnim && animation.isPlaying; }
        }

        /// <summary>
        /// True only on the first update after the clip stops, because UpdateAnimations then clears
        /// the flag, so the handoff to physics runs once per play.
        /// </summary>
        private bool ShouldStopAnimation
        {
            get { return isPlayingAnim && !animation.isPlaying; }
        }

        public void PlayAnimations()
        {
            PlayAnimations(normalPlayerScore.LandingType);
            landingFX.SetActive(true);
        }

        public void PlayAnimations(LandingType aLandingType)
        {
            isPlayingAnim = true;

            animation.Play(GetAnimationName(aLandingType));
            exteriorModule.Animate();
            landingFX.SetActive(true);
        }

        /// <summary>
        /// Maps each LandingType to its clip name; any other value throws ArgumentException.
        /// </summary>
        private static string GetAnimationName(LandingType landingType)
        {
            switch (landingType)
            {
                case LandingType.Good:
                    return "GoodLanding";
                case LandingType.Average:
                    return "AverageLanding";
                case LandingType.Bad:
                    return "BadLanding";
            }

            throw new ArgumentException("Invalid landing type");
        }

        public void UpdateAnimations(ExteriorModule module)
        {
            if (ShouldStopAnimation)
            {
                isPlayingAnim = false;
                exteriorModule.TransferMovementToVelocity();
                exteriorModule.Live();
            }
            else
            {
                // While the clip plays, each part updates itself against this component.
                for (int i = 0; i < module.Parts.Count; i++)
                {
                    module.Parts[i].UpdateAnimation(this);
                }
            }
        }

        public void StopAnimation()
        {
            exteriorModule.animation.Stop();
            isPlayingAnim = false;
            landingFX.SetActive(false);
        }
    }
}
