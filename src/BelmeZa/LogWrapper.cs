/*
 * Wraps a log4net ILog and forwards each call straight to its underlying ILogger, with a fixed
 * level and with CallerStackBoundaryDeclaringType as the stack boundary. Every level method has
 * Conditional attributes, so the compiler keeps a call only if the calling code defines one of
 * that level's LOG_ symbols, and higher levels accept more symbols. Format overloads build the
 * text with string.Format before the call. Overloads taking a UnityEngine.Object pack message and
 * context into a LogMessageWithContext. The Is*Enabled properties query the ILog's runtime level
 * and are always compiled.
 */
using System;
using System.Diagnostics;
using log4net;
using UnityEngine;
using Object = System.Object;

namespace BelmeZa
{
	public class LogWrapper
	{
		/// <summary>
		/// Assigned once in the public constructor; only the Is*Enabled properties read it, while
		/// every logging call goes through mLogger.
		/// </summary>
		private readonly ILog mLog;
		internal ILog Log {
			get { return mLog; }
		}
        
		/// <summary>
		/// Taken once from mLog, because ILogger.Log accepts a boundary type, level and exception
		/// per call, which the ILog level methods do not.
		/// </summary>
		private readonly log4net.Core.ILogger mLogger;
		internal log4net.Core.ILogger Logger {
			get { return mLogger; }
		}
        
		/// <summary>
		/// log4net walks the call stack, skips the run of frames whose method belongs to this type,
		/// and takes the next frame as the caller for location info such as class, method, file and
		/// line. The default suits code that calls LogWrapper directly; a type that wraps
		/// LogWrapper again must put its own type here, or location info will point into that outer
		/// wrapper. It is read on every call, so a change applies to all later calls.
		/// </summary>
		public Type CallerStackBoundaryDeclaringType { get; set; } = typeof(LogWrapper);
		
		/// <summary>
		/// Hidden so that no instance can exist without a logger, since mLog and mLogger are only
		/// assigned in the public constructor.
		/// </summary>
		private LogWrapper() {}
        
		/// <summary>
		/// A null aLog falls back to the log4net logger named "root". The cast below throws
		/// InvalidCastException for any ILog that does not implement log4net.Core.ILoggerWrapper,
		/// and then no wrapper is built.
		/// </summary>
		public LogWrapper(ILog aLog)
		{
			mLog = aLog ?? LogManager.GetLogger("root");
			mLogger = ((log4net.Core.ILoggerWrapper) mLog).Logger;
		}
        
		/// <summary>
		/// The compiler keeps this call only when the calling code is built with LOG_DEBUG or
		/// LOG_ALL. Otherwise the call and its argument expressions are removed, so nothing is
		/// evaluated. Debug is the lowest level here, so it has the fewest symbols. At run time
		/// log4net still compares Debug with the logger's effective level before writing anything.
		/// </summary>
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void Debug(Object aMessage)
		{
			// The message object is passed unchanged for log4net to render, and a null exception
			// means the event carries none.
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Debug, aMessage, null);
		}
        
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void Debug(Object aMessage, Exception aException)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Debug, aMessage, aException);
		}
        
		/// <summary>
		/// string.Format runs here, before log4net checks whether Debug is enabled, so the
		/// formatting cost is paid even for events that are then dropped. A null format throws
		/// ArgumentNullException, and a placeholder index beyond the arguments throws
		/// FormatException; both surface from this call.
		/// </summary>
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void DebugFormat(string aFormat, params Object[] aArgs)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Debug, string.Format(aFormat, aArgs), null);
		}
        
		/// <summary>
		/// The fixed-arity overloads let one, two or three arguments bind without the caller
		/// building a params array, and they give the same text as the params form.
		/// </summary>
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void DebugFormat(string aFormat, Object aArg0)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Debug, string.Format(aFormat, aArg0), null);
		}
        
		/// <summary>
		/// Example: DebugFormat("{0} of {1}", 3, 5) binds to this overload and logs the string "3
		/// of 5".
		/// </summary>
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void DebugFormat(string aFormat, Object aArg0, Object aArg1)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Debug, string.Format(aFormat, aArg0, aArg1), null);
		}
        
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void DebugFormat(string aFormat, Object aArg0, Object aArg1, Object aArg2)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Debug, string.Format(aFormat, aArg0, aArg1, aArg2), null);
		}
        
		/// <summary>
		/// aProvider controls culture-dependent formatting of the arguments. For example, with
		/// CultureInfo.InvariantCulture, "{0:N1}" applied to 1234.5 gives "1,234.5" whatever the
		/// current culture is.
		/// </summary>
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void DebugFormat(IFormatProvider aProvider, string aFormat, params Object[] aArgs)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Debug, string.Format(aProvider, aFormat, aArgs), null);
		}
        
		/// <summary>
		/// The event's message object becomes a LogMessageWithContext holding aMessage and
		/// aContext, not aMessage itself. Appenders can take the Unity object from it, and its text
		/// depends on the renderer mapped for that type; LogMessageWithContextRenderer writes only
		/// Message.
		/// </summary>
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void Debug(Object aMessage, UnityEngine.Object aContext)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Debug, new LogMessageWithContext(aMessage, aContext), null);
		}
        
		/// <summary>
		/// The wrapping is the same, but aException is attached to the event next to the wrapper,
		/// not inside it.
		/// </summary>
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void Debug(Object aMessage, UnityEngine.Object aContext, Exception aException)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Debug, new LogMessageWithContext(aMessage, aContext), aException);
		}

		/// <summary>
		/// This adds LOG_INFO to the Debug symbols, so a build that defines only LOG_INFO keeps
		/// Info and every higher level but removes all Debug calls.
		/// </summary>
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void Info(Object aMessage)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Info, aMessage, null);
		}
		
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void Info(Object aMessage, Exception aException)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Info, aMessage, aException);
		}
		
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void InfoFormat(string aFormat, params Object[] aArgs)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Info, string.Format(aFormat, aArgs), null);
		}

		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void InfoFormat(string aFormat, Object aArg0)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Info, string.Format(aFormat, aArg0), null);
		}

		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void InfoFormat(string aFormat, Object aArg0, Object aArg1)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Info, string.Format(aFormat, aArg0, aArg1), null);
		}

		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void InfoFormat(string aFormat, Object aArg0, Object aArg1, Object aArg2)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Info, string.Format(aFormat, aArg0, aArg1, aArg2), null);
		}

		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void InfoFormat(IFormatProvider aProvider, string aFormat, params Object[] aArgs)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Info, string.Format(aProvider, aFormat, aArgs), null);
		}

		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void Info(Object aMessage, UnityEngine.Object aContext)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Info, new LogMessageWithContext(aMessage, aContext), null);
		}
        
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void Info(Object aMessage, UnityEngine.Object aContext, Exception aException)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Info, new LogMessageWithContext(aMessage, aContext), aException);
		}

		/// <summary>
		/// LOG_WARN joins the set here, so a build that defines only LOG_WARN keeps the Warn, Error
		/// and Fatal calls.
		/// </summary>
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void Warn(Object aMessage)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Warn, aMessage, null);
		}

		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void Warn(Object aMessage, Exception aException)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Warn, aMessage, aException);
		}

		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void WarnFormat(string aFormat, params Object[] aArgs)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Warn, string.Format(aFormat, aArgs), null);
		}

		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void WarnFormat(string aFormat, Object aArg0)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Warn, string.Format(aFormat, aArg0), null);
		}

		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void WarnFormat(string aFormat, Object aArg0, Object aArg1)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Warn, string.Format(aFormat, aArg0, aArg1), null);
		}

		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void WarnFormat(string aFormat, Object aArg0, Object aArg1, Object aArg2)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Warn, string.Format(aFormat, aArg0, aArg1, aArg2), null);
		}

		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void WarnFormat(IFormatProvider aProvider, string aFormat, params Object[] aArgs)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Warn, string.Format(aProvider, aFormat, aArgs), null);
		}
		
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void Warn(Object aMessage, UnityEngine.Object aContext)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Warn, new LogMessageWithContext(aMessage, aContext), null);
		}
        
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void Warn(Object aMessage, UnityEngine.Object aContext, Exception aException)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Warn, new LogMessageWithContext(aMessage, aContext), aException);
		}

		/// <summary>
		/// Error accepts five symbols, so of the six LOG_ symbols only LOG_FATAL, defined alone,
		/// removes Error calls.
		/// </summary>
		[Conditional(conditionString: "LOG_ERROR")]
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void Error(Object aMessage)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Error, aMessage, null);
		}
        
		[Conditional(conditionString: "LOG_ERROR")]
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void Error(Object aMessage, Exception aException)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Error, aMessage, aException);
		}
		
		[Conditional(conditionString: "LOG_ERROR")]
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void ErrorFormat(string aFormat, params Object[] aArgs)
		{
			// A single null argument binds to this overload as a null array rather than to the
			// one-argument form, and string.Format then throws ArgumentNullException. Casting it
			// to object selects the one-argument form, where null is formatted as an empty string.
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Error, string.Format(aFormat, aArgs), null);
		}

		[Conditional(conditionString: "LOG_ERROR")]
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void ErrorFormat(string aFormat, Object aArg0)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Error, string.Format(aFormat, aArg0), null);
		}

		[Conditional(conditionString: "LOG_ERROR")]
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void ErrorFormat(string aFormat, Object aArg0, Object aArg1)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Error, string.Format(aFormat, aArg0, aArg1), null);
		}

		[Conditional(conditionString: "LOG_ERROR")]
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void ErrorFormat(string aFormat, Object aArg0, Object aArg1, Object aArg2)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Error, string.Format(aFormat, aArg0, aArg1, aArg2), null);
		}

		[Conditional(conditionString: "LOG_ERROR")]
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void ErrorFormat(IFormatProvider aProvider, string aFormat, params Object[] aArgs)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Error, string.Format(aProvider, aFormat, aArgs), null);
		}

		[Conditional(conditionString: "LOG_ERROR")]
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void Error(Object aMessage, UnityEngine.Object aContext)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Error, new LogMessageWithContext(aMessage, aContext), null);
		}

		[Conditional(conditionString: "LOG_ERROR")]
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void Error(Object aMessage, UnityEngine.Object aContext, Exception aException)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Error, new LogMessageWithContext(aMessage, aContext), aException);
		}

		/// <summary>
		/// Fatal lists all six symbols, so any one of them keeps the call; only a build that
		/// defines none of them removes Fatal calls.
		/// </summary>
		[Conditional(conditionString: "LOG_FATAL")]
		[Conditional(conditionString: "LOG_ERROR")]
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void Fatal(Object aMessage)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Fatal, aMessage, null);
		}
        
		[Conditional(conditionString: "LOG_FATAL")]
		[Conditional(conditionString: "LOG_ERROR")]
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void Fatal(Object aMessage, Exception aException)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Fatal, aMessage, aException);
		}
		
		[Conditional(conditionString: "LOG_FATAL")]
		[Conditional(conditionString: "LOG_ERROR")]
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void FatalFormat(string aFormat, params Object[] aArgs)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Fatal, string.Format(aFormat, aArgs), null);
		}

		[Conditional(conditionString: "LOG_FATAL")]
		[Conditional(conditionString: "LOG_ERROR")]
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void FatalFormat(string aFormat, Object aArg0)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Fatal, string.Format(aFormat, aArg0), null);
		}

		[Conditional(conditionString: "LOG_FATAL")]
		[Conditional(conditionString: "LOG_ERROR")]
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void FatalFormat(string aFormat, Object aArg0, Object aArg1)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Fatal, string.Format(aFormat, aArg0, aArg1), null);
		}

		[Conditional(conditionString: "LOG_FATAL")]
		[Conditional(conditionString: "LOG_ERROR")]
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void FatalFormat(string aFormat, Object aArg0, Object aArg1, Object aArg2)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Fatal, string.Format(aFormat, aArg0, aArg1, aArg2), null);
		}

		/// <summary>
		/// A null aProvider makes string.Format use the current culture, as the overloads without a
		/// provider do.
		/// </summary>
		[Conditional(conditionString: "LOG_FATAL")]
		[Conditional(conditionString: "LOG_ERROR")]
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void FatalFormat(IFormatProvider aProvider, string aFormat, params Object[] aArgs)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Fatal, string.Format(aProvider, aFormat, aArgs), null);
		}

		[Conditional(conditionString: "LOG_FATAL")]
		[Conditional(conditionString: "LOG_ERROR")]
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void Fatal(Object aMessage, UnityEngine.Object aContext)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Fatal, new LogMessageWithContext(aMessage, aContext), null);
		}

		[Conditional(conditionString: "LOG_FATAL")]
		[Conditional(conditionString: "LOG_ERROR")]
		[Conditional(conditionString: "LOG_WARN")]
		[Conditional(conditionString: "LOG_INFO")]
		[Conditional(conditionString: "LOG_DEBUG")]
		[Conditional(conditionString: "LOG_ALL")]
		public void Fatal(Object aMessage, UnityEngine.Object aContext, Exception aException)
		{
			mLogger.Log(CallerStackBoundaryDeclaringType, log4net.Core.Level.Fatal, new LogMessageWithContext(aMessage, aContext), aException);
		}
		
		/// <summary>
		/// This reads the logger's effective level at run time through mLog and is not conditional,
		/// so it still compiles and answers correctly in builds that remove the Debug methods. It
		/// can guard costly message building, since the Format overloads format before log4net
		/// checks the level.
		/// </summary>
		public bool IsDebugEnabled
		{
			get { return mLog.IsDebugEnabled; }
		}

		public bool IsInfoEnabled
		{
			get { return mLog.IsInfoEnabled; }
		}
		
		public bool IsWarnEnabled
		{
			get { return mLog.IsWarnEnabled; }
		}

		public bool IsErrorEnabled
		{
			get { return mLog.IsErrorEnabled; }
		}

		public bool IsFatalEnabled
		{
			get { return mLog.IsFatalEnabled; }
		}
	}
}
