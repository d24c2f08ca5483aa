// Stand-in for Unity's UnityEngine.SceneManagement (the engine is not rebuilt here): scenes are built by the host's
// builders (StandIn.Player.RegisterScene); loading unloads the objects of the scene before (except DontDestroyOnLoad
// ones), builds the new one and raises sceneLoaded.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    /// <summary>A loaded scene (a handle).</summary>
    public struct Scene : IEquatable<Scene>
    {
        internal int m_Handle;

        internal Scene(int handle) => m_Handle = handle;

        public GameObject[] GetRootGameObjects()
        {
            var roots = new List<GameObject>();
            foreach (GameObject go in EngineLoop.GameObjectsSnapshot())
                if (go.transform.parent == null && go._sceneHandle == m_Handle) roots.Add(go);
            return roots.ToArray();
        }
        /// <summary>
        /// Unity's Scene also has == and != operators and members such as name, path, isLoaded and
        /// IsValid. This stub has none of them, so compare scenes with Equals; only handle equality
        /// and GetRootGameObjects are offered.
        /// </summary>
        public bool Equals(Scene other) => m_Handle == other.m_Handle;
        public override bool Equals(object other) => other is Scene s && Equals(s);
        public override int GetHashCode() => m_Handle;
    }

    /// <summary>Loads scenes through the host's builders.</summary>
    public static class SceneManager
    {
        internal const int DontDestroyOnLoadHandle = -1;
        private const int InitialHandle = 1;
        private static readonly Dictionary<int, string> _loaded = new Dictionary<int, string> { { InitialHandle, string.Empty } };
        private static int _active = InitialHandle;
        private static int _nextHandle = InitialHandle + 1;
        private static int _loadingHandle;
        private static (string name, LoadSceneMode mode, AsyncOperation op)? _pending;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>Scene that new objects go to (the scene being built while a load runs).</summary>
        internal static int LoadingHandle => _loadingHandle != 0 ? _loadingHandle : _active;

        public static Scene GetActiveScene() => new Scene(_active);

        /// <summary>Loads the scene at the end of the current frame.</summary>
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode) => _pending = (sceneName, mode, null);

        private static void Unload(int handle)
        {
            foreach (GameObject root in new Scene(handle).GetRootGameObjects()) EngineLoop.DestroyNow(root);
            bool removed;
            lock (_loaded) removed = _loaded.Remove(handle);
            if (removed) sceneUnloaded?.Invoke(new Scene(handle));
        }

        internal static void ProcessPendingLoad()
        {
            if (_pending == null) return;
            var (name, mode, op) = _pending.Value;
            if (op != null && !op.allowSceneActivation) return;
            _pending = null;
            LoadNow(name, mode);
            op?.Complete();
        }

        /// <summary>Unloads (in Single mode), builds the scene with the host's builder, then raises sceneLoaded.</summary>
        internal static bool LoadNow(string name, LoadSceneMode mode)
        {
            EngineLoop.MainThreadId = Environment.CurrentManagedThreadId;
            Action builder = Player.BuilderOf(name);
            if (builder == null)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return false;
            }
            Scene old = GetActiveScene();
            if (mode == LoadSceneMode.Single)
            {
                int[] handles;
                lock (_loaded) handles = new List<int>(_loaded.Keys).ToArray();
                foreach (int h in handles) Unload(h);
            }
            int handle = _nextHandle++;
            lock (_loaded) _loaded[handle] = name;
            if (mode == LoadSceneMode.Single) _active = handle;
            _loadingHandle = handle;
            try
            {
                using (EngineLoop.SuspendActivation())
                {
                    try
                    {
                        builder();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                    _loadingHandle = 0;
                }
            }
            finally
            {
                _loadingHandle = 0;
            }
            Time.MarkLevelLoad();
            sceneLoaded?.Invoke(new Scene(handle), mode);
            if (mode == LoadSceneMode.Single) activeSceneChanged?.Invoke(old, new Scene(handle));
            return true;
        }

        internal static void Reset()
        {
            lock (_loaded)
            {
                _loaded.Clear();
                _loaded[InitialHandle] = string.Empty;
            }
            _active = InitialHandle;
            _loadingHandle = 0;
            _pending = null;
        }
    }
}
