// Stand-in for Unity's UnityEngine.Object (the engine is not rebuilt here): names, instance ids, Instantiate as a deep
// copy, Destroy at the end of the frame, Find*, DontDestroyOnLoad and Unity's "destroyed equals null" comparison.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>Base of everything the engine owns.</summary>
    public class Object
    {
        private static int _nextInstanceId;
        private int _instanceId = Interlocked.Increment(ref _nextInstanceId);
        private string _name = string.Empty;
        internal volatile bool _destroyed;

        /// <summary>Name of the object (a component shares its GameObject's name).</summary>
        public string name
        {
            get => GetName();
            set => SetName(value);
        }

        public HideFlags hideFlags { get; set; }

        internal virtual string GetName() => _name;
        internal virtual void SetName(string value) => _name = value ?? string.Empty;

        public int GetInstanceID() => _instanceId;

        public override int GetHashCode() => _instanceId;
        public override bool Equals(object other) => other is Object o ? CompareBaseObjects(this, o) : other == null && _destroyed;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        private static bool CompareBaseObjects(Object a, Object b)
        {
            bool aNull = a is null || a._destroyed;
            bool bNull = b is null || b._destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object x, Object y) => CompareBaseObjects(x, y);
        public static bool operator !=(Object x, Object y) => !CompareBaseObjects(x, y);
        public static implicit operator bool(Object exists) => !CompareBaseObjects(exists, null);

        /// <summary>Deep copy of a GameObject tree (or of the tree of a component), or a member-wise copy of another object.</summary>
        public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
            => (T)Cloner.Clone(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Cloner.Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => (T)Cloner.Clone(original, parent, true, position, rotation);

        /// <summary>Destroys the object at the end of the frame (or after <paramref name="t"/> seconds).</summary>
        public static void Destroy(Object obj, float t) => EngineLoop.ScheduleDestroy(obj, t);
        public static void Destroy(Object obj) => EngineLoop.ScheduleDestroy(obj, 0f);
        public static void DestroyImmediate(Object obj) => EngineLoop.DestroyNow(obj);

        /// <summary>Keeps the root of the object's tree when another scene is loaded.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            go.transform.root.gameObject.MoveToScene(SceneManagement.SceneManager.DontDestroyOnLoadHandle);
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T), false);
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => (T)FindObjectOfType(typeof(T), includeInactive);
        public static Object FindObjectOfType(Type type) => FindObjectOfType(type, false);

        public static Object FindObjectOfType(Type type, bool includeInactive)
        {
            List<Object> found = EngineLoop.FindObjects(type, includeInactive, true);
            return found.Count > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            List<Object> found = EngineLoop.FindObjects(typeof(T), includeInactive, false);
            var result = new T[found.Count];
            for (int i = 0; i < result.Length; i++) result[i] = (T)found[i];
            return result;
        }

        /// <summary>Member-wise copy used by Instantiate for objects that are not GameObjects or components.</summary>
        internal Object CloneMemberwise()
        {
            var copy = (Object)MemberwiseClone();
            copy._instanceId = Interlocked.Increment(ref _nextInstanceId);
            copy._destroyed = false;
            return copy;
        }
    }

    /// <summary>Editor/serialisation flags (held only).</summary>
    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61
    }
}
