/*
 * Exposes Debug, Info, Warn, Error and Fatal calls that all forward to one log4net ILogger taken
 * from a wrapped ILog. Each call passes the wrapper's own type so log4net can look past these
 * frames when it works out the caller location. Each level offers four kinds of overload: a plain
 * message, a message with an exception, format variants that build the text with string.Format
 * before forwarding, and variants that wrap the message and a UnityEngine.Object in a
 * LogMessageWithContext. Logger is set once by the constructor, and every method reads it.
 */
using System;
using log4net;
using log4net.Core;
using UnityEngine;

namespace BelmeZa
{
    public class InternalLogWrapper
    {
        /// <summary>
        /// Passed as the stack boundary type on every Log call, so log4net skips the frames of this
        /// type when finding location info and reports the code that called the wrapper rather than
        /// these forwarding methods.
        /// </summary>
        private static Type mThisType = typeof(InternalLogWrapper);

        /// <summary>
        /// Kept for code inside the assembly that needs the original ILog; none of the logging
        /// methods here read it.
        /// </summary>
        internal ILog Log { get; private set; }
        /// <summary>
        /// Receives every call below, and its private setter fixes it after construction.
        /// </summary>
        internal log4net.Core.ILogger Logger { get; private set; }

        /// <summary>
        /// Blocks parameterless construction, so no instance exists without Logger having been
        /// assigned.
        /// </summary>
        private InternalLogWrapper() {}

        /// <summary>
        /// A null aLog falls back to the logger named "root" from LogManager. The cast on the next
        /// step throws InvalidCastException unless the ILog also implements ILoggerWrapper, as the
        /// loggers LogManager hands out do.
        /// </summary>
        internal InternalLogWrapper(ILog aLog)
        {
            Log = aLog != null ? aLog : LogManager.GetLogger("root");
            Logger = ((ILoggerWrapper)Log).Logger;
        }

        public void Debug(object aMessage)
        {
            // Passing null as the exception logs the message alone, and Logger.Log itself decides
            // whether Debug is enabled for this logger.
            Logger.Log(mThisType, Level.Debug, aMessage, null);
        }

        public void Debug(object aMessage, Exception aException)
        {
            Logger.Log(mThisType, Level.Debug, aMessage, aException);
        }

        /// <summary>
        /// The text is built here, before Logger.Log checks the level, so formatting runs even when
        /// Debug is off. A null aFormat throws ArgumentNullException, and a placeholder with no
        /// matching argument, such as "{1}" with one argument, throws FormatException.
        /// </summary>
        public void DebugFormat(string aFormat, params object[] aArgs)
        {
            Logger.Log(mThisType, Level.Debug, string.Format(aFormat, aArgs), null);
        }

        /// <summary>
        /// The fixed-arity overloads call the matching string.Format overload, so callers with one
        /// to three arguments avoid building a params array.
        /// </summary>
        public void DebugFormat(string aFormat, object aArg0)
        {
            Logger.Log(mThisType, Level.Debug, string.Format(aFormat, aArg0), null);
        }

        public void DebugFormat(string aFormat, object aArg0, object aArg1)
        {
            Logger.Log(mThisType, Level.Debug, string.Format(aFormat, aArg0, aArg1), null);
        }

        public void DebugFormat(string aFormat, object aArg0, object aArg1, object aArg2)
        {
            Logger.Log(mThisType, Level.Debug, string.Format(aFormat, aArg0, aArg1, aArg2), null);
        }

        /// <summary>
        /// aProvider controls culture formatting; with a culture that uses a decimal comma, "{0}"
        /// with 1.5 renders as "1,5".
        /// </summary>
        public void DebugFormat(IFormatProvider aProvider, string aFormat, params object[] aArgs)
        {
            Logger.Log(mThisType, Level.Debug, string.Format(aProvider, aFormat, aArgs), null);
        }

        public void Debug(object aMessage, UnityEngine.Object context)
        {
            // The message is not logged as given but wrapped with the Unity object into a
            // LogMessageWithContext, which becomes the message object handed to log4net.
            Logger.Log(mThisType, Level.Debug, new LogMessageWithContext(aMessage, context), null);
        }

        public void Debug(object aMessage, UnityEngine.Object context, Exception aException)
        {
            // The context travels inside the message object, while the exception goes in log4net's
            // separate exception argument so appenders can render it on their own.
            Logger.Log(mThisType, Level.Debug, new LogMessageWithContext(aMessage, context), aException);
        }

        public void Info(object aMessage)
        {
            Logger.Log(mThisType, Level.Info, aMessage, null);
        }

        public void Info(object aMessage, Exception aException)
        {
            Logger.Log(mThisType, Level.Info, aMessage, aException);
        }

        public void InfoFormat(string aFormat, params object[] aArgs)
        {
            Logger.Log(mThisType, Level.Info, string.Format(aFormat, aArgs), null);
        }

        public void InfoFormat(string aFormat, object aArg0)
        {
            Logger.Log(mThisType, Level.Info, string.Format(aFormat, aArg0), null);
        }

        public void InfoFormat(string aFormat, object aArg0, object aArg1)
        {
            Logger.Log(mThisType, Level.Info, string.Format(aFormat, aArg0, aArg1), null);
        }

        public void InfoFormat(string aFormat, object aArg0, object aArg1, object aArg2)
        {
            Logger.Log(mThisType, Level.Info, string.Format(aFormat, aArg0, aArg1, aArg2), null);
        }

        public void InfoFormat(IFormatProvider aProvider, string aFormat, params object[] aArgs)
        {
            Logger.Log(mThisType, Level.Info, string.Format(aProvider, aFormat, aArgs), null);
        }

        public void Info(object aMessage, UnityEngine.Object context)
        {
            Logger.Log(mThisType, Level.Info, new LogMessageWithContext(aMessage, context), null);
        }

        public void Info(object aMessage, UnityEngine.Object context, Exception aException)
        {
            Logger.Log(mThisType, Level.Info, new LogMessageWithContext(aMessage, context), aException);
        }

        /// <summary>
        /// Same shape as the Debug group, differing only in the Level passed. Any new overload has
        /// to be repeated in all five level groups to keep them matching.
        /// </summary>
        public void Warn(object aMessage)
        {
            Logger.Log(mThisType, Level.Warn, aMessage, null);
        }

        public void Warn(object aMessage, Exception aException)
        {
            Logger.Log(mThisType, Level.Warn, aMessage, aException);
        }

        public void WarnFormat(string aFormat, params object[] aArgs)
        {
            Logger.Log(mThisType, Level.Warn, string.Format(aFormat, aArgs), null);
        }

        public void WarnFormat(string aFormat, object aArg0)
        {
            Logger.Log(mThisType, Level.Warn, string.Format(aFormat, aArg0), null);
        }

        public void WarnFormat(string aFormat, object aArg0, object aArg1)
        {
            Logger.Log(mThisType, Level.Warn, string.Format(aFormat, aArg0, aArg1), null);
        }

        public void WarnFormat(string aFormat, object aArg0, object aArg1, object aArg2)
        {
            Logger.Log(mThisType, Level.Warn, string.Format(aFormat, aArg0, aArg1, aArg2), null);
        }

        public void WarnFormat(IFormatProvider aProvider, string aFormat, params object[] aArgs)
        {
            Logger.Log(mThisType, Level.Warn, string.Format(aProvider, aFormat, aArgs), null);
        }

		public void Warn(object aMessage, UnityEngine.Object context)
        {
            Logger.Log(mThisType, Level.Warn, new LogMessageWithContext(aMessage, context), null);
        }

        public void Warn(object aMessage, UnityEngine.Object context, Exception aException)
        {
            Logger.Log(mThisType, Level.Warn, new LogMessageWithContext(aMessage, context), aException);
        }

        /// <summary>
        /// Error and Fatal go through the same Logger as the lower levels, so whether they are
        /// written depends only on the threshold configured for it.
        /// </summary>
        public void Error(object aMessage)
        {
            Logger.Log(mThisType, Level.Error, aMessage, null);
        }

        public void Error(object aMessage, Exception aException)
        {
            Logger.Log(mThisType, Level.Error, aMessage, aException);
        }

        public void ErrorFormat(string aFormat, params object[] aArgs)
        {
            Logger.Log(mThisType, Level.Error, string.Format(aFormat, aArgs), null);
        }

        public void ErrorFormat(string aFormat, object aArg0)
        {
            Logger.Log(mThisType, Level.Error, string.Format(aFormat, aArg0), null);
        }

        public void ErrorFormat(string aFormat, object aArg0, object aArg1)
        {
            Logger.Log(mThisType, Level.Error, string.Format(aFormat, aArg0, aArg1), null);
        }

        public void ErrorFormat(string aFormat, object aArg0, object aArg1, object aArg2)
        {
            Logger.Log(mThisType, Level.Error, string.Format(aFormat, aArg0, aArg1, aArg2), null);
        }

        public void ErrorFormat(IFormatProvider aProvider, string aFormat, params object[] aArgs)
        {
            Logger.Log(mThisType, Level.Error, string.Format(aProvider, aFormat, aArgs), null);
        }

        public void Error(object aMessage, UnityEngine.Object context)
        {
            Logger.Log(mThisType, Level.Error, new LogMessageWithContext(aMessage, context), null);
        }

        public void Error(object aMessage, UnityEngine.Object context, Exception aException)
        {
            Logger.Log(mThisType, Level.Error, new LogMessageWithContext(aMessage, context), aException);
        }

        public void Fatal(object aMessage)
        {
            Logger.Log(mThisType, Level.Fatal, aMessage, null);
        }

        public void Fatal(object aMessage, Exception aException)
        {
            Logger.Log(mThisType, Level.Fatal, aMessage, aException);
        }

        public void FatalFormat(string aFormat, params object[] aArgs)
        {
            Logger.Log(mThisType, Level.Fatal, string.Format(aFormat, aArgs), null);
        }

        public void FatalFormat(string aFormat, object aArg0)
        {
            Logger.Log(mThisType, Level.Fatal, string.Format(aFormat, aArg0), null);
        }

        public void FatalFormat(string aFormat, object aArg0, object aArg1)
        {
            Logger.Log(mThisType, Level.Fatal, string.Format(aFormat, aArg0, aArg1), null);
        }

        public void FatalFormat(string aFormat, object aArg0, object aArg1, object aArg2)
        {
            Logger.Log(mThisType, Level.Fatal, string.Format(aFormat, aArg0, aArg1, aArg2), null);
        }

        public void FatalFormat(IFormatProvider aProvider, string aFormat, params object[] aArgs)
        {
            Logger.Log(mThisType, Level.Fatal, string.Format(aProvider, aFormat, aArgs), null);
        }

        public void Fatal(object aMessage, UnityEngine.Object context)
        {
            Logger.Log(mThisType, Level.Fatal, new LogMessageWithContext(aMessage, context), null);
        }

        /// <summary>
        /// As in every level group, a null aException is accepted and yields an entry without
        /// exception details.
        /// </summary>
        public void Fatal(object aMessage, UnityEngine.Object context, Exception aException)
        {
            Logger.Log(mThisType, Level.Fatal, new LogMessageWithContext(aMessage, context), aException);
        }
    }
}
