// Stand-in for the audio toolkit's AudioController: records which audio ids were played, where and
// when, so code and tests can read it back; nothing is heard.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
    /// <summary>One call to Play: the id, the world position, the transform it follows (if any) and the time.</summary>
    public sealed class PlayRecord
    {
        public string audioID;
        public Vector3 position;
        public Transform parent;
        public float time;
    }

    private static readonly List<PlayRecord> s_Played = new List<PlayRecord>();

    static AudioController()
    {
        Engine.Resetting += () => s_Played.Clear();
    }

    /// <summary>Every play so far, oldest first.</summary>
    public static IList<PlayRecord> Played
    {
        get { return s_Played.AsReadOnly(); }
    }

    public static void Play(string aAudioID)
    {
        Record(aAudioID, Vector3.zero, null);
    }

    public static void Play(string aAudioID, Vector3 aWorldPosition)
    {
        Record(aAudioID, aWorldPosition, null);
    }

    /// <summary>Plays at aParent's position, following it.</summary>
    public static void Play(string aAudioID, Transform aParent)
    {
        Record(aAudioID, aParent != null ? aParent.position : Vector3.zero, aParent);
    }

    private static void Record(string aAudioID, Vector3 aPosition, Transform aParent)
    {
        s_Played.Add(new PlayRecord { audioID = aAudioID, position = aPosition, parent = aParent, time = Time.time });
    }
}
