/*
 * Idle fade mode that reports itself stopped and neither fading in nor out, and ignores update and
 * activation calls.
 */
namespace Fading
{
    public class FadeNullMode : FadeMode
    {
        public void UpdateFade(Fader fader)
        {
            // do nothing
        }

        public void OnActivate(Fader fader)
        {
            // do nothing
        }

        public bool IsFadingIn()
        {
            return false;
        }

        public bool IsFadingOut()
        {
            return false;
        }

        public bool IsStopped()
        {
            return true;
        }
    }
}
