using System;
using System.IO;
using MellaRix.Configuration;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The Unity stand-in holds one engine per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MellaRix.Tests
{
    /// <summary>
    /// Starts the app as <c>player/</c> does (the same scene builders) on a clean engine, and steps its frames.
    /// The app's folders (Config, license, …) lie beside the program's folder, as in a Unity player; each test starts
    /// without them.
    /// </summary>
    public abstract class AppHost : IDisposable
    {
        /// <summary>The folder above <c>Application.dataPath</c>, where the app keeps Config/, license/, ….</summary>
        protected static string AppRoot => Directory.GetParent(Application.dataPath).FullName;

        protected AppHost()
        {
            UnityEngine.StandIn.Player.Reset(forgetRegistrations: true);
            foreach (string dir in new[] { "Config", "license" })
            {
                string path = Path.Combine(AppRoot, dir);
                if (Directory.Exists(path)) Directory.Delete(path, true);
            }
            MellaRix.Player.Scenes.Register();
            KeepAnnounceOnThisMachine();
            PointAnnounceHere();
        }

        /// <summary>
        /// The main scene's UDPNetwork binds to the address routed towards the config's probe address and announces to
        /// its announce address: tests keep both on this machine, also after the config is read again (a test that forgets the config calls this again).
        /// </summary>
        protected static void KeepAnnounceOnThisMachine()
        {
            ConfigManager.OnSettingsChanged -= PointAnnounceHere;
            ConfigManager.OnSettingsChanged += PointAnnounceHere;
        }

        private static void PointAnnounceHere()
        {
            ConfigManager.Instance.Connections.AnnounceAddress = "127.0.0.1";
            ConfigManager.Instance.Connections.RouteProbeAddress = "127.0.0.1";
        }

        /// <summary>Loads a scene as the host does and runs its first frames (Awake, Start, …).</summary>
        protected static void Load(string scene, int frames = 3)
        {
            UnityEngine.StandIn.Player.LoadScene(scene);
            Frames(frames);
        }

        protected static void Frames(int count, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < count; i++) UnityEngine.StandIn.Player.Step(deltaTime);
        }

        /// <summary>Steps frames until the condition holds; fails the test past the frame cap.</summary>
        protected static void Until(Func<bool> condition, int maxFrames = 2000, float deltaTime = 1f / 60f)
        {
            Assert.True(UnityEngine.StandIn.Player.RunUntil(condition, maxFrames, deltaTime), "condition not reached");
        }

        public virtual void Dispose()
        {
            UnityEngine.StandIn.Player.Reset(forgetRegistrations: true);
        }
    }
}
