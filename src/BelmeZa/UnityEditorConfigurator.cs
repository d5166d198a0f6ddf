using System.Xml;
using log4net;
using log4net.Config;
using UnityEngine;

namespace BelmeZa
{
    /// <summary>
    /// The log4net configuration asset, loaded from Resources/Configs/UnityEditorConfigurator: its
    /// XML text configures the default repository.
    /// </summary>
    public class UnityEditorConfigurator : ScriptableObject
    {
        [SerializeField]
        private string m_Log4NetConfig;

        public void Init()
        {
            XmlDocument lDocument = new XmlDocument();
            lDocument.LoadXml(m_Log4NetConfig);
            XmlConfigurator.Configure(LogManager.GetRepository(typeof(Debug).Assembly), lDocument.DocumentElement);
        }

        /// <summary>
        /// Forwards the engine's own log messages to the log4net logger "Unity". Messages that
        /// UnityDebugAppender writes to the engine are not sent back.
        /// </summary>
        public static void StartListeningToUnityNativeMessages()
        {
            Application.logMessageReceived -= OnUnityLogMessage;
            Application.logMessageReceived += OnUnityLogMessage;
        }

        private static void OnUnityLogMessage(string aCondition, string aStackTrace, LogType aType)
        {
            if (UnityDebugAppender.IsAppending)
            {
                return;
            }
            ILog lLog = LogManager.GetLogger(typeof(Debug).Assembly, "Unity");
            switch (aType)
            {
                case LogType.Error:
                case LogType.Assert:
                case LogType.Exception:
                    lLog.Error(aCondition);
                    break;
                case LogType.Warning:
                    lLog.Warn(aCondition);
                    break;
                default:
                    lLog.Info(aCondition);
                    break;
            }
        }
    }
}
