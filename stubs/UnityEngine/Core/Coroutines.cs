// Stand-in for Unity's UnityEngine.Coroutine, YieldInstruction, the Wait* instructions, CustomYieldInstruction,
// AsyncOperation and ResourceRequest (the engine is not rebuilt here): what a coroutine can yield; the frame loop
// (StandIn.EngineLoop) resumes them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of the engine's yield instructions.</summary>
    public class YieldInstruction
    {
    }

    /// <summary>A running coroutine (StartCoroutine's result); yield it to wait for its end.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Root;
        internal readonly string MethodName;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal readonly List<Coroutine> Waiters = new List<Coroutine>();
        internal bool Done;
        internal StandIn.WaitKind Kind;
        internal int ResumeFrame;
        internal float ResumeTime;
        internal object WaitObject;

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string methodName)
        {
            Owner = owner;
            Root = root;
            MethodName = methodName;
            Stack.Push(root);
        }
    }

    /// <summary>Waits the given scaled seconds.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds) => Seconds = seconds;
    }

    /// <summary>Waits until the end of the frame (after LateUpdate).</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>Waits until the next FixedUpdate step.</summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    /// <summary>A yield instruction that keeps the coroutine waiting while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    /// <summary>Waits the given unscaled seconds.</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private float _waitUntil = -1f;

        public WaitForSecondsRealtime(float time) => waitTime = time;

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (_waitUntil < 0f) _waitUntil = Time.realtimeSinceStartup + waitTime;
                bool wait = Time.realtimeSinceStartup < _waitUntil;
                if (!wait) _waitUntil = -1f;
                return wait;
            }
        }

        public override void Reset() => _waitUntil = -1f;
    }

    /// <summary>Waits until the predicate is true.</summary>
    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> predicate) => _predicate = predicate;

        public override bool keepWaiting => !_predicate();
    }

    /// <summary>Waits while the predicate is true.</summary>
    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public override bool keepWaiting => _predicate();
    }

    /// <summary>An operation that ends in a later frame; yield it to wait for it.</summary>
    public class AsyncOperation : YieldInstruction
    {
        private Action<AsyncOperation> _completed;
        private bool _isDone;

        public bool isDone => _isDone;
        public bool allowSceneActivation { get; set; } = true;

        /// <summary>Ends the operation and raises completed.</summary>
        internal void Complete()
        {
            if (_isDone) return;
            _isDone = true;
            Action<AsyncOperation> c = _completed;
            _completed = null;
            c?.Invoke(this);
        }
    }
}
