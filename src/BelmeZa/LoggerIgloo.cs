/*
 * Provides an ILogger with five severity levels, each offered with and without a
 * UnityEngine.Object context; the message-only form of every level forwards to its overload with a
 * null object, so the two-argument methods are the single place where each level is handled.
 */
using System;
using UnityEngine;

namespace BelmeZa
{
    public class LoggerIgloo : ILogger
	{
		/// <summary>
		/// Static, so one logger named "Manager" is shared by every instance.
		/// </summary>
		protected static LogWrapper m_Log = Debug.GetLogger("Manager");

        public void Log(string aMessage)
        {
            Log(aMessage, null);
        }

        public void Log(string aMessage, UnityEngine.Object aObject)
        {
        }

        public void Info(string aMessage)
        {
            Info(aMessage, null);
        }

        public void Info(string aMessage, UnityEngine.Object aObject)
        {
        }

        public void Warn(string aMessage)
        {
            Warn(aMessage, null);
        }

        public void Warn(string aMessage, UnityEngine.Object aObject)
        {
        }

        public void Error(string aMessage)
        {
            Error(aMessage, null);
        }

        public void Error(string aMessage, UnityEngine.Object aObject)
        {
        }

        public void Fatal(string aMessage)
        {
            Fatal(aMessage, null);
        }

        public void Fatal(string aMessage, UnityEngine.Object aObject)
        {
        }
    }
}
