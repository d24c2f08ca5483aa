/*
 * Runs VRMLLoader.Load for a path on a worker thread while two coroutines on the owner
 * MonoBehaviour drive progress reporting and watch the thread. When the thread has ended, progress
 * stops and ImportFailed or ImportSuccessful fires, depending on whether the loader recorded an
 * exception. Initialize must run before StartImport, because it creates the factory and the
 * loader.
 */
using System;
using System.Collections;
using System.Threading;
using CAD2VR.DataModel;
using CAD2VR.Utils;
using UnityEngine;
using MellaRix;
using MellaRix.Data.Import;

namespace CAD2VR.VRMLImport
{
    public class VRMLImporter : I3DImporter
    {
        public Action<I3DImporter, ISceneReader> ImportSuccessful { get; set; }
        public Action<I3DImporter, Exception> ImportFailed { get; set; }

        private MonoBehaviour _owner;
        private Thread _importThread;
        private SceneFactory _sceneFactory;
        private VRMLLoader _vRMLLoader;
        private ProgressHandler _progressHandler;

        public void Initialize(MonoBehaviour owner)
        {
            _owner = owner;
            _sceneFactory = DataManager.Instance.GetFactory();
            _vRMLLoader = new VRMLLoader(_sceneFactory, this);
        }

        public void StartImport(string path)
        {
            _progressHandler = new ProgressHandler(_vRMLLoader,
                ModelImportBase.Instance.UpdateProgress);
            _progressHandler.Start();
            _owner.StartCoroutine(_progressHandler.UpdateProgress());

            _importThread = new Thread(() => _vRMLLoader.Load(path));
            _importThread.Start();
            _owner.StartCoroutine(WatchImporter());
        }

        /// <summary>
        /// Polls once per frame, so the callbacks run on Unity's main thread rather than on the
        /// worker thread.
        /// </summary>
        private IEnumerator WatchImporter()
        {
            while (_importThread.IsAlive)
            {
                yield return null;
            }

            // Both callbacks are called without a null check, so each must be assigned before the
            // import ends.
            if(_vRMLLoader.ExceptionThrown != null)
            {
                _progressHandler.Stop();
                ImportFailed(this, _vRMLLoader.ExceptionThrown);
            }
            else
            {
                _progressHandler.Stop();
                ImportSuccessful(this, _sceneFactory);
            }
        }

        public void Abort()
        {
            // .NET has no Thread.Abort (it throws there): the reader is interrupted as RoutineThread does.
            _importThread.Interrupt();
        }
    }
}
