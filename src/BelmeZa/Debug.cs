using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using log4net.Repository;
using System;
using System.Diagnostics;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BelmeZa
{
    public sealed class Debug
    {
        #region Static Constructor

        /// <summary>
        /// This is a Resources-relative path without extension, built from the configurator type
        /// name, e.g. "Configs/UnityEditorConfigurator".
        /// </summary>
        public static readonly string LOG4NET_CONFIG_PATH = "Configs/" + typeof(UnityEditorConfigurator).Name;

        private static readonly Type DECLARING_TYPE = typeof(Debug);

        /// <summary>
        /// At initializer time the field is still null, so the ?? always falls through to
        /// GetLogger. The catch blocks below replace this instance after a fallback setup.
        /// </summary>
        private static log4net.Core.ILogger s_Logger = s_Logger ?? LogManager.GetLogger(typeof(Debug)).Logger;

        /// <summary>
        /// Field initializers run before this body, so s_Logger already holds a logger when
        /// LoadConfig starts. Any first access to a static member of Debug triggers this setup
        /// once.
        /// </summary>
        static Debug()
        {
            // This runs on first use, so a play-mode call loads the resource configuration and an
            // edit-mode call gets the built-in default.
            LoadConfig();
        }

        #endregion

        #region UnityEngine.Debug members

        public static bool developerConsoleVisible
        {
            get { return UnityEngine.Debug.developerConsoleVisible; }
            set { UnityEngine.Debug.developerConsoleVisible = value; }
        }


        public static bool isDebugBuild
        {
            get { return UnityEngine.Debug.isDebugBuild; }
        }

        #endregion

        /// <summary>
        /// This method should initizlize the log4net manager for this assembly with the Unity Engine
        /// specific configurations.
        /// </summary>
        internal static void LoadConfig(UnityEditorConfigurator aConfig)
        {
            // A null configurator goes straight to the default setup, the same as a failed Init.
            if (aConfig != null)
            {
                try
                {
                    aConfig.Init();
                }
                catch (Exception ex)
                {
                    // The default setup only applies if the repository is still unconfigured. If
                    // Init configured it before throwing, that partial configuration stays in
                    // place and only the error below is logged.
                    DefaultLog4NetSetup();
                    // resurrect the s_Logger instance
                    s_Logger = LogManager.GetLogger(typeof(Debug)).Logger;
                    // usually in this case we can't properly handle the error in Unity any more than just
                    // spitting out the error message and never getting any of the other log messages
                    s_Logger.Log(DECLARING_TYPE, Level.Log4Net_Debug,
                        "UnityEditorConfigurator.Init() has failed. See Unity's editor.log for details.", ex);
                }
            }
            else
            {
                DefaultLog4NetSetup();
            }
        }

        /// <summary>
        /// This method should initizlize the log4net manager for this assembly with the Unity Engine
        /// specific configurations.
        /// </summary>
        private static void LoadConfig()
        {
            UnityEditorConfigurator lConfig = null;
            // Resources are loaded only in play mode. Outside play mode lConfig stays null and the
            // default setup is used.
            if (Application.isPlaying)
            {
                // 1. Try to load the configuration data from disk, but only during play mode
                lConfig = Resources.Load<UnityEditorConfigurator>(LOG4NET_CONFIG_PATH);
            }

            // 2. Validate if the loaded configuration if valid
            if (lConfig != null)
            {
                try
                {
    
                    // 3. If our manager does contain a valid configuration, then set that
                    //    configuration AND reset the s_Logger instance
                    lConfig.Init();
                }
                catch (Exception ex)
                {
                    // The default setup only applies if the repository is still unconfigured. A
                    // partial configuration left by a throwing Init is kept.
                    DefaultLog4NetSetup();
                    // resurrect the s_Logger instance
                    s_Logger = LogManager.GetLogger(typeof(Debug)).Logger;
                    // This path logs at Severe, while the internal overload logs the same failure
                    // at Log4Net_Debug, so appender thresholds can filter the two differently.
                    s_Logger.Log(DECLARING_TYPE, Level.Severe,
                        "UnityEditorConfigurator.Init() has failed. See Unity's editor.log for details.", ex);
                }
            }
            else
            {
                // 4. Clearly the configuration is not valid, thus we need to provide a sane
                //    default log4net configuration
                DefaultLog4NetSetup();
            }
        }


        private static void DefaultLog4NetSetup()
        {
            // This is the default repository for the calling assembly, the same one
            // LogManager.GetLogger(typeof(Debug)) resolves against.
            ILoggerRepository lRepository = LogManager.GetRepository();

            // 1. Find out if our default repository has been configured yet, and if not
            //    initialize it accordingly
            if (!lRepository.Configured)
            {
                var lLayout = new PatternLayout
                {
                    ConversionPattern = "* %-4timestamp [%thread] %-5level %logger - %message%newline"
                };
                // Layouts and appenders must be activated before use. log4net does not do this for
                // objects built in code.
                lLayout.ActivateOptions();

                // 2. Create and setup a default UnityDebugAppender
                var lUnityDebugAppender = new UnityDebugAppender
                {
                    Name = "DefaultUnityDebugAppender",
                    Threshold = Level.All,
                    Layout = lLayout,
                };
                lUnityDebugAppender.ActivateOptions();

    
                // 4. Create the layout for the default ConsolePlusAppender
                var lLayout2 = new PatternLayout
                {
                    ConversionPattern = "* %-4timestamp [%thread] %-5level %logger - %message%newline"
                };
                // Each appender gets its own layout instance, so their layout options can later
                // differ without affecting each other.
                lLayout2.ActivateOptions();

                // 2. Create and setup a default ConsolePlusAppender
                var lConsolePlusAppender = new ConsolePlusAppender
                {
                    Name = "DefaultConsolePlusAppender",
                    Threshold = Level.All,
                    Layout = lLayout2,
                    FixLocationInfo = true,
                };
                lConsolePlusAppender.ActivateOptions();

                // 3. Make the new configuration effective on our LogManager
                BasicConfigurator.Configure(lUnityDebugAppender,lConsolePlusAppender);

                // This is logged after Configure so that the message reaches the two new
                // appenders.
                s_Logger.Log(DECLARING_TYPE, Level.Info, "Using default log4net configuration.", null);
            }
        }

        // sa. http://docs.unity3d.com/ScriptReference/Debug.DrawLine.html

        #region UnityEngine.Debug members

        [Conditional("LOG_INFO"), Conditional("LOG_ALL"), Conditional("LOG_DEBUG")]
        public static void DrawLine(Vector3 aStart, Vector3 aEnd, Color aColor, float aDuration, bool aDepthTest)
        {
            // Conditional attributes remove the call, including evaluation of its arguments,
            // unless the caller's build defines one of the listed symbols. Without any LOG_
            // symbol, drawing and logging calls vanish from call sites.
            UnityEngine.Debug.DrawLine(aStart, aEnd, aColor, aDuration, aDepthTest);
        }


        [Conditional("LOG_DEBUG"), Conditional("LOG_ALL"), Conditional("LOG_INFO")]
        public static void DrawLine(Vector3 aStart, Vector3 aEnd, Color aColor, float aDuration)
        {
            UnityEngine.Debug.DrawLine(aStart, aEnd, aColor, aDuration);
        }


        [Conditional("LOG_ALL"), Conditional("LOG_INFO"), Conditional("LOG_DEBUG")]
        public static void DrawLine(Vector3 aStart, Vector3 aEnd, Color aColor)
        {
            UnityEngine.Debug.DrawLine(aStart, aEnd, aColor);
        }


        [Conditional("LOG_ALL"), Conditional("LOG_DEBUG"), Conditional("LOG_INFO")]
        public static void DrawLine(Vector3 aStart, Vector3 aEnd)
        {
            UnityEngine.Debug.DrawLine(aStart, aEnd);
        }


        [Conditional("LOG_DEBUG"), Conditional("LOG_ALL"), Conditional("LOG_INFO")]
        public static void DrawRay(Vector3 aStart, Vector3 aDir, Color aColor, float aDuration)
        {
            UnityEngine.Debug.DrawRay(aStart, aDir, aColor, aDuration);
        }


        [Conditional("LOG_INFO"), Conditional("LOG_ALL"), Conditional("LOG_DEBUG")]
        public static void DrawRay(Vector3 aStart, Vector3 aDir, Color aColor)
        {
            UnityEngine.Debug.DrawRay(aStart, aDir, aColor);
        }


        [Conditional("LOG_ALL"), Conditional("LOG_INFO"), Conditional("LOG_DEBUG")]
        public static void DrawRay(Vector3 aStart, Vector3 aDir)
        {
            UnityEngine.Debug.DrawRay(aStart, aDir);
        }


        [Conditional("LOG_INFO"), Conditional("LOG_DEBUG"), Conditional("LOG_ALL")]
        public static void DrawRay(Vector3 aStart, Vector3 aDir, Color aColor, float aDuration, bool aDepthTest)
        {
            UnityEngine.Debug.DrawRay(aStart, aDir, aColor, aDuration, aDepthTest);
        }


        [Conditional("LOG_ALL"), Conditional("LOG_INFO"), Conditional("LOG_DEBUG")]
        public static void Log(object aMessage)
        {
            // DECLARING_TYPE is passed so log4net's location info skips this wrapper and reports
            // the caller's frame. The message is logged at Debug level but is compiled in under
            // LOG_INFO as well.
            s_Logger.Log(DECLARING_TYPE, Level.Debug, aMessage, null);
        }


        [Conditional("LOG_DEBUG"), Conditional("LOG_ALL"), Conditional("LOG_INFO")]
        public static void Log(object aMessage, Object aContext)
        {
            // The Unity context object travels inside the message wrapper, because log4net's Log
            // call has no context parameter.
            s_Logger.Log(DECLARING_TYPE, Level.Debug, new LogMessageWithContext(aMessage, aContext), null);
        }


        [Conditional("LOG_ERROR"), Conditional("LOG_FATAL"), Conditional("LOG_INFO"), Conditional("LOG_WARN"),
         Conditional("LOG_DEBUG"), Conditional("LOG_ALL")]
        public static void LogException(Exception aException)
        {
            // A null aException throws a NullReferenceException here, before anything is logged.
            // The exception is passed separately so appenders can render its stack trace.
            s_Logger.Log(DECLARING_TYPE, Level.Error, aException.Message, aException);
        }


        [Conditional("LOG_WARN"), Conditional("LOG_ERROR"), Conditional("LOG_INFO"), Conditional("LOG_FATAL"),
         Conditional("LOG_DEBUG"), Conditional("LOG_ALL")]
        public static void LogException(Exception aException, Object aContext)
        {
            // A null aException throws here as well. The message is taken from the exception, and
            // the exception itself goes along as the thrown object.
            s_Logger.Log(DECLARING_TYPE, Level.Error, new LogMessageWithContext(aException.Message, aContext),
                aException);
        }


        [Conditional("LOG_INFO"), Conditional("LOG_WARN"), Conditional("LOG_DEBUG"), Conditional("LOG_ALL")]
        public static void LogWarning(object aMessage)
        {
            // LogWarning is compiled in for INFO, WARN, DEBUG and ALL, but not for LOG_ERROR or
            // LOG_FATAL alone.
            s_Logger.Log(DECLARING_TYPE, Level.Warn, aMessage, null);
        }


        [Conditional("LOG_INFO"), Conditional("LOG_ALL"), Conditional("LOG_WARN"), Conditional("LOG_DEBUG")]
        public static void LogWarning(object aMessage, Object aContext)
        {
            s_Logger.Log(DECLARING_TYPE, Level.Warn, new LogMessageWithContext(aMessage, aContext), null);
        }


        [Conditional("LOG_ERROR"), Conditional("LOG_FATAL"), Conditional("LOG_INFO"), Conditional("LOG_WARN"),
         Conditional("LOG_DEBUG"), Conditional("LOG_ALL")]
        public static void LogError(object aMessage)
        {
            // LogError is compiled in under every LOG_ level symbol.
            s_Logger.Log(DECLARING_TYPE, Level.Error, aMessage, null);
        }


        [Conditional("LOG_ERROR"), Conditional("LOG_WARN"), Conditional("LOG_FATAL"), Conditional("LOG_INFO"),
         Conditional("LOG_DEBUG"), Conditional("LOG_ALL")]
        public static void LogError(object aMessage, Object aContext)
        {
            s_Logger.Log(DECLARING_TYPE, Level.Error, new LogMessageWithContext(aMessage, aContext), null);
        }


        [Conditional("LOG_DEBUG"), Conditional("LOG_ALL"), Conditional("LOG_INFO")]
        public static void Break()
        {
            // Break is compiled in only with LOG_DEBUG, LOG_ALL or LOG_INFO. In other builds the
            // pause point disappears.
            UnityEngine.Debug.Break();
        }


        [Conditional("LOG_INFO"), Conditional("LOG_DEBUG"), Conditional("LOG_ALL")]
        public static void ClearDeveloperConsole()
        {
            UnityEngine.Debug.ClearDeveloperConsole();
        }


        [Obsolete("Starting at Unity v4.5.5, This call is no longer necessary.")]
        public static void StartListeningToUnityNativeMessages()
        {
            UnityEditorConfigurator.StartListeningToUnityNativeMessages();
        }

        #endregion Log4Net Debug interface methods

        #region BelmeZa Public Custom Debug Methods Interface

        /// <summary>
        /// Customized method for BelmeZa
        /// </summary>
        /// <param name="aName">The logger name to get an instance for.</param>
        public static LogWrapper GetLogger(string aName)
        {
            // Each call allocates a new wrapper. log4net returns the same underlying logger for
            // the same name and repository, so wrappers for one name share level and appenders.
            return new LogWrapper(LogManager.GetLogger(aName));
        }

        /// <summary>
        /// Customized method for BelmeZa
        /// </summary>
        /// <param name="aRepository">
        /// The repository to lookup the <see cref="T:log4net.Core.ILogger" /> instance from.
        /// </param>
        /// <param name="aName">The logger name to get an instance for.</param>
        public static LogWrapper GetLogger(string aRepository, string aName)
        {
            // The named repository must already exist in log4net, otherwise the lookup fails
            // inside LogManager.
            return new LogWrapper(LogManager.GetLogger(aRepository, aName));
        }

        /// <summary>
        /// Customized method for BelmeZa
        /// </summary>
        /// <param name="aRepositoryAssembly">Assembly to use to lookup the repository.</param>
        /// <param name="aName">The logger name to get an instance for.</param>
        public static LogWrapper GetLogger(Assembly aRepositoryAssembly, string aName)
        {
            return new LogWrapper(LogManager.GetLogger(aRepositoryAssembly, aName));
        }

        /// <summary>
        /// Customized method for BelmeZa
        /// </summary>
        /// <param name="aType"> The type to use as the logger name.</param>
        public static LogWrapper GetLogger(Type aType)
        {
            // The logger name comes from the type's full name, as log4net defines it for type
            // lookups.
            return new LogWrapper(LogManager.GetLogger(aType));
        }

        /// <summary>
        /// Customized method for BelmeZa
        /// </summary>
        /// <param name="aRepository">
        /// The repository to lookup the <see cref="T:log4net.Core.ILogger" /> instance from.
        /// </param>
        /// <param name="aType"> The type to use as the logger name.</param>
        public static LogWrapper GetLogger(string aRepository, Type aType)
        {
            return new LogWrapper(LogManager.GetLogger(aRepository, aType));
        }

        /// <summary>
        /// Customized method for BelmeZa
        /// </summary>
        /// <param name="aRepositoryAssembly">Assembly to use to lookup the repository.</param>
        /// <param name="aType">The type to use as the logger name.</param>
        public static LogWrapper GetLogger(Assembly aRepositoryAssembly, Type aType)
        {
            return new LogWrapper(LogManager.GetLogger(aRepositoryAssembly, aType));
        }

        #endregion

        #region BelmeZa Internal Custom Debug Methods Interface

        /// <summary>
        /// Customized method for Belmeza
        /// </summary>
        /// <param name="aName">The logger name to get an instance for.</param>
        internal static InternalLogWrapper GetInternalLogger(string aName)
        {
            // This does the same lookups as GetLogger, but wraps the result in InternalLogWrapper
            // for use inside this assembly.
            return new InternalLogWrapper(LogManager.GetLogger(aName));
        }

        /// <summary>
        /// Customized method for Belmeza
        /// </summary>
        /// <param name="aRepository">
        /// The repository to lookup the <see cref="T:log4net.Core.ILogger" /> instance from.
        /// </param>
        /// <param name="aName">The logger name to get an instance for.</param>
        internal static InternalLogWrapper GetInternalLogger(string aRepository, string aName)
        {
            return new InternalLogWrapper(LogManager.GetLogger(aRepository, aName));
        }

        /// <summary>
        /// Customized method for Belmeza
        /// </summary>
        /// <param name="aRepositoryAssembly">Assembly to use to lookup the repository.</param>
        /// <param name="aName">The logger name to get an instance for.</param>
        internal static InternalLogWrapper GetInternalLogger(Assembly aRepositoryAssembly, string aName)
        {
            return new InternalLogWrapper(LogManager.GetLogger(aRepositoryAssembly, aName));
        }

        /// <summary>
        /// Customized method for Belmeza
        /// </summary>
        /// <param name="aType"> The type to use as the logger name.</param>
        internal static InternalLogWrapper GetInternalLogger(Type aType)
        {
            return new InternalLogWrapper(LogManager.GetLogger(aType));
        }

        /// <summary>
        /// Customized method for Belmeza
        /// </summary>
        /// <param name="aRepository">
        /// The repository to lookup the <see cref="T:log4net.Core.ILogger" /> instance from.
        /// </param>
        /// <param name="aType"> The type to use as the logger name.</param>
        internal static InternalLogWrapper GetInternalLogger(string aRepository, Type aType)
        {
            return new InternalLogWrapper(LogManager.GetLogger(aRepository, aType));
        }

        /// <summary>
        /// Customized method for Belmeza
        /// </summary>
        /// <param name="aRepositoryAssembly">Assembly to use to lookup the repository.</param>
        /// <param name="aType">The type to use as the logger name.</param>
        internal static InternalLogWrapper GetInternalLogger(Assembly aRepositoryAssembly, Type aType)
        {
            return new InternalLogWrapper(LogManager.GetLogger(aRepositoryAssembly, aType));
        }

        #endregion

        #region BelmeZa Private Custom Debug Methods Interface



        /// <summary>
        /// This builds "Assembly.Type[.Name]". For example, type Player in assembly Game with aName
        /// "Input" gives "Game.Player.Input". A null or empty aName gives "Game.Player".
        /// </summary>
        internal static string GenerateLoggerName(Type aType, string aName = "")
        {
            string lRVal;

            try
            {
                // aType.Name is the short name without namespace, so two types with the same name
                // in one assembly map to the same logger name.
                lRVal = aType.Assembly.GetName().Name + "." + aType.Name;
            }
            catch
            {
                // this might happen on WebGL null assembly
                lRVal = aType.Name;
            }

            // The separator dot is added only for a non-empty aName, so a default call never ends
            // with a trailing dot.
            return (lRVal + (String.IsNullOrEmpty(aName) ? "" : ("." + aName)));
        }

        #endregion BelmeZa Private Custom Debug Methods Interface
    }
}
