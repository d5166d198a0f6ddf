/*
 * Keeps the fade alpha in a plain float field, with no visible object attached.
 */
namespace Fading
{
    public class FloatFader : Fader
    {
        private float value;

        public override void SetFloat(float newAlpha)
        {
            value = newAlpha;
        }

        public override float GetFloat()
        {
            return value;
        }
    }
}
