/*
 * Tells whether a logging event's properties exist, are non-empty, and all hold IFixingRequired
 * values.
 */
using System.Collections;
using log4net.Core;
using log4net.Util;

namespace BelmeZa
{
    public static class LoggingEventExtensions
    {
        public static bool CanFixProperties(this LoggingEvent aLogEvt)
        {
            bool rRetVal = false;
            // Null or empty properties give false, not true. Example: the entries {a: an
            // IFixingRequired value, b: "text"} give false.
            if (null != aLogEvt.Properties && 0 < aLogEvt.Properties.Count)
            {
                rRetVal = true;
                foreach (object kvp in (IEnumerable)aLogEvt.Properties)
                {
                    rRetVal = rRetVal && (((DictionaryEntry)kvp).Value is IFixingRequired);
                }
            }
            return rRetVal;
        }
    }
}
