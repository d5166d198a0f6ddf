/*
 * Checks that the game's logging front end reaches the engine log. Each message the engine reports
 * is captured as "type:text" through logMessageReceived, which the constructor subscribes to and
 * Dispose removes before the engine reset. The tests cover context objects, logger names in the
 * text, a level set on one logger through log4net, and the mapping between log4net levels and the
 * game's level enums.
 */
using System.Collections.Generic;
using BelmeZa;
using log4net;
using log4net.Core;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LoggingTests : EngineTest
    {
        private readonly List<string> m_Messages = new List<string>();

        public LoggingTests()
        {
            Application.logMessageReceived += OnLog;
        }

        /// <summary>
        /// Unsubscribing here keeps messages from later tests out of this instance's list.
        /// </summary>
        public override void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            base.Dispose();
        }

        private void OnLog(string aCondition, string aStack, LogType aType)
        {
            m_Messages.Add(aType + ":" + aCondition);
        }

        [Fact]
        public void DebugAndLogWrapperReachTheEngineLogWithTheirContext()
        {
            GameObject lContext = new GameObject("Context");

            BelmeZa.Debug.Log("hello", lContext);
            Assert.Same(lContext, UnityEngine.Debug.lastContext);
            // The named wrapper is also given lContext, so lastContext is the same object after
            // the warning too.
            BelmeZa.Debug.GetLogger("Tests.Wrapper").Warn("careful", lContext);

            Assert.Contains(m_Messages, m => m.StartsWith("Log:") && m.Contains("BelmeZa.Debug - hello"));
            Assert.Contains(m_Messages, m => m.StartsWith("Warning:") && m.Contains("Tests.Wrapper - careful"));
            Assert.Same(lContext, UnityEngine.Debug.lastContext);
        }

        [Fact]
        public void ALoggersLevelFiltersWhatReachesTheLog()
        {
            LogWrapper lLog = BelmeZa.Debug.GetLogger("Tests.Filtered");
            ((log4net.Repository.Hierarchy.Logger)LogManager.GetLogger(typeof(BelmeZa.Debug).Assembly, "Tests.Filtered").Logger).Level = Level.Warn;

            // With the logger set to Warn, Info is filtered out and Error still gets through.
            lLog.Info("quiet");
            lLog.Error("loud");

            Assert.False(lLog.IsInfoEnabled);
            Assert.DoesNotContain(m_Messages, m => m.Contains("quiet"));
            Assert.Contains(m_Messages, m => m.StartsWith("Error:") && m.Contains("loud"));
        }

        [Fact]
        public void LevelsMapBothWays()
        {
            // Undefined maps to no level. Level.All has no index, so that lookup throws
            // KeyNotFoundException.
            Assert.Equal(Level.Warn, LevelValues.Warn.ToLevel());
            Assert.Null(LevelValues.Undefined.ToLevel());
            Assert.Equal(LevelIndices.Error, Level.Error.ToLevelIndex());
            Assert.Throws<KeyNotFoundException>(() => Level.All.ToLevelIndex());
        }
    }
}
