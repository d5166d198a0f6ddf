// Stand-in for the Easy Movie Texture plug-in's MediaPlayerCtrl: a movie device that, once enabled,
// reports ready on its first frame and reports the end after clipLength seconds of frames; nothing
// is decoded or shown.
using System;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    /// <summary>The movie file's name (kept only).</summary>
    public string fileName;
    /// <summary>The placeholder clip's length in seconds.</summary>
    public float clipLength = 3f;

    public event Action OnReady;
    public event Action OnEnd;

    private bool m_Ready;
    private bool m_Ended;
    private float m_Position;

    private void Update()
    {
        if (m_Ended)
        {
            return;
        }
        if (!m_Ready)
        {
            // Ready on the first frame after every Start has run, so listeners added in Start hear it.
            m_Ready = true;
            OnReady?.Invoke();
            return;
        }
        m_Position = Mathf.Min(m_Position + Time.deltaTime, clipLength);
        if (m_Position >= clipLength)
        {
            m_Ended = true;
            OnEnd?.Invoke();
        }
    }
}
