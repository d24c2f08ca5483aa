// Stand-in for Unity's UnityEngine.Application and its enums (the engine is not rebuilt here): paths beside the running
// program, the desktop player platform, Quit ending the host's loop, OpenURL logged, log and quit events.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    /// <summary>Platforms the player can run on.</summary>
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    /// <summary>Language of the operating system.</summary>
    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7, Danish = 8,
        Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15, Greek = 16, Hebrew = 17,
        Hungarian = 18, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25,
        Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29, Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33,
        Spanish = 34, Swedish = 35, Thai = 36, Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40,
        ChineseTraditional = 41, Unknown = 42
    }

    /// <summary>Network reachability as the player sees it.</summary>
    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    /// <summary>Application-wide state and events.</summary>
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Raised on the main thread's log calls.</summary>
        public static event LogCallback logMessageReceived;

        /// <summary>Raised for log calls from any thread.</summary>
        public static event LogCallback logMessageReceivedThreaded;

        public static event Action quitting;
        public static event UnityEngine.Events.UnityAction onBeforeRender;

        /// <summary>Folder of the running program.</summary>
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

        public static string persistentDataPath => Folder("PersistentData");
        public static string temporaryCachePath => Folder("TemporaryCache");

        public static RuntimePlatform platform
            => RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? RuntimePlatform.WindowsPlayer
                : RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        public static bool isFocused { get; internal set; } = true;
        public static int targetFrameRate { get; set; } = -1;
        public static string version { get; set; } = "1.0";
        public static string productName { get; set; } = "MellaRix";
        public static string companyName { get; set; } = "DefaultCompany";
        public static string cloudProjectId => string.Empty;
        /// <summary>Language of the current UI culture (English when it has no match).</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string english = System.Globalization.CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0];
                return Enum.TryParse(english, out SystemLanguage language) ? language : SystemLanguage.English;
            }
        }
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Asks the host's loop to end after this frame.</summary>
        public static void Quit() => Quit(0);

        public static void Quit(int exitCode)
        {
            StandIn.EngineLoop.ExitCode = exitCode;
            StandIn.EngineLoop.QuitRequested = true;
        }

        /// <summary>Only logs the address (no browser here).</summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

        private static string Folder(string name)
        {
            string path = Path.Combine(dataPath, name);
            Directory.CreateDirectory(path);
            return path;
        }

        [ThreadStatic] private static bool _inLogHandler;

        /// <summary>Raises the log events (logMessageReceived only on the main thread; a handler's own logging is not re-raised).</summary>
        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            if (_inLogHandler) return;
            _inLogHandler = true;
            try
            {
                logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
                int main = StandIn.EngineLoop.MainThreadId;
                if (main == 0 || main == Environment.CurrentManagedThreadId) logMessageReceived?.Invoke(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Exception in a log handler: " + e);
            }
            finally
            {
                _inLogHandler = false;
            }
        }

        internal static void RaiseQuitting()
        {
            try
            {
                quitting?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void RaiseBeforeRender()
        {
            try
            {
                onBeforeRender?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
