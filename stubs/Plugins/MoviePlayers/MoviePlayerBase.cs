// Stand-in for the MP4/MJPEG movie player plug-in's MoviePlayerBase and MoviePlayer: plays a
// placeholder movie for its length as the frame loop runs; no picture or sound is decoded.
//
// Placeholder movie: the `source` TextAsset's text is "<length in seconds> [<frames per second>]",
// e.g. "12.5 30" (frames per second default to 30). A source whose text is not in that form (a real
// movie file) plays for DefaultLength seconds.
using System;
using System.Globalization;
using UnityEngine;

public abstract class MoviePlayerBase : MonoBehaviour
{
    public const float DefaultLength = 10f;
    public const float DefaultFrameRate = 30f;

    public TextAsset source;

    [SerializeField] private bool m_Play;
    private bool m_Loaded;
    private float m_Length;
    private float m_FrameRate = DefaultFrameRate;
    private float m_VideoTime;

    /// <summary>Raised when playback stops: at the movie's end, or when play is set to false.</summary>
    public event Action<MoviePlayerBase> OnStop;

    /// <summary>Whether the movie is playing; setting it true loads the source if needed.</summary>
    public bool play
    {
        get { return m_Play; }
        set
        {
            if (value == m_Play)
            {
                return;
            }
            if (value)
            {
                if (!m_Loaded)
                {
                    Reload();
                }
                m_Play = m_Loaded;
                return;
            }
            m_Play = false;
            OnStop?.Invoke(this);
        }
    }

    /// <summary>Seconds from the start of the movie.</summary>
    public float videoTime
    {
        get { return m_VideoTime; }
        set { m_VideoTime = Mathf.Clamp(value, 0f, m_Length); }
    }

    /// <summary>The frame shown at videoTime.</summary>
    public int videoFrame
    {
        get { return (int)Math.Floor(m_VideoTime * m_FrameRate + 1e-4); }
        set { videoTime = value / m_FrameRate; }
    }

    /// <summary>Loads the source and rewinds; with no source nothing is loaded.</summary>
    public void Reload()
    {
        Unload();
        if (source == null)
        {
            return;
        }
        m_Length = DefaultLength;
        m_FrameRate = DefaultFrameRate;
        string[] lParts = source.text.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        if (lParts.Length >= 1 && lParts.Length <= 2 &&
            float.TryParse(lParts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float lLength) && lLength >= 0f)
        {
            m_Length = lLength;
            if (lParts.Length == 2 &&
                float.TryParse(lParts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float lRate) && lRate > 0f)
            {
                m_FrameRate = lRate;
            }
        }
        m_Loaded = true;
    }

    /// <summary>Releases the movie; playback stops without raising OnStop.</summary>
    public void Unload()
    {
        m_Loaded = false;
        m_Play = false;
        m_VideoTime = 0f;
    }

    protected virtual void Update()
    {
        if (!m_Play)
        {
            return;
        }
        m_VideoTime = Mathf.Min(m_VideoTime + Time.deltaTime, m_Length);
        if (m_VideoTime >= m_Length)
        {
            play = false;
        }
    }
}

public class MoviePlayer : MoviePlayerBase
{
}
