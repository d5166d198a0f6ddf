// Stand-in for the Unity engine's AudioClip and AudioListener: a clip is a name and a length, the
// listener keeps its volume and pause; nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }

        internal static void ResetState()
        {
            volume = 1f;
            pause = false;
        }
    }
}
