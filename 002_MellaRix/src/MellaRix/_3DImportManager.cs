/*
 * Starts 3D model importers and delivers their results later from this component's Update instead
 * of at the moment an importer raises its event. Import creates a new importer, stores the
 * caller's success and fail callbacks under that importer, subscribes to its events and starts it.
 * When the importer reports, its callbacks are moved into a pending queue, its entry is removed
 * and its events are unsubscribed. The next Update then invokes every queued callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace MellaRix
{
    /// <summary>
    /// Manages the importation of 3D models.
    /// </summary>
    public class _3DImportManager : Singleton<_3DImportManager>
    {
        /// <summary>
        /// Holds the success and fail callbacks passed to one Import call.
        /// </summary>
        protected struct CallbackContainer
        {
            public Action<ISceneReader> SuccessCallback;
            public Action<Exception> FailCallback;

            public CallbackContainer(Action<ISceneReader> successCallback, Action<Exception> failCallback)
            {
                SuccessCallback = successCallback;
                FailCallback = failCallback;
            }
        }

        /// <summary>
        /// A success callback paired with the reader it must receive, waiting for Update.
        /// </summary>
        protected struct PendingSuccessAction
        {
            public Action<ISceneReader> Action;
            public ISceneReader SceneReader;

            public PendingSuccessAction(Action<ISceneReader> action, ISceneReader reader)
            {
                Action = action;
                SceneReader = reader;
            }
        }

        /// <summary>
        /// A fail callback paired with the exception it must receive, waiting for Update.
        /// </summary>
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

        /// <summary>
        /// Keyed by importer instance. Because Import creates a new importer on each call, a list
        /// normally holds one entry.
        /// </summary>
        private Dictionary<I3DImporter, List<CallbackContainer>> _callbacks = new Dictionary<I3DImporter, List<CallbackContainer>>();
        private Queue<PendingSuccessAction> _pendingSuccessActions = new Queue<PendingSuccessAction>();
        private Queue<PendingFailAction> _pendingFailActions = new Queue<PendingFailAction>();

        public void Update()
        {
            // All queued successes run before any queued failures, and each queue is emptied
            // completely within one frame.
            while (_pendingSuccessActions.Count > 0)
            {
                PendingSuccessAction action = _pendingSuccessActions.Dequeue();
                action.Action(action.SceneReader);
            }
            while (_pendingFailActions.Count > 0)
            {
                PendingFailAction action = _pendingFailActions.Dequeue();
                action.Action(action.Exception);
            }
        }

        /// <summary>
        /// Start the importation of 3D models.
        /// </summary>
        /// <typeparam name="T">The importer to use.</typeparam>
        /// <param name="path">The path of the file.</param>
        /// <param name="onImportSuccessful">The callback to send on successful importation.</param>
        /// <param name="onImportFailed">The callback to send on failed importation.</param>
        /// <returns>The instance of the importer that has been started.</returns>
        public T Import<T>(string path,
            Action<ISceneReader> onImportSuccessful,
            Action<Exception> onImportFailed) where T : I3DImporter, new()
        {
            T result = new T();
            // The importer is initialized, its callbacks are registered and its events are
            // subscribed before StartImport runs, so a result that arrives right away still finds
            // its callbacks.
            result.Initialize(this);

            CallbackContainer callbacks = new CallbackContainer(onImportSuccessful, onImportFailed);
            RegisterCallback(result, callbacks);

            result.ImportSuccessful += OnSuccess;
            result.ImportFailed += OnFailed;
            result.StartImport(path);

            return result;
        }

        /// <summary>
        /// Only the success callbacks are queued; the matching fail callbacks are dropped with the
        /// entry. Unsubscribing both events means each importer delivers at most one result.
        /// </summary>
        private void OnSuccess(I3DImporter importer, ISceneReader sceneReader)
        {
            if (_callbacks.ContainsKey(importer))
            {
                foreach (CallbackContainer callback in _callbacks[importer])
                {
                    _pendingSuccessActions.Enqueue(new PendingSuccessAction(callback.SuccessCallback, sceneReader));
                }
                _callbacks.Remove(importer);
            }
            importer.ImportSuccessful -= OnSuccess;
            importer.ImportFailed -= OnFailed;
        }

        /// <summary>
        /// Mirrors OnSuccess: the fail callbacks are queued with the exception, and the importer's
        /// entry and both subscriptions are removed.
        /// </summary>
        private void OnFailed(I3DImporter importer, Exception exception)
        {
            if (_callbacks.ContainsKey(importer))
            {
                foreach (CallbackContainer callback in _callbacks[importer])
                {
                    _pendingFailActions.Enqueue(new PendingFailAction(callback.FailCallback, exception));
                }
                _callbacks.Remove(importer);
            }
            importer.ImportSuccessful -= OnSuccess;
            importer.ImportFailed -= OnFailed;
        }

        /// <summary>
        /// Appends to an existing list for an importer that is already registered; otherwise
        /// creates a one-item list.
        /// </summary>
        private void RegisterCallback(I3DImporter importer, CallbackContainer callbacks)
        {
            if (_callbacks.ContainsKey(importer))
            {
                _callbacks[importer].Add(callbacks);
            }
            else
            {
                List<CallbackContainer> callbackList = new List<CallbackContainer>();
                callbackList.Add(callbacks);
                _callbacks.Add(importer, callbackList);
            }
        }
    }
}
