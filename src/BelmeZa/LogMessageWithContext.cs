/*
 * Bundles a log message with the UnityEngine.Object it concerns, so both pass through log4net as
 * one message object whose text is the message's own.
 */
using UnityEngine;

namespace BelmeZa
{
    public class LogMessageWithContext
    {
        public object       Message { get; set; }

        public Object Context { get; set; }

        public LogMessageWithContext()
        {
        }
        
        public LogMessageWithContext(object aMessage, Object aContext)
        {
            Message = aMessage;
            Context = aContext;
        }

        public override string ToString()
        {
            // A null Message makes this throw NullReferenceException.
            return Message.ToString();
        }
    }
}
