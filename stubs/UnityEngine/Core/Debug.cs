// Stand-in for UnityEngine.Debug (no engine here): logs print to the console and are kept in Debug.Messages for tests (stand-in API).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        // Stand-in API: every message logged since the last EngineLoop.Reset(), in order.
        public static readonly List<(LogType type, string message)> Messages = new List<(LogType type, string message)>();
        // Stand-in API: false silences the console echo (messages are still kept).
        public static bool EchoToConsole { get; set; } = true;

        /// <summary>
        /// The context argument is accepted but never used, so entries carry no link to an object,
        /// unlike Unity's console, where selecting an entry highlights its context object.
        /// </summary>
        static void Write(LogType type, string message, Object context)
        {
            message = message ?? "Null";
            lock (Messages) Messages.Add((type, message));
            if (EchoToConsole)
            {
                string prefix = type == LogType.Log ? "" : "[" + type + "] ";
                Console.WriteLine(prefix + message);
            }
        }

        static string Str(object o) => o == null ? "Null" : Convert.ToString(o, CultureInfo.InvariantCulture);
        static string Fmt(string format, object[] args) => args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);

        public static void Log(object message) => Write(LogType.Log, Str(message), null);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, Fmt(format, args), null);

        public static void LogWarning(object message) => Write(LogType.Warning, Str(message), null);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, Str(message), context);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, Fmt(format, args), null);

        public static void LogError(object message) => Write(LogType.Error, Str(message), null);
        public static void LogError(object message, Object context) => Write(LogType.Error, Str(message), context);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, Fmt(format, args), null);

        public static void LogException(Exception exception) => LogException(exception, null);
        public static void LogException(Exception exception, Object context) => Write(LogType.Exception, exception == null ? "Null" : exception.ToString(), context);

        /// <summary>
        /// Both DrawLine overloads do nothing here, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

}
