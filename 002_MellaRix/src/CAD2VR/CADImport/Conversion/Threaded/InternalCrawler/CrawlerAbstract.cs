/*
 * Runs a bounded producer/consumer job queue: Enqueue adds items and signals an AutoResetEvent,
 * and ThreadFunction, the dispatch loop, hands queued items to the ThreadPool while fewer than
 * maxThreads workers are active. Worker runs the subclass's Process, then lowers the active count,
 * which wakes the loop so it can start another job; exceptions are logged and passed to the
 * callbacks. With suppressThreading, Enqueue runs Process on the caller's thread and the loop
 * exits at once. Abort drops pending jobs and waits for running ones; Dispose stops the loop and
 * closes the handle after workers finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Threading;
using CAD2VR.CADImport.Threaded;
using UnityEngine;

namespace CAD2VR.CADImport.Conversion.Threaded.InternalCrawler {
    public abstract class CrawlerAbstract<T> : RoutineThread, IDisposable {
        public Queue<T> jobs;
        /// <summary>
        /// Only ever incremented, so it is a total of items enqueued, not a pending count.
        /// </summary>
        public int jobCounter = 0;
        /// <summary>
        /// Changed under _threadLocker; CanStart compares it with maxThreads.
        /// </summary>
        public int activeThreads = 0;
        protected bool _abortInProgress = false;
        protected ICrawlerCallback _callbacks = null;
        private bool _suppressThreading = false;
        protected abstract void Process(T item);

        public int QueueCount {
            get {
                int queueCount = 0;
                lock (_locker) {
                    queueCount = jobs.Count;
                }
                return queueCount;
            }
        }

        public string State {
            get {
                string state;
                lock (_stateLock) {
                    state = _state;
                }
                return state;
            }
            protected set {
                lock (_stateLock) { _state = value; }
            }
        }

        private string _state = "N/A";
        private readonly object _stateLock = new object();

        private bool isRunning = true;
        private readonly object _threadLocker = new object();
        private readonly object _locker = new object();
        /// <summary>
        /// With 2, a third queued job waits until a finishing worker drops activeThreads to 1 and
        /// sets the wait handle.
        /// </summary>
        public int maxThreads = 2;
        private AutoResetEvent _waitHandle = new AutoResetEvent(false);

        public CrawlerAbstract(ICrawlerCallback callbacks, bool suppressThreading = false) {
            jobs = new Queue<T>();
            _callbacks = callbacks;
            _suppressThreading = suppressThreading;
        }

        /// <summary>
        /// Both counts are read without a lock; true only when nothing is queued or running.
        /// </summary>
        public bool HasFinished() { return activeThreads == 0 && jobs.Count == 0; }

        protected override void ThreadFunction() {
            while (isRunning && !_suppressThreading) {
                bool res = false;
                T currentItem = default(T);
                lock (_locker) {
                    // CanStart takes _threadLocker while _locker is held, so the locks nest in
                    // that order.
                    if (jobs.Count > 0 && CanStart()) {
                        currentItem = jobs.Dequeue();
                        res = true;
                        // A dequeued item equal to default(T), null for reference types, ends the
                        // loop without being processed.
                        if (EqualityComparer<T>.Default.Equals(currentItem, default(T))) break;
                        // Raised before queuing the work item so the count already covers the job
                        // before Worker can run and decrement it.
                        IncrementThreadCounter();
                        ThreadPool.QueueUserWorkItem(new WaitCallback(Worker), currentItem);
                    }
                }

                // An AutoResetEvent stays set until one wait consumes it, so a Set arriving
                // between the check and this wait is not lost.
                if (!res) {
                    // No thread started as queue empty or reached the maximum allowed.
                    // Will resume when a thread ends or something new is added to the queue
                    _waitHandle.WaitOne();
                }
            }
        }

        protected virtual void Worker(object item) {
            Exception exceptionToReport = null;
            try {
                Process((T)item);
            }
            catch (Exception e) {
                exceptionToReport = e;
                Debug.LogException(e);
            }
            finally {
                // In finally so the count drops even when Process throws; otherwise the loop would
                // stay blocked at maxThreads.
                DecrementThreadCounter();
                if (exceptionToReport != null) {
                    _callbacks.ReportException(exceptionToReport);
                }
            }
        }

        public void Enqueue(T item) {
            lock (_locker) { jobCounter++; }
            if (_suppressThreading) {
                // Balances the decrement Worker makes in its finally block.
                IncrementThreadCounter();
                Worker(item);
            }
            else {
                lock (_locker) { jobs.Enqueue(item); }
                _waitHandle.Set();
            }
        }

        public override void Abort() {
            lock (_locker) {
                // Makes CanStart return false so no further jobs are dispatched; nothing here
                // resets it.
                _abortInProgress = true;
                jobs.Clear();
            }

            // We have to wait for all threads to finish.
            while (activeThreads > 0); // busy wait

            base.Abort();
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                isRunning = false;
                // Wakes the loop from WaitOne so it sees isRunning false and exits before the
                // Join.
                _waitHandle.Set();
                if (_thread != null) _thread.Join();
                // Closed once the workers are done, under the counter's lock inside which the last one signals it.
                SpinWait.SpinUntil(() => Volatile.Read(ref activeThreads) == 0);
                lock (_threadLocker) { _waitHandle.Close(); }
            }
        }

        #region Utils

        private bool CanStart() {
            if (_abortInProgress) return false;

            bool res = false;
            lock (_threadLocker) {
                if (activeThreads < maxThreads) res = true;
            }
            return res;
        }

        private void IncrementThreadCounter() {
            lock (_threadLocker) {
                activeThreads++;
            }
        }

        private void DecrementThreadCounter() {
            lock (_threadLocker) {
                activeThreads--;
                if (activeThreads < maxThreads) _waitHandle.Set();
            }
        }

        #endregion
    }
}
