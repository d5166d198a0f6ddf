/*
 * Adapts a CanvasGroup to the fader interface by reading and writing alpha through the group. The
 * group's object is deactivated at alpha 0 and reactivated at any higher value.
 */
using UnityEngine;

namespace Fading
{
    public class CanvasGroupFader : Fader
    {
        #region Fields

        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private CanvasGroup canvasGroup;

        #endregion

        #region Public Methods

        // Called by fader
        public override void SetFloat(float newAlpha)
        {
            // Zero or negative alpha hides the object, and both writes below happen only when the
            // value actually changes.
            bool shouldBeActive = newAlpha > 0.0f;

            if (shouldBeActive != this.canvasGroup.gameObject.activeSelf)
            {
                this.canvasGroup.gameObject.SetActive(shouldBeActive);
            }

            if (this.canvasGroup.alpha != newAlpha)
            {
                this.canvasGroup.alpha = newAlpha;
            }
        }

        public override float GetFloat()
        {
            return this.canvasGroup.alpha;
        }

        #endregion
    }
}
