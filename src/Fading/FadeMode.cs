namespace Fading
{
    /// <summary>
    /// One state of a Fader: fading in, fading out or stopped; it moves the fader's alpha each
    /// frame.
    /// </summary>
    public interface FadeMode
    {
        void UpdateFade(Fader fader);

        void OnActivate(Fader fader);

        bool IsFadingIn();

        bool IsFadingOut();

        bool IsStopped();
    }
}
