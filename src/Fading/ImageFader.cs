/*
 * Fades a UI Image by writing the alpha channel of its colour, keeping RGB. ShowImage switches the
 * Image component on or off separately from its alpha.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fading
{
    public class ImageFader : Fader
    {
        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Image image;

        public override void SetFloat(float newAlpha)
        {
            // Color is a struct, so the copy is edited and then assigned back.
            Color c = image.color;
            c.a = newAlpha;
            image.color = c;
        }

        public override float GetFloat()
        {
            return image.color.a;
        }
        public void ShowImage(bool aShow)
        {
            image.enabled = aShow;
        }
    }
}
