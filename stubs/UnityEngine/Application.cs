// Stand-in for the Unity engine's Application: paths, platform, level loading through the frame
// loop's registered scenes, the log callback, and Quit (which the start program watches).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static string s_PersistentDataPath;

        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Fixed at true; Unity gives false in the Editor outside Play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// Settable here, while Unity's platform, like dataPath and streamingAssetsPath, is
        /// read-only and reported by the running player.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.NotReachable;
        public static bool isQuitting { get; private set; }
        public static string lastOpenedURL { get; private set; }

        /// <summary>Where saves go; the start program and the tests point it at a folder of their own.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-player-data");
                    Directory.CreateDirectory(s_PersistentDataPath);
                }
                return s_PersistentDataPath;
            }
            // Unity's persistentDataPath has no setter; this one also creates the folder it is
            // given.
            set
            {
                s_PersistentDataPath = value;
                Directory.CreateDirectory(value);
            }
        }

        public static string dataPath { get; set; } = AppContext.BaseDirectory;
        public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        #region Levels

        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        public static bool isLoadingLevel { get; internal set; }

        public static void LoadLevel(int aIndex)
        {
            Engine.RequestLevel(aIndex, false, null);
        }

        public static void LoadLevel(string aName)
        {
            Engine.RequestLevel(Engine.Scenes.IndexOf(aName), false, null);
        }

        public static AsyncOperation LoadLevelAsync(int aIndex)
        {
            AsyncOperation lOperation = new AsyncOperation();
            Engine.RequestLevel(aIndex, false, lOperation);
            return lOperation;
        }

        public static AsyncOperation LoadLevelAsync(string aName)
        {
            return LoadLevelAsync(Engine.Scenes.IndexOf(aName));
        }

        #endregion

        public static void Quit()
        {
            // Only raises isQuitting; Unity closes the player here and ignores the call in the
            // Editor.
            isQuitting = true;
        }

        public static void OpenURL(string aUrl)
        {
            // Only records the address; Unity hands it to the system to open.
            lastOpenedURL = aUrl;
        }

        internal static void Log(string aCondition, string aStackTrace, LogType aType)
        {
            logMessageReceived?.Invoke(aCondition, aStackTrace, aType);
        }

        internal static void ResetState()
        {
            isQuitting = false;
            isLoadingLevel = false;
            loadedLevel = 0;
            loadedLevelName = "";
            lastOpenedURL = null;
            platform = RuntimePlatform.LinuxPlayer;
        }
    }
}
