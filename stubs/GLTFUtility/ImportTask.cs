// Stand-in for the Unity asset Siccity.GLTFUtility (not served by a registry): a small working replacement,
// written from the app's callers. This file: the staged import tasks (a background Task, then a main-thread
// coroutine) and RunCoroutine, which the app's GLTFAsyncImporter uses to drive them frame by frame.
using System;
using System.Collections;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using UnityEngine;

namespace Siccity.GLTFUtility.Importer
{
    /// <summary>One import stage: runs <see cref="task"/> off the main thread once every task in
    /// <see cref="waitFor"/> is completed, then <see cref="OnCoroutine"/> on the main thread.</summary>
    public abstract class ImportTask
    {
        public Task task;
        public readonly ImportTask[] waitFor;

        /// <summary>True once all dependencies are completed (true when there are none).</summary>
        public bool IsReady => waitFor.All(x => x.IsCompleted);
        public bool IsCompleted { get; protected set; }

        public ImportTask(params ImportTask[] waitFor)
        {
            IsCompleted = false;
            this.waitFor = waitFor;
        }

        /// <summary>A task, not yet started, that runs <paramref name="work"/> and logs what it throws.</summary>
        protected static Task CreateTask(Action work)
        {
            return new Task(() =>
            {
                try
                {
                    work();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    throw;
                }
            });
        }

        /// <summary>Main-thread part: builds Unity objects, then marks the task completed.</summary>
        public virtual IEnumerator OnCoroutine(Action<float> onProgress = null)
        {
            IsCompleted = true;
            yield break;
        }
    }

    /// <summary>An import stage with a result.</summary>
    public abstract class ImportTask<TReturn> : ImportTask
    {
        public TReturn Result = default(TReturn);

        public ImportTask(params ImportTask[] waitFor) : base(waitFor) { }

        /// <summary>Runs the task on the calling thread, then the coroutine to its end.</summary>
        public TReturn RunSynchronously()
        {
            task.RunSynchronously();
            if (task.IsFaulted) ExceptionDispatchInfo.Capture(task.Exception.InnerException).Throw();
            OnCoroutine().StepToEnd();
            return Result;
        }
    }
}

namespace Siccity.GLTFUtility
{
    /// <summary>Runs coroutines without a caller-owned MonoBehaviour.</summary>
    public static class GLTFCoroutines
    {
        private static GLTFCoroutineRunner _runner;

        /// <summary>Starts the coroutine on a hidden runner object; it advances once per frame like
        /// <c>StartCoroutine</c>, so several started in one frame run side by side.</summary>
        public static void RunCoroutine(this IEnumerator routine)
        {
            if (_runner == null)
            {
                GameObject go = new GameObject("GLTFUtility coroutines");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _runner = go.AddComponent<GLTFCoroutineRunner>();
            }
            _runner.StartCoroutine(routine);
        }

        /// <summary>Steps a coroutine (and the enumerators it yields) to its end on this thread.</summary>
        internal static void StepToEnd(this IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                if (routine.Current is IEnumerator nested) nested.StepToEnd();
            }
        }
    }

    /// <summary>Host of the coroutines started by <see cref="GLTFCoroutines.RunCoroutine"/>.</summary>
    public class GLTFCoroutineRunner : MonoBehaviour
    {
    }
}
