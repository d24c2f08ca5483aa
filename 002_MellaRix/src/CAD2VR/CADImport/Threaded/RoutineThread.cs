using System;
using System.Collections;
using System.Threading;
using UnityEngine;

namespace CAD2VR.CADImport.Threaded
{
    /// <summary>
    /// Base of the import and export workers: <see cref="ThreadFunction"/> runs on a background
    /// thread, and <see cref="OnFinished"/> runs afterwards on the Unity thread (in a coroutine of
    /// the observer, or of the caller of <see cref="StartAndWait"/>). An exception of the thread
    /// is kept in <see cref="ExceptionThrown"/>; <see cref="IsDone"/> turns true after OnFinished.
    /// </summary>
    public abstract class RoutineThread
    {
        protected Thread _thread;
        private volatile bool _isDone;
        private volatile bool _threadEnded;
        private volatile Exception _exceptionThrown;

        /// <summary>True once the work and <see cref="OnFinished"/> are done (a caller may also set it to stop waiting).</summary>
        public bool IsDone
        {
            get { return _isDone; }
            set { _isDone = value; }
        }

        /// <summary>The exception that ended the thread, or null.</summary>
        public Exception ExceptionThrown
        {
            get { return _exceptionThrown; }
            protected set { _exceptionThrown = value; }
        }

        /// <summary>The work of the thread.</summary>
        protected abstract void ThreadFunction();

        /// <summary>Runs on the Unity thread after the thread has ended (also after an abort).</summary>
        protected virtual void OnFinished()
        {
        }

        /// <summary>
        /// Starts the thread; the observer runs the coroutine that calls <see cref="OnFinished"/>.
        /// Without an observer, OnFinished runs at the end of the thread itself.
        /// </summary>
        public virtual void Start(MonoBehaviour observer)
        {
            StartThread(observer == null);
            if (observer != null)
                observer.StartCoroutine(FinishWhenEnded());
        }

        /// <summary>Starts the thread and yields until it has ended and <see cref="OnFinished"/> ran.</summary>
        public virtual IEnumerator StartAndWait()
        {
            StartThread(false);
            yield return FinishWhenEnded();
        }

        /// <summary>Yields until <see cref="IsDone"/>.</summary>
        public IEnumerator WaitFor()
        {
            while (!IsDone)
                yield return null;
        }

        /// <summary>
        /// Asks the thread to stop: a thread blocked in a wait or sleep is interrupted. Subclasses
        /// end their own loops first.
        /// </summary>
        public virtual void Abort()
        {
            var thread = _thread;
            if (thread != null && thread.IsAlive && thread != Thread.CurrentThread)
                thread.Interrupt();
        }

        private void StartThread(bool finishOnThread)
        {
            IsDone = false;
            ExceptionThrown = null;
            _threadEnded = false;
            _thread = new Thread(() => Run(finishOnThread)) { IsBackground = true, Name = GetType().Name };
            _thread.Start();
        }

        private void Run(bool finishOnThread)
        {
            try
            {
                ThreadFunction();
            }
            catch (ThreadInterruptedException e)
            {
                ExceptionThrown = new OperationCanceledException("The thread was aborted.", e);
            }
            catch (Exception e)
            {
                ExceptionThrown = e;
            }
            finally
            {
                _threadEnded = true;
            }

            if (finishOnThread)
                Finish();
        }

        private IEnumerator FinishWhenEnded()
        {
            while (!_threadEnded)
                yield return null;
            Finish();
        }

        private void Finish()
        {
            try
            {
                OnFinished();
            }
            catch (Exception e)
            {
                if (ExceptionThrown == null)
                    ExceptionThrown = e;
                Debug.LogException(e);
            }
            finally
            {
                IsDone = true;
            }
        }
    }
}
