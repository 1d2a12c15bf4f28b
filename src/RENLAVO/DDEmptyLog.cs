/*
 * Logging service that writes each event and screen name to DDLog instead of sending it anywhere.
 */
using UnityEngine;
using RENLAVO;

namespace RENLAVO
{
    class DDEmptyLog : IDDLOG
    {
        public DDEmptyLog()
        {
        }

        public void MyAwake()
        {
            DDLog.Log("MyAwake");
        }

        public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
        {
            DDLog.Log("LogEvent", eventCategory, eventAction, eventLabel, value);
        }

        /// <summary>
        /// The single name fills both the category and the action, with an empty label and a value
        /// of 0.
        /// </summary>
        public void LogEvent(string eventName)
        {
            LogEvent(eventName, eventName, string.Empty, 0);
        }

        public void LogScreen(string screenTitle)
        {
            DDLog.Log("LogScreen", screenTitle);
        }
    }
}
