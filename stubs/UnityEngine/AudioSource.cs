// Stand-in for the Unity engine's AudioSource: keeps the clip, volume and loop set on it and whether
// it plays, timed with Time; nothing is heard.
namespace UnityEngine
{
    /// <summary>
    /// A played clip stops playing after its length unless it loops. A clip of no length (a blank
    /// placeholder, whose length is unknown) plays until it is stopped.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private bool m_Playing;
        private float m_StartTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        private float m_Volume = 1f;
        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool isPlaying
        {
            get
            {
                if (!m_Playing || clip == null)
                {
                    return false;
                }
                return loop || clip.length <= 0f || Time.time - m_StartTime < clip.length;
            }
        }

        /// <summary>Plays the clip from its start.</summary>
        public void Play()
        {
            m_Playing = true;
            m_StartTime = Time.time;
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }
}
