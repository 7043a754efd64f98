/*
 * Logging front end: every public overload forwards to Log with its level, and the format
 * overloads build the string with string.Format first. Log drops any message whose level is
 * numerically above the static logLevel. It then picks the Unity console call from the level and
 * from whether a live context object was given.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace QWLib
{
    /// <summary>
    /// Level-filtered wrapper over the Unity console. Info and NetWork text gets a color tag and is
    /// then printed as the Debug case prints.
    /// </summary>
    public static class QWDebug
    {
        public enum QWLogLevel
        {
            Error = 1,
            Warn  = 2,
            NetWork = 4, 
            Info = 8,
            Debug = 16,
        }

        /// <summary>
        /// Filtering compares the enum values as numbers, not as bit flags: with logLevel Warn (2)
        /// only Error (1) and Warn print, and the default Debug (16) lets all five through.
        /// </summary>
        public static QWLogLevel logLevel = QWLogLevel.Debug;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void NetWork(string msg, UnityEngine.Object obj = null)
        {
            Log(QWLogLevel.NetWork, msg, obj);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void NetWork(string format, params object[] args)
        {
            // The string is formatted before Log checks the level, so a bad format throws
            // FormatException even when the message would be filtered out.
            Log(QWLogLevel.NetWork, string.Format(format, args));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Info(string msg, UnityEngine.Object obj = null)
        {
            Log(QWLogLevel.Info, msg, obj);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Info(string format, params object[] args)
        {
            Log(QWLogLevel.Info, string.Format(format, args));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Debug(string msg, UnityEngine.Object obj = null)
        {
            Log(QWLogLevel.Debug, msg, obj);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Debug(string format, params object[] args)
        {
            Log(QWLogLevel.Debug, string.Format(format, args));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Warn(string msg, UnityEngine.Object obj = null)
        {
            Log(QWLogLevel.Warn, msg, obj);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Warn(string format, params object[] args)
        {
            Log(QWLogLevel.Warn, string.Format(format, args));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Error(string msg, UnityEngine.Object obj = null)
        {
            Log(QWLogLevel.Error, msg, obj);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Error(string format, params object[] args)
        {
            Log(QWLogLevel.Error, string.Format(format, args));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Log(QWLogLevel level, object msg, UnityEngine.Object obj = null)
        {
            // Setting logLevel to a value below Error, such as a cast 0, silences every level.
            if (level > logLevel)
            {
                return;
            }

            // A level with no case here, such as a cast value of 3 that passes the filter, prints
            // nothing.
            switch (level)
            {
                case QWLogLevel.Error:
                    {
                        // A null or destroyed context falls back to the plain overload; a live one
                        // is passed so the Unity console can link the message to that object.
                        if (!obj.IsNullOrDestroyed())
                        {
                            UnityEngine.Debug.LogError(msg, obj);
                        }
                        else
                        {
                            UnityEngine.Debug.LogError(msg);
                        }
                    }
                    break;

                case QWLogLevel.Warn:
                    {
                        if (!obj.IsNullOrDestroyed())
                        {
                            UnityEngine.Debug.LogWarning(msg, obj);
                        }
                        else
                        {
                            UnityEngine.Debug.LogWarning(msg);
                        }
                    }
                    break;

                case QWLogLevel.Debug:
                    {
                        if (!obj.IsNullOrDestroyed())
                        {
                            UnityEngine.Debug.Log(msg, obj);
                        }
                        else
                        {
                            UnityEngine.Debug.Log(msg);
                        }
                    }
                    break;

                case QWLogLevel.Info:
                    {
                        // The console renders this rich-text color tag. The wrapped text is then
                        // printed as the Debug case prints, whatever logLevel says of Debug.
                        msg = string.Format("<color=cyan>{0}</color>", msg);
                    }
                    // C# has no fall-through between switch sections, so goto case hands the
                    // tagged message on.
                    goto case QWLogLevel.Debug;

                case QWLogLevel.NetWork:
                    {
                        // With logLevel NetWork (4), a NetWork call prints in green through
                        // Debug.Log, while Info (8) and direct Debug calls are dropped.
                        msg = string.Format("<color=green>{0}</color>", msg);
                    }
                    goto case QWLogLevel.Debug;
            }
        }
    }
}
