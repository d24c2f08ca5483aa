// Stand-in for Unity's UnityEngine.Debug, LogType and UnityEngine.Assertions.Assert (the engine is not rebuilt here):
// messages go to the console (errors to stderr) and to Application.logMessageReceived; drawing does nothing.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>Kind of a log message.</summary>
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    /// <summary>Console logging.</summary>
    public static class Debug
    {
        private static readonly object _lock = new object();

        public static void Log(object message) => Write(LogType.Log, message, null);
        public static void Log(object message, Object context) => Write(LogType.Log, message, null);
        public static void LogWarning(object message) => Write(LogType.Warning, message, null);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message, null);
        public static void LogError(object message) => Write(LogType.Error, message, null);
        public static void LogError(object message, Object context) => Write(LogType.Error, message, null);
        public static void LogException(Exception exception) => LogException(exception, null);

        public static void LogException(Exception exception, Object context)
            => Write(LogType.Exception, exception == null ? "null" : exception.GetType().FullName + ": " + exception.Message, exception?.ToString());
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }

        private static void Write(LogType type, object message, string stackTrace)
        {
            string text = message is null ? "Null" : message is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : message.ToString();
            lock (_lock)
            {
                if (type == LogType.Log) Console.Out.WriteLine(text);
                else Console.Error.WriteLine((type == LogType.Warning ? "Warning: " : type == LogType.Log ? "" : type + ": ") + (stackTrace ?? text));
            }
            Application.RaiseLog(text, stackTrace ?? string.Empty, type);
        }
    }
}

namespace UnityEngine.Assertions
{
    /// <summary>Assertions that log (as Unity's do when raiseExceptions is false) or throw.</summary>
    public static class Assert
    {
    }
}
