/*
 * Per-crosshair view: it sets the sprite on its Image, restarts the Change trigger on its Animator
 * and fades through its Fader using the configured crosshair fade time. ChangeSprite and
 * OnAnimationFinished are public entry points that only re-raise ShouldChangeSprite and
 * AnimationFinished, which CrosshairAdapter listens to on its first UI.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Crosshair
{
    [RequireComponent(typeof(Fading.ImageFader))]
    public class CrosshairUi : BelmeZa.UnityBehaviour
    {
        [SerializeField]
        private Animator animator;

        /// <summary>
        /// Image and Fader are fetched through LazyComponent, with this component passed on each
        /// access.
        /// </summary>
        private LazyComponent<Image> image;

        private LazyComponent<Fading.Fader> fader;

        public event Action AnimationFinished; 
        public event Action ShouldChangeSprite;

        public void SetCrosshairImage(Sprite sprite)
        {
            image.Component(this).sprite = sprite;
        }

        public void TriggerAnimation()
        {
            // Resetting first clears a trigger still pending from an earlier call, so repeated
            // calls leave a single pending trigger.
            animator.ResetTrigger("Change");
            animator.SetTrigger("Change");
        }

        public void FadeCrosshair(bool state)
        {
            if (state)
            {
                fader.Component(this).FadeIn(FadeValues.Instance.CrosshairFadeTime);
            }
            else
            {
                fader.Component(this).FadeOut(FadeValues.Instance.CrosshairFadeTime);
            }
        }

        public void ChangeSprite()
        {
            FunctionUtil.SafeInvoke(ShouldChangeSprite);
        }

        public void OnAnimationFinished()
        {
            FunctionUtil.SafeInvoke(AnimationFinished);
        }
    }
}
