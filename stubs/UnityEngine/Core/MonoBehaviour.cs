// Stand-in for Unity's UnityEngine.MonoBehaviour (the engine is not rebuilt here): script base whose messages (Awake,
// OnEnable, Start, Update, ...) the frame loop finds by name and calls as Unity does; coroutines and Invoke timers.
using System.Collections;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>Base of scripts.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _onEnableCalled;
        internal bool _started;

        /// <summary>Starts a coroutine; it runs at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = EngineLoop.InvokeByName(this, methodName, value) as IEnumerator;
            return routine == null ? null : EngineLoop.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(Coroutine routine) => EngineLoop.StopCoroutines(this, c => c == routine);
        public void StopCoroutine(IEnumerator routine) => EngineLoop.StopCoroutines(this, c => c.Root == routine);
        public void StopAllCoroutines() => EngineLoop.StopCoroutines(this, c => true);

        /// <summary>Calls the named method after <paramref name="time"/> seconds.</summary>
        public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time, -1f);
    }
}
