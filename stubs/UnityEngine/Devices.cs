// Stand-in for the Unity engine's device access: touches and location (Input), WWW on local files,
// the Android Java bridge, immediate-mode GUI and SystemLanguage. Each device reports what the start
// program or a test feeds it; there is no network, no Android and nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    internal static class Devices
    {
        /// <summary>Sets the devices and caches of the drawing, sound and device stand-ins back (Engine.Reset).</summary>
        internal static void ResetState()
        {
            Input.ResetDevices();
            GUI.ResetState();
            Shader.ResetState();
            AudioListener.ResetState();
            Gizmos.color = Color.white;
        }
    }

    #region Touch and location

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum LocationServiceStatus
    {
        Stopped,
        Initializing,
        Running,
        Failed
    }

    public struct LocationInfo
    {
        public LocationInfo(float aLatitude, float aLongitude, float aAltitude = 0f, float aHorizontalAccuracy = 0f,
            double aTimestamp = 0d)
        {
            latitude = aLatitude;
            longitude = aLongitude;
            altitude = aAltitude;
            horizontalAccuracy = aHorizontalAccuracy;
            timestamp = aTimestamp;
        }

        public float latitude { get; }
        public float longitude { get; }
        public float altitude { get; }
        public float horizontalAccuracy { get; }
        public double timestamp { get; }
    }

    /// <summary>Runs once started and fed a position; fails when the user has it off or a failure is fed.</summary>
    public class LocationService
    {
        private bool m_HasFix;

        public bool isEnabledByUser { get; set; } = true;
        public LocationServiceStatus status { get; private set; }
        public LocationInfo lastData { get; private set; }

        public void Start()
        {
            status = !isEnabledByUser ? LocationServiceStatus.Failed
                : m_HasFix ? LocationServiceStatus.Running : LocationServiceStatus.Initializing;
        }

        public void Stop()
        {
            status = LocationServiceStatus.Stopped;
        }

        /// <summary>Feeds a position fix; a started service is running from then on.</summary>
        public void Feed(LocationInfo aData)
        {
            lastData = aData;
            m_HasFix = true;
            if (status == LocationServiceStatus.Initializing)
            {
                status = LocationServiceStatus.Running;
            }
        }

        /// <summary>Feeds a failure to find the position.</summary>
        public void FeedFailure()
        {
            if (status != LocationServiceStatus.Stopped)
            {
                status = LocationServiceStatus.Failed;
            }
        }
    }

    public static partial class Input
    {
        private static Touch[] s_Touches = new Touch[0];

        public static LocationService location { get; private set; } = new LocationService();

        public static Touch[] touches
        {
            get { return (Touch[])s_Touches.Clone(); }
        }

        public static int touchCount
        {
            get { return s_Touches.Length; }
        }

        /// <summary>The touches reported from now on, until fed again.</summary>
        public static void SetTouches(params Touch[] aTouches)
        {
            s_Touches = aTouches == null ? new Touch[0] : (Touch[])aTouches.Clone();
        }

        internal static void ResetDevices()
        {
            s_Touches = new Touch[0];
            location = new LocationService();
        }
    }

    #endregion

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
    }

    /// <summary>Reads a local file (file:// address or plain path) at once; any other address is an error.</summary>
    public class WWW
    {
        public WWW(string aUrl)
        {
            url = aUrl;
            string lPath = aUrl ?? "";
            if (lPath.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                lPath = new Uri(lPath).LocalPath;
            }
            else if (lPath.Contains("://"))
            {
                error = "No network: " + aUrl;
            }
            if (error == null)
            {
                try
                {
                    bytes = File.ReadAllBytes(lPath);
                }
                catch (Exception lException)
                {
                    error = lException.Message;
                }
            }
            bytes = bytes ?? new byte[0];
            isDone = true;
        }

        public string url { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }
    }

    #region Android bridge

    /// <summary>A Java object with no Java behind it: it records the calls made on it and keeps its fields.</summary>
    public class AndroidJavaObject
    {
        private readonly Dictionary<string, object> m_Fields = new Dictionary<string, object>();
        private readonly List<KeyValuePair<string, object[]>> m_Calls = new List<KeyValuePair<string, object[]>>();

        public AndroidJavaObject(string aClassName, params object[] aArgs)
        {
            className = aClassName;
        }

        public string className { get; private set; }

        /// <summary>The calls made on it, in order: method name and arguments.</summary>
        public IList<KeyValuePair<string, object[]>> calls
        {
            get { return m_Calls.AsReadOnly(); }
        }

        public void Call(string aMethod, params object[] aArgs)
        {
            m_Calls.Add(new KeyValuePair<string, object[]>(aMethod, aArgs));
        }

        public void Set<T>(string aField, T aValue)
        {
            m_Fields[aField] = aValue;
        }

        /// <summary>The field's value; an unset object field is a bridge object of its own, kept from then on.</summary>
        public T Get<T>(string aField)
        {
            if (!m_Fields.TryGetValue(aField, out object lValue) && typeof(T) == typeof(AndroidJavaObject))
            {
                lValue = new AndroidJavaObject(className + "." + aField);
                m_Fields[aField] = lValue;
            }
            return lValue is T lResult ? lResult : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string aClassName) : base(aClassName)
        {
        }

        public T GetStatic<T>(string aField)
        {
            return Get<T>(aField);
        }
    }

    #endregion

    #region Immediate-mode GUI

    public class GUIStyle
    {
        public bool wordWrap { get; set; }
    }

    public class GUISkin : Object
    {
        public GUIStyle button { get; set; } = new GUIStyle();
        public GUIStyle label { get; set; } = new GUIStyle();
    }

    /// <summary>Draws nothing; a button reports a click only when a test or the start program feeds one.</summary>
    public static class GUI
    {
        private static readonly List<string> s_Clicks = new List<string>();

        public static GUISkin skin { get; set; } = new GUISkin();

        /// <summary>The next GUI.Button with this text reports a click.</summary>
        public static void FeedClick(string aText)
        {
            s_Clicks.Add(aText);
        }

        public static bool Button(Rect aPosition, string aText)
        {
            return s_Clicks.Remove(aText);
        }

        public static void Label(Rect aPosition, string aText)
        {
        }

        internal static void ResetState()
        {
            s_Clicks.Clear();
            skin = new GUISkin();
        }
    }

    #endregion
}
