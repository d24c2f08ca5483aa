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

        public static bool isDebugBuild => false;
        public static bool developerConsoleVisible { get; set; }

        public static void Log(object message) => Write(LogType.Log, message, null);
        public static void Log(object message, Object context) => Write(LogType.Log, message, null);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, Format(format, args), null);
        public static void LogFormat(Object context, string format, params object[] args) => Write(LogType.Log, Format(format, args), null);
        public static void LogWarning(object message) => Write(LogType.Warning, message, null);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message, null);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, Format(format, args), null);
        public static void LogWarningFormat(Object context, string format, params object[] args) => Write(LogType.Warning, Format(format, args), null);
        public static void LogError(object message) => Write(LogType.Error, message, null);
        public static void LogError(object message, Object context) => Write(LogType.Error, message, null);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, Format(format, args), null);
        public static void LogErrorFormat(Object context, string format, params object[] args) => Write(LogType.Error, Format(format, args), null);
        public static void LogException(Exception exception) => LogException(exception, null);

        public static void LogException(Exception exception, Object context)
            => Write(LogType.Exception, exception == null ? "null" : exception.GetType().FullName + ": " + exception.Message, exception?.ToString());

        public static void LogAssertion(object message) => Write(LogType.Assert, message, null);

        public static void Assert(bool condition)
        {
            if (!condition) Write(LogType.Assert, "Assertion failed", null);
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition) Write(LogType.Assert, message, null);
        }

        public static void Assert(bool condition, object message, Object context) => Assert(condition, message);

        public static void AssertFormat(bool condition, string format, params object[] args)
        {
            if (!condition) Write(LogType.Assert, Format(format, args), null);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
        public static void Break() { }
        public static void ClearDeveloperConsole() { }

        private static string Format(string format, object[] args) => string.Format(CultureInfo.InvariantCulture, format, args);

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
        public static bool raiseExceptions { get; set; }

        private static void Fail(string message, string userMessage)
        {
            string text = "Assertion failure. " + message + (string.IsNullOrEmpty(userMessage) ? "" : "\n" + userMessage);
            if (raiseExceptions) throw new AssertionException(text, userMessage);
            Debug.LogAssertion(text);
        }

        public static void IsTrue(bool condition, string message = null)
        {
            if (!condition) Fail("Value was False", message);
        }

        public static void IsFalse(bool condition, string message = null)
        {
            if (condition) Fail("Value was True", message);
        }

        public static void IsNull(object value, string message = null)
        {
            if (!(value is null || value is Object o && o == null)) Fail("Value was not Null", message);
        }

        public static void IsNotNull(object value, string message = null)
        {
            if (value is null || value is Object o && o == null) Fail("Value was Null", message);
        }

        public static void AreEqual<T>(T expected, T actual, string message = null)
        {
            if (!Equals(expected, actual)) Fail("Values are not equal.\nExpected: " + expected + " == " + actual, message);
        }

        public static void AreNotEqual<T>(T expected, T actual, string message = null)
        {
            if (Equals(expected, actual)) Fail("Values are equal.\nExpected: " + expected + " != " + actual, message);
        }
    }

    /// <summary>Thrown by a failed assertion when raiseExceptions is set.</summary>
    public class AssertionException : Exception
    {
        public AssertionException(string message, string userMessage) : base(message) { }
    }
}
