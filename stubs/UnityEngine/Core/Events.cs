// Stand-in for Unity's UnityEngine.Events (the engine is not rebuilt here): UnityAction delegates and UnityEvent with 0
// to 3 arguments holding runtime listeners (no persistent, inspector-wired calls exist here).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    /// <summary>Base of the UnityEvent classes: a list of listeners.</summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] private readonly List<Delegate> _listeners = new List<Delegate>();

        protected void AddDelegate(Delegate d)
        {
            if (d == null) return;
            lock (_listeners) _listeners.Add(d);
        }

        protected void RemoveDelegate(Delegate d)
        {
            lock (_listeners)
            {
                int i = _listeners.FindIndex(x => x.Equals(d));
                if (i >= 0) _listeners.RemoveAt(i);
            }
        }

        /// <summary>The listeners at the time of the call (a listener may change the list while the event runs).</summary>
        protected Delegate[] Snapshot()
        {
            lock (_listeners) return _listeners.ToArray();
        }

        public void RemoveAllListeners()
        {
            lock (_listeners) _listeners.Clear();
        }
        public override string ToString() => base.ToString() + " " + GetType().FullName;
    }

    /// <summary>Event without arguments.</summary>
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddDelegate(call);

        public void Invoke()
        {
            foreach (Delegate d in Snapshot()) ((UnityAction)d)();
        }
    }

    /// <summary>Event with one argument.</summary>
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddDelegate(call);
        public void RemoveListener(UnityAction<T0> call) => RemoveDelegate(call);

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0);
        }
    }

    /// <summary>Event with two arguments.</summary>
    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => AddDelegate(call);

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (Delegate d in Snapshot()) ((UnityAction<T0, T1>)d)(arg0, arg1);
        }
    }

    /// <summary>Event with three arguments.</summary>
    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => AddDelegate(call);

        public void Invoke(T0 arg0, T1 arg1, T2 arg2)
        {
            foreach (Delegate d in Snapshot()) ((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2);
        }
    }
}
