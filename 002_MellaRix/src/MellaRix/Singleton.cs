using System.Collections.Generic;
using UnityEngine;

namespace MellaRix
{
    /// <summary>
    /// Base of the scene's single managers. <see cref="Instance"/> returns the object of type T that the
    /// scene holds (T may be an abstract base such as ICommandManager, then the derived object is found),
    /// caches it and looks again once the cached object was destroyed. The cache is shared with worker
    /// threads, which read it under a lock. Suspension: any number of requesters can suspend the manager;
    /// it stays suspended until the last of them ends its request.
    /// </summary>
    public abstract class Singleton<T> : MonoBehaviour, ISuspendable where T : MonoBehaviour
    {
        private static readonly object _lock = new object();
        private static T _instance;

        private readonly HashSet<object> _suspensionRequests = new HashSet<object>();
        private bool _isSuspended;

        /// <summary>
        /// The scene's object of type T, or null when the scene holds none.
        /// </summary>
        public static T Instance
        {
            get
            {
                lock (_lock)
                {
                    // Unity's == null is also true for an object that was destroyed.
                    if (_instance == null)
                    {
                        _instance = (T)FindObjectOfType(typeof(T)) ?? (T)FindObjectOfType(typeof(T), true);
                    }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// True when the scene holds an object of type T.
        /// </summary>
        public static bool Exists()
        {
            return Instance != null;
        }

        /// <summary>
        /// True while at least one requester suspends this manager.
        /// </summary>
        public virtual bool IsSuspended
        {
            get { return _isSuspended; }
            protected set { _isSuspended = value; }
        }

        /// <summary>
        /// The requesters that currently suspend this manager.
        /// </summary>
        public IEnumerable<object> GetSuspensionRequests
        {
            get { return new List<object>(_suspensionRequests); }
        }

        /// <summary>
        /// Registers this object as the instance unless another live one is registered already.
        /// </summary>
        protected virtual void Awake()
        {
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = this as T;
                }
                else if (_instance != this)
                {
                    Debug.LogWarning($"A second {typeof(T).Name} in the scene: {name}; the first one stays the instance.");
                }
            }
        }

        /// <summary>
        /// Adds a suspension request; the first request suspends the manager.
        /// </summary>
        public void BeginSuspension(object requester)
        {
            if (!_suspensionRequests.Add(requester ?? this) || _suspensionRequests.Count != 1)
            {
                return;
            }
            IsSuspended = true;
            OnSuspension(true);
        }

        /// <summary>
        /// Ends a suspension request; when no request is left the manager resumes.
        /// </summary>
        public void EndSuspension(object requester)
        {
            if (!_suspensionRequests.Remove(requester ?? this) || _suspensionRequests.Count != 0)
            {
                return;
            }
            IsSuspended = false;
            OnSuspension(false);
        }

        /// <summary>
        /// True when the given requester currently suspends this manager.
        /// </summary>
        public bool IsSuspendedBy(object requester)
        {
            return _suspensionRequests.Contains(requester ?? this);
        }

        /// <summary>
        /// Called when the manager becomes suspended (true) or resumes (false). Overrides react to it.
        /// </summary>
        protected virtual void OnSuspension(bool enable)
        {
            Debug.Log($"{typeof(T).Name} {(enable ? "suspended" : "resumed")}");
        }
    }
}
