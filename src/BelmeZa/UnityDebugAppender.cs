/*
 * Renders each log4net event with its layout and passes it to UnityEngine.Debug, choosing the call
 * by level and adding the context of a LogMessageWithContext message.
 */
using System;
using log4net.Appender;
using log4net.Core;

namespace BelmeZa
{
    /// <summary>
    /// Writes log4net events to the engine's log, at the engine's matching level, with the context
    /// object of a LogMessageWithContext.
    /// </summary>
    public class UnityDebugAppender : AppenderSkeleton
    {
        /// <summary>
        /// Per thread: IsAppending is true only while this appender is inside a Debug call on the
        /// current thread.
        /// </summary>
        [ThreadStatic]
        private static bool s_IsAppending;

        internal static bool IsAppending
        {
            get { return s_IsAppending; }
        }

        protected override bool RequiresLayout
        {
            get { return true; }
        }

        protected override void Append(LoggingEvent aLoggingEvent)
        {
            // Trims the trailing line break a layout may add.
            string lMessage = RenderLoggingEvent(aLoggingEvent).TrimEnd();
            LogMessageWithContext lWithContext = aLoggingEvent.MessageObject as LogMessageWithContext;
            UnityEngine.Object lContext = lWithContext != null ? lWithContext.Context : null;
            s_IsAppending = true;
            try
            {
                // Fatal ranks above Error, so it is logged as an error too.
                if (aLoggingEvent.Level >= Level.Error)
                {
                    UnityEngine.Debug.LogError(lMessage, lContext);
                }
                else if (aLoggingEvent.Level >= Level.Warn)
                {
                    UnityEngine.Debug.LogWarning(lMessage, lContext);
                }
                else
                {
                    UnityEngine.Debug.Log(lMessage, lContext);
                }
            }
            finally
            {
                // Reset even if the Debug call throws.
                s_IsAppending = false;
            }
        }
    }
}
