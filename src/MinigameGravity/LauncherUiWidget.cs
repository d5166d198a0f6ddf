/*
 * Base for launcher UI panels. SlideIn sets the animator's Visible flag and full opacity at once.
 * SlideOut clears the flag and fades the canvas group out in a coroutine.
 */
using System.Collections;
using BelmeZa;
using UnityEngine;

namespace MinigameGravity
{
    public abstract class LauncherUiWidget : BelmeZa.UnityBehaviour
    {
        private LazyComponent<CanvasGroup> canvasGroup;
        private LazyComponent<Animator> animator;

        /// <summary>
        /// Fade coroutine, stopped by SlideIn so a panel shown again is not faded back out.
        /// </summary>
        private Coroutine lerpRoutine;

        public abstract void Show();

        public abstract void Hide();

        protected void SlideIn()
        {
            animator.Component(gameObject).SetBool("Visible", true);
            canvasGroup.Component(gameObject).alpha = 1;

            if (lerpRoutine != null)
                StopCoroutine(lerpRoutine);
        }

        protected void SlideOut()
        {
            animator.Component(gameObject).SetBool("Visible", false);
            lerpRoutine = StartCoroutine(LerpCanvasGroupToZero());
        }

        private IEnumerator LerpCanvasGroupToZero()
        {
            while (true)
            {
                float alpha = canvasGroup.Component(gameObject).alpha;
                // Fades at 5 units of alpha per second, so from 1 the panel reaches 0 after about
                // 0.2 s, or 12 frames at 60 fps.
                alpha -= Time.deltaTime*5;
                alpha = Mathf.Clamp01(alpha);
                canvasGroup.Component(gameObject).alpha = alpha;

                if (alpha <= 0)
                {
                    break;
                }

                yield return null;
            }
        }
    }
}
