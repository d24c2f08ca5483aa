// Stand-in only (no Unity counterpart): the host's side of the Unity stand-in, used by player/ and by tests. It
// registers scene builders and resources, loads scenes, steps frames and runs them until Application.Quit().
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    /// <summary>Host of the frame loop.</summary>
    public static class Player
    {
        private static readonly List<(string name, Action build)> _scenes = new List<(string, Action)>();
        private static readonly Dictionary<string, Func<Object>> _resources = new Dictionary<string, Func<Object>>(StringComparer.OrdinalIgnoreCase);
        private static readonly Stopwatch _frameClock = new Stopwatch();

        /// <summary>Called for a resource that is neither registered nor a file (path without extension, asked type); null means "not there".</summary>
        public static Func<string, Type, Object> ResourceFallback { get; set; }

        /// <summary>True once Application.Quit() was called.</summary>
        public static bool QuitRequested => EngineLoop.QuitRequested;

        /// <summary>
        /// Registers the builder of a scene (it creates the scene's GameObjects); build indices follow the order of
        /// registration. As for a loaded scene, Awake/OnEnable of the built objects run after the builder returns.
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            int i = _scenes.FindIndex(s => s.name == name);
            if (i >= 0) _scenes[i] = (name, build);
            else _scenes.Add((name, build));
        }

        /// <summary>Registers a resource for Resources.Load (a GameObject made here is a prefab: outside the scene, never updated).</summary>
        public static void RegisterResource(string path, Func<Object> factory)
        {
            lock (_resources) _resources[path.Replace('\\', '/').Trim('/')] = factory;
        }

        /// <summary>Registers a prefab for Resources.Load&lt;GameObject&gt;.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> factory) => RegisterResource(path, factory);

        /// <summary>Loads a scene now (the objects of the scene before are destroyed). False if no builder is registered.</summary>
        public static bool LoadScene(string name) => SceneManager.LoadNow(name, LoadSceneMode.Single);

        /// <summary>Runs one frame; without a delta time, the real time since the last frame is used.</summary>
        public static void Step(float deltaTime = -1f)
        {
            if (deltaTime < 0f)
            {
                deltaTime = _frameClock.IsRunning ? (float)_frameClock.Elapsed.TotalSeconds : 0f;
                _frameClock.Restart();
            }
            EngineLoop.Step(deltaTime);
        }

        /// <summary>Runs frames until the condition holds (true) or Application.Quit() or the frame cap (false).</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 100000, float deltaTime = -1f)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition != null && condition()) return true;
                if (EngineLoop.QuitRequested) return false;
                Step(deltaTime);
            }
            return condition != null && condition();
        }

        /// <summary>
        /// Runs frames at Application.targetFrameRate (60 if unset) until Application.Quit() or the frame cap; then sends
        /// OnApplicationQuit, raises Application.quitting and destroys everything. Returns the exit code.
        /// </summary>
        public static int Run(int maxFrames = int.MaxValue)
        {
            var clock = Stopwatch.StartNew();
            for (int i = 0; i < maxFrames && !EngineLoop.QuitRequested; i++)
            {
                double start = clock.Elapsed.TotalSeconds;
                Step();
                int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
                double wait = 1.0 / fps - (clock.Elapsed.TotalSeconds - start);
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
            Shutdown();
            return EngineLoop.ExitCode;
        }

        /// <summary>OnApplicationQuit to every behaviour, Application.quitting, then every object is destroyed.</summary>
        public static void Shutdown() => EngineLoop.Shutdown();

        /// <summary>Destroys every object and clears the engine's state (scenes and resources stay registered unless asked).</summary>
        /// <summary>Raised by Reset once the engine is clean, for other stand-ins that hold per-process state (Photon's server).</summary>
        public static event Action AfterReset;

        public static void Reset(bool forgetRegistrations = false)
        {
            EngineLoop.Reset();
            SceneManager.Reset();
            Resources.ClearCache();
            PlayerPrefs.Forget();
            _frameClock.Reset();
            AfterReset?.Invoke();
            if (!forgetRegistrations) return;
            _scenes.Clear();
            lock (_resources) _resources.Clear();
            ResourceFallback = null;
        }
        internal static Action BuilderOf(string name) => _scenes.Find(s => s.name == name).build;

        internal static Object CreateResource(string path, Type type)
        {
            Func<Object> factory;
            lock (_resources)
                if (!_resources.TryGetValue(path, out factory)) return null;
            return CreateAsAsset(() => factory());
        }

        internal static Object CreateFallbackResource(string path, Type type)
        {
            Func<string, Type, Object> fallback = ResourceFallback;
            return fallback == null ? null : CreateAsAsset(() => fallback(path, type));
        }

        private static Object CreateAsAsset(Func<Object> make)
        {
            bool old = EngineLoop.AssetMode;
            EngineLoop.AssetMode = true;
            try
            {
                return make();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
            finally
            {
                EngineLoop.AssetMode = old;
            }
        }
    }
}
