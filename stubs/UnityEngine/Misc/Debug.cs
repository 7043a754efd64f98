// Stand-in for the Unity engine: Debug and its logger. Messages go to standard output (one line each, with a
// "Warning:"/"Error:"/"Exception:" prefix for those kinds) and to Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
        void Log(LogType logType, object message);
        void LogException(Exception exception);
    }

    public class Logger : ILogger
    {
        static readonly object s_WriteLock = new object();

        public bool logEnabled { get; set; } = true;
        public LogType filterLogType { get; set; } = LogType.Log;

        public bool IsLogTypeAllowed(LogType logType)
        {
            if (!logEnabled) return false;
            if (logType == LogType.Exception) return true;
            if (filterLogType == LogType.Exception) return false;
            return logType <= filterLogType;
        }

        public void Log(LogType logType, object message)
        {
            if (!IsLogTypeAllowed(logType)) return;
            string text = message == null ? "Null" : message.ToString();
            Write(logType, text, "", text);
        }
        public void LogException(Exception exception)
        {
            if (!IsLogTypeAllowed(LogType.Exception) || exception == null) return;
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", exception.ToString());
        }

        static void Write(LogType type, string text, string stackTrace, string printed)
        {
            string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : "Error: ";
            lock (s_WriteLock)
            {
                Console.Out.WriteLine(prefix + printed);
                Console.Out.Flush();
            }
            Application.RaiseLogMessage(text, stackTrace, type);
        }
    }

    public static class Debug
    {
        static readonly ILogger s_Logger = new Logger();
        public static ILogger logger => s_Logger;
        public static bool developerConsoleVisible { get; set; }

        public static void Log(object message) => s_Logger.Log(LogType.Log, message);
        /// <summary>
        /// Here the context object is ignored, as it is in the LogWarning and LogError overloads
        /// below; in Unity it lets the Editor console highlight that object when the message is
        /// selected.
        /// </summary>
        public static void Log(object message, Object context) => s_Logger.Log(LogType.Log, message);
        public static void LogWarning(object message) => s_Logger.Log(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => s_Logger.Log(LogType.Warning, message);
        public static void LogError(object message) => s_Logger.Log(LogType.Error, message);
        public static void LogError(object message, Object context) => s_Logger.Log(LogType.Error, message);
        public static void LogException(Exception exception) => s_Logger.LogException(exception);
    }
}
