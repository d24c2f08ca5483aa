// Stand-in for Unity's UnityEngine.GameObject (the engine is not rebuilt here): a node of the scene tree holding its
// components; AddComponent (with RequireComponent), GetComponent* forms, SetActive, tags, layers and Find*.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>Scene object: a Transform and components.</summary>
    public sealed class GameObject : Object
    {
        private Component[] _components = Array.Empty<Component>();
        private bool _activeSelf = true;
        private string _tag = "Untagged";
        private int _layer;
        internal Transform _transform;
        internal int _sceneHandle;
        internal bool _isAsset;

        public GameObject(string name) : this(name, Type.EmptyTypes) { }

        public GameObject(string name, params Type[] components)
        {
            base.SetName(name);
            _isAsset = EngineLoop.AssetMode;
            using (EngineLoop.SuspendActivation())
            {
                _transform = new Transform();
                _transform.Attach(this);
                _components = new Component[] { _transform };
                if (!_isAsset) EngineLoop.Register(this);
                foreach (Type t in components ?? Type.EmptyTypes) AddComponent(t);
                EngineLoop.DeferActivation(this);
            }
        }

        public GameObject gameObject => this;
        public Transform transform => _transform;
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => !_destroyed && _activeSelf && (_transform._parent == null || _transform._parent._gameObject.activeInHierarchy);
        public bool isStatic { get; set; }

        public string tag
        {
            get => _tag;
            // Any non-empty string is stored as the tag, and null or empty becomes "Untagged";
            // Unity, by contrast, throws when the tag is not defined in the Tag Manager.
            set => _tag = string.IsNullOrEmpty(value) ? "Untagged" : value;
        }

        public int layer
        {
            get => _layer;
            set
            {
                if (value < 0 || value > 31)
                {
                    Debug.LogError("A game object can only be in one layer. The layer needs to be in the range [0...31]");
                    return;
                }
                _layer = value;
            }
        }

        public bool CompareTag(string tag) => _tag == tag;

        /// <summary>Activates or deactivates the object; behaviours get OnEnable/OnDisable (and Awake the first time).</summary>
        public void SetActive(bool value)
        {
            if (_activeSelf == value || _destroyed) return;
            var before = EngineLoop.CaptureActivity(_transform);
            _activeSelf = value;
            EngineLoop.ApplyActivity(before);
        }

        internal Component[] ComponentArray => _components;

        internal void SetActiveSilently(bool value) => _activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds a component; components named by [RequireComponent] are added first when missing.</summary>
        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            if (_destroyed) return null;
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (needed == null || needed == componentType) continue;
                    if (needed == typeof(RectTransform))
                    {
                        EnsureRectTransform();
                        continue;
                    }
                    if (GetComponent(needed) == null && !needed.IsAbstract && !needed.IsInterface) AddComponent(needed);
                }
            }
            if (componentType == typeof(Transform)) return _transform;
            if (componentType == typeof(RectTransform)) return EnsureRectTransform();
            if (componentType.IsDefined(typeof(DisallowMultipleComponent), true) && GetComponent(componentType) != null)
            {
                Debug.LogWarning("The component " + componentType.Name + " can't be added because " + name + " already contains the same component.");
                return null;
            }
            Component c;
            using (EngineLoop.SuspendActivation())
            {
                EngineLoop.PendingOwner = this;
                try
                {
                    c = (Component)Activator.CreateInstance(componentType, true);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e);
                    return null;
                }
                finally
                {
                    EngineLoop.PendingOwner = null;
                }
                Cloner.FillSerializedDefaults(c);
                AttachComponent(c);
                EngineLoop.DeferActivation(this);
            }
            return c;
        }

        internal void AttachComponent(Component c)
        {
            c.Attach(this);
            lock (EngineLoop.Sync)
            {
                var list = new Component[_components.Length + 1];
                Array.Copy(_components, list, _components.Length);
                list[_components.Length] = c;
                _components = list;
            }
            if (c is MonoBehaviour mb && !_isAsset) EngineLoop.Register(mb);
        }

        internal void DetachComponent(Component c)
        {
            lock (EngineLoop.Sync)
            {
                int i = Array.IndexOf(_components, c);
                if (i < 0) return;
                var list = new Component[_components.Length - 1];
                Array.Copy(_components, list, i);
                Array.Copy(_components, i + 1, list, i, _components.Length - i - 1);
                _components = list;
            }
        }

        /// <summary>Replaces the Transform by a RectTransform with the same place in the tree, as Unity does for UI objects.</summary>
        private RectTransform EnsureRectTransform()
        {
            if (_transform is RectTransform rt) return rt;
            Transform old = _transform;
            rt = new RectTransform();
            rt.Attach(this);
            rt.CopyTreeFrom(old);
            lock (EngineLoop.Sync)
            {
                var list = (Component[])_components.Clone();
                list[Array.IndexOf(list, old)] = rt;
                _components = list;
            }
            _transform = rt;
            old._destroyed = true;
            return rt;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null && !(component is Object o && o == null);
        }

        public T[] GetComponents<T>()
        {
            var result = new List<T>();
            GetComponents(result);
            return result.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component c in _components)
                if (c is T t) results.Add(t);
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform child in _transform.ChildrenSnapshot())
            {
                c = child._gameObject.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var result = new List<T>();
            GetComponentsInChildren(includeInactive, result);
            return result.ToArray();
        }

        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            CollectInChildren(this, includeInactive, results);
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> results)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go._components)
                if (c is T t) results.Add(t);
            foreach (Transform child in go._transform.ChildrenSnapshot()) CollectInChildren(child._gameObject, includeInactive, results);
        }

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) => (T)(object)GetComponentInParent(typeof(T), includeInactive);

        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            for (Transform t = _transform; t != null; t = t._parent)
            {
                if (!includeInactive && !t._gameObject.activeInHierarchy) continue;
                Component c = t._gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInParent<T>() => GetComponentsInParent<T>(false);

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            var result = new List<T>();
            GetComponentsInParent(includeInactive, result);
            return result.ToArray();
        }

        public void GetComponentsInParent<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            for (Transform t = _transform; t != null; t = t._parent)
            {
                if (!includeInactive && !t._gameObject.activeInHierarchy) continue;
                foreach (Component c in t._gameObject._components)
                    if (c is T x) results.Add(x);
            }
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
            => EngineLoop.SendMessage(this, methodName, value, options, false);

        /// <summary>Creates a primitive (mesh, renderer and collider as in Unity).</summary>
        public static GameObject CreatePrimitive(PrimitiveType type) => PrimitiveFactory.Create(type);

        internal void MoveToScene(int handle)
        {
            _sceneHandle = handle;
            foreach (Transform child in _transform.ChildrenSnapshot()) child._gameObject.MoveToScene(handle);
        }
    }

    /// <summary>Options of SendMessage.</summary>
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    /// <summary>Kinds of GameObject.CreatePrimitive.</summary>
    public enum PrimitiveType
    {
        Sphere = 0,
        Capsule = 1,
        Cylinder = 2,
        Cube = 3,
        Plane = 4,
        Quad = 5
    }
}
