// Stand-in for the Unity engine's player loop (the engine is not rebuilt here): registries of live objects, the
// MonoBehaviour messages found by reflection and called in Unity's order, coroutines, Invoke timers and Destroy; an
// exception left unhandled on a worker thread is logged, as Unity logs it.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    /// <summary>What a suspended coroutine waits for.</summary>
    internal enum WaitKind
    {
        NextFrame,
        Seconds,
        EndOfFrame,
        FixedUpdate,
        Coroutine,
        Async
    }

    /// <summary>The frame loop and the engine's registries (main thread; reads of the registries are locked).</summary>
    internal static class EngineLoop
    {
        internal static readonly object Sync = new object();
        private static readonly List<GameObject> _gameObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<ScriptableObject> _scriptables = new List<ScriptableObject>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<InvokeTimer> _invokes = new List<InvokeTimer>();
        private static readonly List<(Object obj, float time)> _pendingDestroy = new List<(Object, float)>();
        private static readonly List<GameObject> _deferred = new List<GameObject>();
        private static readonly ConcurrentDictionary<(Type, string), MethodInfo> _messages = new ConcurrentDictionary<(Type, string), MethodInfo>();
        private static int _suspendDepth;
        private static bool _dirty;

        internal static GameObject PendingOwner;
        internal static volatile int MainThreadId;
        internal static bool AssetMode;
        internal static bool QuitRequested;
        internal static int ExitCode;

        /// <summary>
        /// As in Unity, an exception that a worker thread of the scripts leaves unhandled is logged and ends that thread
        /// only, not the program.
        /// </summary>
        static EngineLoop()
        {
            System.Runtime.ExceptionServices.ExceptionHandling.SetUnhandledExceptionHandler(e =>
            {
                if (Environment.CurrentManagedThreadId == MainThreadId) return false;
                Debug.LogException(e);
                return true;
            });
        }

        private sealed class InvokeTimer
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Time;
            public float Repeat;
        }

        private sealed class Suspension : IDisposable
        {
            public void Dispose()
            {
                if (--_suspendDepth > 0) return;
                while (_deferred.Count > 0)
                {
                    GameObject[] list = _deferred.ToArray();
                    _deferred.Clear();
                    foreach (GameObject go in list) ActivateTree(go);
                }
            }
        }

        /// <summary>Holds Awake/OnEnable back until the returned scope ends (used while a tree is being built).</summary>
        internal static IDisposable SuspendActivation()
        {
            _suspendDepth++;
            return new Suspension();
        }

        internal static void DeferActivation(GameObject go)
        {
            if (go._isAsset) return;
            if (_suspendDepth > 0)
            {
                if (!_deferred.Contains(go)) _deferred.Add(go);
            }
            else
            {
                ActivateTree(go);
            }
        }

        internal static void Register(GameObject go)
        {
            go._sceneHandle = SceneManagement.SceneManager.LoadingHandle;
            lock (Sync) _gameObjects.Add(go);
        }

        internal static void Register(MonoBehaviour mb)
        {
            lock (Sync) _behaviours.Add(mb);
        }

        internal static void Register(ScriptableObject so)
        {
            lock (Sync) _scriptables.Add(so);
        }

        internal static GameObject[] GameObjectsSnapshot()
        {
            lock (Sync) return _gameObjects.FindAll(g => !g._destroyed).ToArray();
        }

        internal static int RootIndex(Transform t)
        {
            int i = 0;
            foreach (GameObject go in GameObjectsSnapshot())
            {
                if (go._transform._parent != null || go._sceneHandle != t.gameObject._sceneHandle) continue;
                if (go._transform == t) return i;
                i++;
            }
            return 0;
        }

        /// <summary>Live objects of a type (components by class, base class or interface; GameObjects; ScriptableObjects).</summary>
        internal static List<Object> FindObjects(Type type, bool includeInactive, bool firstOnly)
        {
            var result = new List<Object>();
            if (type == null) return result;
            GameObject[] gos = GameObjectsSnapshot();
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                foreach (GameObject go in gos)
                    if (includeInactive || go.activeInHierarchy) result.Add(go);
            }
            foreach (GameObject go in gos)
            {
                if (firstOnly && result.Count > 0) return result;
                if (!includeInactive && !go.activeInHierarchy) continue;
                foreach (Component c in go.ComponentArray)
                    if (!c._destroyed && type.IsInstanceOfType(c)) result.Add(c);
            }
            ScriptableObject[] sos;
            lock (Sync) sos = _scriptables.ToArray();
            foreach (ScriptableObject so in sos)
                if (!so._destroyed && type.IsInstanceOfType(so)) result.Add(so);
            return result;
        }

        /// <summary>Most-derived method of that name (any access) with the given number of parameters, or null.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int maxParams = 0)
        {
            return _messages.GetOrAdd((type, maxParams == 0 ? name : name + "/" + maxParams), _ =>
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(flags))
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= maxParams) return m;
                }
                return null;
            });
        }

        /// <summary>Calls a message if the object declares it; an exception is logged and the frame goes on.</summary>
        internal static object CallMessage(Object target, string name)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e, target);
                return null;
            }
        }

        internal static object InvokeByName(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = FindMethod(target.GetType(), name, 1);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
                return null;
            }
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e, target);
                return null;
            }
        }

        internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options, bool broadcast)
        {
            bool received = false;
            var targets = new List<MonoBehaviour>();
            if (broadcast) go.GetComponentsInChildren(targets);
            else go.GetComponents(targets);
            foreach (MonoBehaviour mb in targets)
            {
                MethodInfo m = FindMethod(mb.GetType(), name, 1);
                if (m == null) continue;
                received = true;
                object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
                try
                {
                    m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
                }
                catch (Exception e)
                {
                    Debug.LogException(e, mb);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- activation -------------------------------------------------------------------------------------------

        internal static List<(GameObject go, bool was)> CaptureActivity(Transform root)
        {
            var list = new List<(GameObject, bool)>();
            Collect(root);
            return list;

            void Collect(Transform t)
            {
                if (t._gameObject != null) list.Add((t._gameObject, t._gameObject.activeInHierarchy));
                foreach (Transform c in t._children) Collect(c);
            }
        }

        internal static void ApplyActivity(List<(GameObject go, bool was)> before)
        {
            if (before.Count == 0 || before[0].go._isAsset) return;
            if (_suspendDepth > 0)
            {
                DeferActivation(before[0].go);
                foreach ((GameObject go, bool was) in before)
                    if (was && !go.activeInHierarchy) DeactivateObject(go);
                return;
            }
            foreach ((GameObject go, bool was) in before)
            {
                bool now = go.activeInHierarchy;
                if (now && !was)
                {
                    foreach (Component c in go.ComponentArray)
                        if (c is MonoBehaviour mb) Activate(mb);
                }
                else if (was && !now)
                {
                    DeactivateObject(go);
                }
            }
        }

        private static void DeactivateObject(GameObject go)
        {
            foreach (Component c in go.ComponentArray)
            {
                if (!(c is MonoBehaviour mb)) continue;
                Disable(mb);
                StopCoroutines(mb, _ => true);
            }
        }

        private static void ActivateTree(GameObject go)
        {
            if (go._destroyed || go._isAsset || !go.activeInHierarchy) return;
            foreach (Component c in go.ComponentArray)
                if (c is MonoBehaviour mb) Activate(mb);
            foreach (Transform child in go._transform.ChildrenSnapshot()) ActivateTree(child._gameObject);
        }

        /// <summary>Awake the first time the object is active, then OnEnable if the behaviour is enabled.</summary>
        private static void Activate(MonoBehaviour mb)
        {
            GameObject go = mb._gameObject;
            if (mb._destroyed || go == null || go._isAsset || !go.activeInHierarchy) return;
            if (!mb._awoken)
            {
                mb._awoken = true;
                CallMessage(mb, "Awake");
            }
            if (mb._enabled && !mb._onEnableCalled && !mb._destroyed && go.activeInHierarchy)
            {
                mb._onEnableCalled = true;
                CallMessage(mb, "OnEnable");
            }
        }

        private static void Disable(MonoBehaviour mb)
        {
            if (!mb._onEnableCalled) return;
            mb._onEnableCalled = false;
            CallMessage(mb, "OnDisable");
        }

        internal static void SyncEnabled(MonoBehaviour mb)
        {
            if (_suspendDepth > 0 || !mb._awoken) return;
            if (mb._enabled) Activate(mb);
            else Disable(mb);
        }

        // ---- destroy ----------------------------------------------------------------------------------------------

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj is null || obj._destroyed) return;
            _pendingDestroy.Add((obj, Time.time + Math.Max(0f, delay)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj._destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    DestroyGameObject(go);
                    break;
                case Transform t when t._gameObject != null && ReferenceEquals(t._gameObject._transform, t):
                    Debug.LogError("Can't destroy Transform component of '" + t.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                    break;
                case Component c:
                    DestroyComponent(c);
                    break;
                case ScriptableObject so:
                    CallMessage(so, "OnDisable");
                    CallMessage(so, "OnDestroy");
                    so._destroyed = true;
                    lock (Sync) _scriptables.Remove(so);
                    break;
                default:
                    obj._destroyed = true;
                    break;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Disable(mb);
                if (mb._awoken) CallMessage(mb, "OnDestroy");
                StopCoroutines(mb, _ => true);
                _invokes.RemoveAll(i => i.Owner == mb);
                _dirty = true;
            }
            c._gameObject?.DetachComponent(c);
            c._destroyed = true;
        }

        private static void DestroyGameObject(GameObject go)
        {
            List<(GameObject go, bool was)> tree = CaptureActivity(go._transform);
            foreach ((GameObject g, bool was) in tree)
            {
                if (g._destroyed) continue;
                foreach (Component c in g.ComponentArray)
                {
                    if (!(c is MonoBehaviour mb)) continue;
                    Disable(mb);
                    StopCoroutines(mb, _ => true);
                }
            }
            foreach ((GameObject g, bool was) in tree)
            {
                if (g._destroyed) continue;
                foreach (Component c in g.ComponentArray)
                {
                    if (c is MonoBehaviour mb && mb._awoken && !mb._destroyed)
                    {
                        CallMessage(mb, "OnDestroy");
                    }
                }
            }
            foreach ((GameObject g, bool was) in tree)
            {
                foreach (Component c in g.ComponentArray)
                {
                    c._destroyed = true;
                    if (c is MonoBehaviour mb) _invokes.RemoveAll(i => i.Owner == mb);
                }
                g._destroyed = true;
            }
            Transform parent = go._transform._parent;
            parent?._children.Remove(go._transform);
            _dirty = true;
        }

        // ---- coroutines -------------------------------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner._destroyed || owner._gameObject == null || !owner._gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine, methodName);
            _coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in _coroutines.ToArray())
                if (!c.Done && c.Owner == owner && match(c)) c.Done = true;
        }

        /// <summary>Runs a coroutine until it yields something to wait for (or ends).</summary>
        private static void Advance(Coroutine c)
        {
            while (!c.Done)
            {
                IEnumerator top = c.Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, c.Owner);
                    Finish(c);
                    return;
                }
                if (c.Done) return;
                if (!moved)
                {
                    c.Stack.Pop();
                    if (c.Stack.Count == 0)
                    {
                        Finish(c);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                c.ResumeFrame = Time.frameCount + 1;
                c.WaitObject = null;
                switch (y)
                {
                    case WaitForSeconds w:
                        c.Kind = WaitKind.Seconds;
                        c.ResumeTime = Time.time + w.Seconds;
                        return;
                    case WaitForEndOfFrame _:
                        c.Kind = WaitKind.EndOfFrame;
                        return;
                    case WaitForFixedUpdate _:
                        c.Kind = WaitKind.FixedUpdate;
                        return;
                    case Coroutine other:
                        if (other.Done) continue;
                        c.Kind = WaitKind.Coroutine;
                        c.WaitObject = other;
                        other.Waiters.Add(c);
                        return;
                    case AsyncOperation op:
                        if (op.isDone) continue;
                        c.Kind = WaitKind.Async;
                        c.WaitObject = op;
                        return;
                    case IEnumerator nested:
                        c.Stack.Push(nested);
                        continue;
                    default:
                        c.Kind = WaitKind.NextFrame;
                        return;
                }
            }
        }

        private static void Finish(Coroutine c)
        {
            c.Done = true;
            foreach (Coroutine w in c.Waiters.ToArray())
                if (!w.Done && w.WaitObject == c) Advance(w);
            c.Waiters.Clear();
        }

        private static void RunCoroutines(params WaitKind[] kinds)
        {
            foreach (Coroutine c in _coroutines.ToArray())
            {
                if (c.Done) continue;
                GameObject go = c.Owner._gameObject;
                if (c.Owner._destroyed || go == null || !go.activeInHierarchy)
                {
                    c.Done = true;
                    continue;
                }
                if (Array.IndexOf(kinds, c.Kind) < 0) continue;
                bool ready = c.Kind switch
                {
                    WaitKind.NextFrame => Time.frameCount >= c.ResumeFrame,
                    WaitKind.Seconds => Time.frameCount >= c.ResumeFrame && Time.time >= c.ResumeTime,
                    WaitKind.Async => ((AsyncOperation)c.WaitObject).isDone,
                    WaitKind.Coroutine => ((Coroutine)c.WaitObject).Done,
                    _ => true
                };
                if (ready) Advance(c);
            }
            _coroutines.RemoveAll(c => c.Done);
        }

        // ---- invoke -----------------------------------------------------------------------------------------------

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
            => _invokes.Add(new InvokeTimer { Owner = owner, Method = method, Time = Time.time + delay, Repeat = repeat });

        private static void RunInvokes()
        {
            foreach (InvokeTimer i in _invokes.ToArray())
            {
                if (i.Owner._destroyed)
                {
                    _invokes.Remove(i);
                    continue;
                }
                if (Time.time < i.Time || !_invokes.Contains(i)) continue;
                if (i.Repeat > 0f) i.Time += i.Repeat;
                else _invokes.Remove(i);
                if (i.Owner._gameObject.activeInHierarchy) InvokeByName(i.Owner, i.Method, null);
            }
        }

        // ---- the frame --------------------------------------------------------------------------------------------

        private static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                MonoBehaviour[] list;
                lock (Sync) list = _behaviours.ToArray();
                foreach (MonoBehaviour mb in list)
                {
                    if (mb._started || mb._destroyed || !mb._onEnableCalled) continue;
                    mb._started = true;
                    any = true;
                    if (CallMessage(mb, "Start") is IEnumerator routine && !mb._destroyed) StartCoroutine(mb, routine, "Start");
                }
            }
        }

        private static void Broadcast(string message)
        {
            MonoBehaviour[] list;
            lock (Sync) list = _behaviours.ToArray();
            foreach (MonoBehaviour mb in list)
                if (mb._started && mb._onEnableCalled && !mb._destroyed) CallMessage(mb, message);
        }

        /// <summary>One frame in Unity's order.</summary>
        internal static void Step(float deltaTime)
        {
            MainThreadId = Environment.CurrentManagedThreadId;
            Time.BeginFrame(deltaTime);
            RunStarts();
            int fixedSteps = 0;
            // The loop stops after 10 FixedUpdate steps in one frame and Time.SyncFixed is called.
            // Unity bounds this catch-up by Time.maximumDeltaTime, not by a step count.
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time && fixedSteps++ < 10)
            {
                Time.BeginFixed();
                Broadcast("FixedUpdate");
                RunCoroutines(WaitKind.FixedUpdate);
                Time.EndFixed();
            }
            if (fixedSteps >= 10) Time.SyncFixed();
            Broadcast("Update");
            RunCoroutines(WaitKind.NextFrame, WaitKind.Seconds, WaitKind.Async, WaitKind.Coroutine);
            RunInvokes();
            Broadcast("LateUpdate");
            Application.RaiseBeforeRender();
            RunCoroutines(WaitKind.EndOfFrame);
            // Destroy calls take effect only after LateUpdate, onBeforeRender and the
            // WaitForEndOfFrame coroutines, so those coroutines still see the objects. Unity
            // destroys them before rendering.
            ProcessDestroys();
            SceneManagement.SceneManager.ProcessPendingLoad();
            Compact();
        }

        private static void ProcessDestroys()
        {
            if (_pendingDestroy.Count == 0) return;
            var due = _pendingDestroy.FindAll(p => p.time <= Time.time);
            _pendingDestroy.RemoveAll(p => p.time <= Time.time);
            foreach ((Object obj, float _) in due) DestroyNow(obj);
        }

        private static void Compact()
        {
            if (!_dirty) return;
            _dirty = false;
            lock (Sync)
            {
                _gameObjects.RemoveAll(g => g._destroyed);
                _behaviours.RemoveAll(b => b._destroyed);
            }
        }

        /// <summary>OnApplicationQuit to every behaviour, Application.quitting, then everything is destroyed.</summary>
        internal static void Shutdown()
        {
            MonoBehaviour[] list;
            lock (Sync) list = _behaviours.ToArray();
            foreach (MonoBehaviour mb in list)
                if (!mb._destroyed && mb._awoken) CallMessage(mb, "OnApplicationQuit");
            Application.RaiseQuitting();
            DestroyAll(true);
        }

        /// <summary>Destroys every root object (all, or those of loaded scenes but not the DontDestroyOnLoad ones).</summary>
        internal static void DestroyAll(bool includeKept)
        {
            foreach (GameObject go in GameObjectsSnapshot())
            {
                if (go._destroyed || go._transform._parent != null) continue;
                if (!includeKept && go._sceneHandle == SceneManagement.SceneManager.DontDestroyOnLoadHandle) continue;
                DestroyNow(go);
            }
            _dirty = true;
            Compact();
        }

        /// <summary>Clears every registry and the time (for a clean start).</summary>
        internal static void Reset()
        {
            DestroyAll(true);
            lock (Sync)
            {
                foreach (ScriptableObject so in _scriptables) so._destroyed = true;
                _scriptables.Clear();
                _gameObjects.Clear();
                _behaviours.Clear();
            }
            _coroutines.Clear();
            _invokes.Clear();
            _pendingDestroy.Clear();
            _deferred.Clear();
            _suspendDepth = 0;
            AssetMode = false;
            QuitRequested = false;
            ExitCode = 0;
            Time.Reset();
        }
    }
}
