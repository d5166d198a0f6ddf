/*
 * Fades a UI RawImage by changing only the alpha of its colour, keeping its RGB values.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fading
{
    public class RawImageFader : Fader
    {
        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private RawImage rawImage;
        public override void SetFloat(float newAlpha)
        {
            Color c = rawImage.color;
            c.a = newAlpha;
            rawImage.color = c;
        }

        /// <summary>
        /// Reads the alpha back from the colour, so outside colour edits show here.
        /// </summary>
        public override float GetFloat()
        {
            return rawImage.color.a;
        }
    }
}
