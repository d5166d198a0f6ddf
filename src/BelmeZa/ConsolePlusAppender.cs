using System;
using log4net.Appender;
using log4net.Core;

namespace BelmeZa
{
    /// <summary>
    /// Writes log4net events to the process console (standard error, beside the engine's log on
    /// standard output). With FixLocationInfo, each event's caller location is captured before
    /// it is written.
    /// </summary>
    public class ConsolePlusAppender : AppenderSkeleton
    {
        public bool FixLocationInfo { get; set; }

        protected override bool RequiresLayout
        {
            get { return true; }
        }

        protected override void Append(LoggingEvent aLoggingEvent)
        {
            if (FixLocationInfo)
            {
                aLoggingEvent.Fix |= FixFlags.LocationInfo;
            }
            Console.Error.Write(RenderLoggingEvent(aLoggingEvent));
        }
    }
}
