// Stand-in for the Unity engine's Debug: the engine's log, written to standard output and handed
// to Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool developerConsoleVisible { get; set; }

        public static bool isDebugBuild
        {
            // Fixed at true; in Unity it is true only in the Editor and in development builds.
            get { return true; }
        }

        public static void Log(object aMessage) { Write(LogType.Log, aMessage, null); }
        public static void Log(object aMessage, Object aContext) { Write(LogType.Log, aMessage, aContext); }
        public static void LogWarning(object aMessage) { Write(LogType.Warning, aMessage, null); }
        public static void LogWarning(object aMessage, Object aContext) { Write(LogType.Warning, aMessage, aContext); }
        public static void LogError(object aMessage) { Write(LogType.Error, aMessage, null); }
        public static void LogError(object aMessage, Object aContext) { Write(LogType.Error, aMessage, aContext); }
        public static void LogException(Exception aException) { LogException(aException, null); }

        public static void LogException(Exception aException, Object aContext)
        {
            Write(LogType.Exception, aException.GetType().Name + ": " + aException.Message, aContext,
                aException.StackTrace ?? "");
        }

        /// <summary>The context object of the last message written, as the console would select it.</summary>
        public static Object lastContext { get; private set; }

        private static void Write(LogType aType, object aMessage, Object aContext, string aStackTrace = "")
        {
            string lText = aMessage == null ? "Null" : aMessage.ToString();
            lastContext = aContext;
            Console.Out.WriteLine(aType == LogType.Log ? lText : aType + ": " + lText);
            Application.Log(lText, aStackTrace, aType);
        }

        /// <summary>
        /// Empty here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 aStart, Vector3 aEnd, Color aColor = default(Color), float aDuration = 0f,
            bool aDepthTest = true)
        {
        }

        public static void DrawRay(Vector3 aStart, Vector3 aDir, Color aColor = default(Color), float aDuration = 0f,
            bool aDepthTest = true)
        {
        }

        /// <summary>
        /// Empty here; Unity pauses the Editor.
        /// </summary>
        public static void Break()
        {
        }

        public static void ClearDeveloperConsole()
        {
        }
    }
}
