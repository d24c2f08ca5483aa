/*
 * Starts exporters and hands their results back to callers later. Export creates and initializes
 * an exporter with this manager as owner, subscribes to its success and failure events, stores the
 * caller's callbacks under that exporter, and then starts it. When the exporter reports, OnSuccess
 * or OnFailed queues each stored callback with its result, drops the entry and unsubscribes. The
 * callbacks only run when Update drains the queues, so they run on the thread that calls Update,
 * not the one that raised the event. _queueLock guards both the queues and the callback table.
 */
using System;
using System.Collections.Generic;
using MellaRix.Configuration;
using MellaRix.Interactions;
using MellaRix.Localization;
using MellaRix.UI;
using Siccity.GLTFUtility.Converters;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix
{
    public class _3DExportManager : Singleton<_3DExportManager>
    {
        /// <summary>
        /// Callbacks wait here until their exporter reports. The entry is removed once its
        /// callbacks are queued, so each registered callback is queued at most once.
        /// </summary>
        private Dictionary<I3DExporter, List<CallbackContainer>> _callbacks = new Dictionary<I3DExporter, List<CallbackContainer>>();

        private Queue<PendingSuccessAction> _pendingSuccessActions = new Queue<PendingSuccessAction>();
        private Queue<PendingFailAction> _pendingFailActions = new Queue<PendingFailAction>();

        /// <summary>
        /// Locks both pending queues and _callbacks, because exporter events may arrive on a thread
        /// other than the one calling Update.
        /// </summary>
        private readonly object _queueLock = new object();

        /// <summary>
        /// Runs all successes before any failures. The callbacks run while the lock is held, so an
        /// event raised on another thread waits until the whole batch has finished.
        /// </summary>
        public void Update()
        {
            lock (_queueLock)
            {
                while (_pendingSuccessActions.Count > 0)
                {
                    PendingSuccessAction successAction = _pendingSuccessActions.Dequeue();
                    successAction.Action(successAction.Root);
                }

                while (_pendingFailActions.Count > 0)
                {
                    PendingFailAction failAction = _pendingFailActions.Dequeue();
                    failAction.Action(failAction.Exception);
                }
            }
        }

        /// <summary>
        /// Starts an export and registers callbacks for its result.
        /// </summary>
        /// <param name="onSuccess">Called with the exported root when the export ends successfully.</param>
        /// <param name="onFailed">Called with the exception when the export fails.</param>
        public T Export<T>(object dataInfo, string path, Action<object> onSuccess, Action<Exception> onFailed) where T : I3DExporter, new()
        {
            T exporter = new T();
            // Initialize must run before StartExport, because the exporter takes its owner, data
            // and path from it.
            exporter.Initialize(this, dataInfo, path);
            exporter.ExportSuccessful += OnSuccess;
            exporter.ExportFailed += OnFailed;

            // Callbacks are registered before StartExport, so an export that reports right away
            // still finds them in _callbacks.
            RegisterCallback(exporter, onSuccess, onFailed);
            exporter.StartExport();
            return exporter;
        }

        public T Export<T>(object _dataInfo, Action<object> onSuccess, Action<Exception> onFailed) where T : I3DExporter, new()
        {
            // The empty path is passed through unchanged to the exporter's Initialize.
            return Export<T>(_dataInfo, "", onSuccess, onFailed);
        }

        /// <summary>
        /// Starts an export without reacting to <see cref="I3DExporter.ExportSuccessful"/> and <see cref="I3DExporter.ExportFailed"/>.
        /// Use this method when the <see cref="I3DExporter.ExportSuccessful"/>/<see cref="I3DExporter.ExportFailed"/> callback will not be called after completion
        /// or when it is not import who made the original export call to the <see cref="I3DExporter"/>.
        /// </summary>
        public T Export<T>(object dataInfo, string path = "") where T : I3DExporter, new()
        {
            T exporter = new T();
            exporter.Initialize(this, dataInfo, path);
            exporter.StartExport();
            return exporter;
        }

        private void OnSuccess(I3DExporter exporter, object root)
        {
            // This lock covers the whole if statement. The inner lock takes the same monitor again
            // on the same thread, which C# allows.
            lock (_queueLock)
            if (_callbacks.ContainsKey(exporter))
            {
                foreach (CallbackContainer actionContainer in _callbacks[exporter])
                {
                    lock (_queueLock)
                    {
                        _pendingSuccessActions.Enqueue(new PendingSuccessAction(actionContainer.SuccessCallback, root));
                    }
                }
                // After removal, any later event from this exporter finds no callbacks and only
                // unsubscribes.
                _callbacks.Remove(exporter);
            }
            // Unsubscribing happens even when no callbacks were registered, so the manager stops
            // listening after the first result.
            exporter.ExportSuccessful -= OnSuccess;
            exporter.ExportFailed -= OnFailed;
        }

        private void OnFailed(I3DExporter exporter, Exception exception)
        {
            lock (_queueLock)
            if (_callbacks.ContainsKey(exporter))
            {
                foreach (CallbackContainer actionContainer in _callbacks[exporter])
                {
                    lock (_queueLock)
                    {
                        _pendingFailActions.Enqueue(new PendingFailAction(actionContainer.FailCallback, exception));
                    }
                }
                _callbacks.Remove(exporter);
            }
            exporter.ExportSuccessful -= OnSuccess;
            exporter.ExportFailed -= OnFailed;
        }

        private void RegisterCallback(I3DExporter exporter, Action<object> callback1, Action<Exception> callback2)
        {
            CallbackContainer callbackContainer = new CallbackContainer(callback1, callback2);
            lock (_queueLock)
            if (_callbacks.ContainsKey(exporter))
            {
                _callbacks[exporter].Add(callbackContainer);
            }
            else
            {
                List<CallbackContainer> list = new List<CallbackContainer>();
                list.Add(callbackContainer);
                _callbacks.Add(exporter, list);
            }
        }

        /// <summary>
        /// Pairs the success and failure callbacks from one Export call. Only one of the two is
        /// used, depending on which event fires.
        /// </summary>
        protected struct CallbackContainer
        {
            public Action<object> SuccessCallback;
            public Action<Exception> FailCallback;

            public CallbackContainer(Action<object> successCallback, Action<Exception> failCallback)
            {
                SuccessCallback = successCallback;
                FailCallback = failCallback;
            }
        }

        protected struct PendingSuccessAction
        {
            public Action<object> Action;
            public object Root;

            public PendingSuccessAction(Action<object> action, object root)
            {
                Action = action;
                Root = root;
            }
        }

        protected struct PendingFailAction
        {
            public Action<Exception> Action;
            public Exception Exception;

            public PendingFailAction(Action<Exception> action, Exception exception)
            {
                Action = action;
                Exception = exception;
            }
        }
    }
}
