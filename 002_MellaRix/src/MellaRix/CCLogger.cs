using System.IO;
using System.Text;
using UnityEngine;

namespace MellaRix
{
    /// <summary>
    /// A logger which is basically a wrapper for the unity logger with a few bells an whistles
    /// like calling class info or logging a full exception.
    /// </summary>
    public static class CCLogger
    {
        /// <summary>
        /// Represents the log level this message or exception will be written with
        /// </summary>
        private enum LogLevel
        {
            Info,
            Warning,
            Error,
            Debug
        }

        /// <summary>
        /// A string builder for all log messages
        /// </summary>
        private static StringBuilder _stringBuilder = new StringBuilder();

        /// <summary>
        /// Logs the specified message
        /// </summary>
        /// <param name="message">The message</param>
        public static void LogInfo(object message)
        {
            // Each public method calls GetCallingClass itself, so its frame is one of the CCLogger
            // frames skipped there.
            InternalLog(message, GetCallingClass(), LogLevel.Info);
        }

        public static void LogWarning(object message)
        {
            InternalLog(message, GetCallingClass(), LogLevel.Warning);
        }

        /// <summary>
        /// Logs an error with the specified message
        /// </summary>
        /// <param name="message">The message</param>
        public static void LogError(object message)
        {
            InternalLog(message, GetCallingClass(), LogLevel.Error);
        }

        /// <summary>
        /// Logs an error with the stacktrace of the specified exception
        /// </summary>
        /// <param name="error">The exception</param>
        public static void LogError(System.Exception error)
        {
            // Logged as the message line followed by the stack trace, at error level.
            InternalLog(new StringBuilder().AppendLine(error.Message).Append(error.StackTrace).ToString(), GetCallingClass(), LogLevel.Error);
        }

        /// <summary>
        /// Internally log everything using the specified log level
        /// </summary>
        /// <param name="message">The message</param>
        /// <param name="callingClass">The callig class</param>
        /// <param name="logLevel">The log level</param>
        private static void InternalLog(object message, string callingClass, LogLevel logLevel)
        {
            // message must not be null; ToString on null throws.
            string messageString = message.ToString();
            string label = GetLabel(logLevel);

            _stringBuilder.Append(System.DateTime.Now);
            // The doubled braces print literal braces, giving lines like "<time> {Err!}
            // [IOUtility] text".
            _stringBuilder.AppendFormat(" {{{0}}}    [{1}] {2}", label, callingClass, messageString);
            switch (logLevel)
            {
                case LogLevel.Info:
                    Debug.Log(_stringBuilder.ToString());
                    break;

                case LogLevel.Warning:
                    Debug.LogWarning(_stringBuilder.ToString());
                    break;

                case LogLevel.Error:
                    Debug.LogError(_stringBuilder.ToString());
                    break;

                // The Debug level also goes through Debug.Log; no public method here logs at that
                // level.
                default:
                    Debug.Log(_stringBuilder.ToString());
                    break;
            }

            // reset the string builder
            _stringBuilder.Clear();
        }

        /// <summary>
        /// Obtains the calling class name. This means, that the first class from the stack trace will be logged whose file name doesnt end with "Logger".
        /// Important: The file name and not the class name will be logged. The reason for this is, that some classes are not referenceable directly, as they are generic or
        /// private and therefore using typeof (or so) will not work.
        /// </summary>
        /// <returns>The name of the calling class. The file name and not the class name will be logged. The reason for this is, that some classes are not referenceable directly, as they are generic or
        /// private and therefore using typeof (or so) will not work.</returns>
        private static string GetCallingClass()
        {
            string result = "Unknown";

            try
            {
                // The true argument captures file information, which the caller lookup depends on.
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
                int count = stackTrace.FrameCount;

                for (int i = 0; i < count; i++)
                {
                    string fileName = Path.GetFileNameWithoutExtension(stackTrace.GetFrame(i).GetFileName());

                    // Frames from this file are skipped. The last frame is accepted even if it is
                    // CCLogger, so the loop always settles on a value.
                    if (fileName != "CCLogger" || i == count - 1)
                    {
                        result = fileName;
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }
            }
            catch (System.Exception)
            {
                result = "Unknown";
            }

            return result;
        }

        private static string GetLabel(this LogLevel logLevel)
        {
            switch (logLevel)
            {
                case LogLevel.Info:
                    return "Info";
                case LogLevel.Warning:
                    return "Warning";
                case LogLevel.Error:
                    return "Err!";
                case LogLevel.Debug:
                    return "Debug";
                default:
                    return "Info";
            }
        }
    }
}
