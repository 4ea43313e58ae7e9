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

        public static bool isDebugBuild => true;
        public static bool developerConsoleVisible { get; set; }

        static void Write(LogType type, string message, Object context)
        {
            message = message ?? "Null";
            lock (Messages) Messages.Add((type, message));
            if (EchoToConsole)
            {
                string prefix = type == LogType.Log ? "" : "[" + type + "] ";
                Console.WriteLine(prefix + message);
            }
            Application.RaiseLog(message, type == LogType.Exception ? message : "", type);
        }

        static string Str(object o) => o == null ? "Null" : Convert.ToString(o, CultureInfo.InvariantCulture);
        static string Fmt(string format, object[] args) => args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);

        public static void Log(object message) => Write(LogType.Log, Str(message), null);
        public static void Log(object message, Object context) => Write(LogType.Log, Str(message), context);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, Fmt(format, args), null);
        public static void LogFormat(Object context, string format, params object[] args) => Write(LogType.Log, Fmt(format, args), context);
        public static void LogFormat(LogType logType, LogOption logOptions, Object context, string format, params object[] args) => Write(logType, Fmt(format, args), context);

        public static void LogWarning(object message) => Write(LogType.Warning, Str(message), null);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, Str(message), context);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, Fmt(format, args), null);
        public static void LogWarningFormat(Object context, string format, params object[] args) => Write(LogType.Warning, Fmt(format, args), context);

        public static void LogError(object message) => Write(LogType.Error, Str(message), null);
        public static void LogError(object message, Object context) => Write(LogType.Error, Str(message), context);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, Fmt(format, args), null);
        public static void LogErrorFormat(Object context, string format, params object[] args) => Write(LogType.Error, Fmt(format, args), context);

        public static void LogException(Exception exception) => LogException(exception, null);
        public static void LogException(Exception exception, Object context) => Write(LogType.Exception, exception == null ? "Null" : exception.ToString(), context);

        public static void LogAssertion(object message) => Write(LogType.Assert, Str(message), null);
        public static void LogAssertion(object message, Object context) => Write(LogType.Assert, Str(message), context);
        public static void LogAssertionFormat(string format, params object[] args) => Write(LogType.Assert, Fmt(format, args), null);
        public static void LogAssertionFormat(Object context, string format, params object[] args) => Write(LogType.Assert, Fmt(format, args), context);

        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", null); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, Str(message), null); }
        public static void Assert(bool condition, Object context) { if (!condition) Write(LogType.Assert, "Assertion failed", context); }
        public static void Assert(bool condition, object message, Object context) { if (!condition) Write(LogType.Assert, Str(message), context); }
        public static void Assert(bool condition, string message) { if (!condition) Write(LogType.Assert, message, null); }
        public static void Assert(bool condition, string message, Object context) { if (!condition) Write(LogType.Assert, message, context); }
        public static void AssertFormat(bool condition, string format, params object[] args) { if (!condition) Write(LogType.Assert, Fmt(format, args), null); }

        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
        public static void Break() { }
        public static void ClearDeveloperConsole() { }
    }

    public enum LogOption { None = 0, NoStacktrace = 1 }
}
