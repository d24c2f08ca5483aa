using CAD2VR.CADImport.Threaded;
using CAD2VR.CADImport.Util;
using CAD2VR.DataModel;
using CAD2VR.Utils;
using MellaRix;
using MellaRix.Data.Import;
using System;
using System.Threading;
using UnityEngine;

namespace CAD2VR.CADImport.Importer
{
    /// <summary>
    /// CAD Importer that uses the Dtk SDK.
    /// </summary>
    public class DtkImport : I3DImporter, IProgressInfo
    {
        private MonoBehaviour _owner;
        private readonly object _lock = new object();
        private ProgressHandler _progressHandler;
        private MellaRix.ISceneFactory _sceneFactory;
        /// <summary>
        /// Single-threaded mode is passed to the facade as the negation of this flag.
        /// </summary>
        private static bool USE_MULTITHREADING = true;

        private ImportFacade _facade;
        private bool _isAborting = false;

        public Action<I3DImporter, ISceneReader> ImportSuccessful { get; set; }
        public Action<I3DImporter, Exception> ImportFailed { get; set; }
        public int CurrentProgress { get; private set; }
        public int MaximumProgress { get; private set; }
        /// <summary>
        /// Throws until Initialize has created the facade.
        /// </summary>
        public string ProgressStatus => _facade.GetStatus();

        /// <summary>
        /// Initialization of Dtk Sdk.
        /// </summary>
        public void Initialize(MonoBehaviour owner)
        {
            _owner = owner;
            // Requires ModelImportBase and DataManager instances to exist before Initialize is
            // called.
            _progressHandler = new ProgressHandler(this, ModelImportBase.Instance.UpdateProgress);
            _sceneFactory = DataModel.DataManager.Instance.GetFactory();
            _facade = new ImportFacade(this, _sceneFactory, !USE_MULTITHREADING);
        }

        public void StartImport(string path)
        {
            ImportTimer.Instance.Reset();
            _facade.StartImport(path);
        }

        public void Abort()
        {
            // Set first so a ReportException arriving during the abort does not start another
            // abort.
            _isAborting = true;
            _progressHandler.Stop();
            _facade.Abort();
        }

        public void ComponentFinished()
        {
            // Components finish on several threads, so the increment needs the lock.
            lock (_lock)
            {
                CurrentProgress++;
            }
        }

        /// <summary>
        /// This method signals the begin of the import after the tree isn't split up anymore in subtrees. Sets the maximum value then that is used to show progress status overall in the gui.
        /// </summary>
        /// <param name="numComponents">The maximum progress value that is needed to complete import.</param>
        public void SetTotalNumberOfComponents(int numComponents)
        {
            MaximumProgress = numComponents;
            // Progress polling starts only here, once the total is known, so the progress bar
            // never divides by zero before that.
            _owner.StartCoroutine(_progressHandler.UpdateProgress());
        }

        /// <summary>
        /// Call, when import has finished and continues in Unity Thread.
        /// </summary>
        public void CompleteImport()
        {
            CCLogger.LogInfo(ImportTimer.Instance.GetReport());
            _progressHandler.Stop();
            // ImportSuccessful must be assigned before the import finishes, or this call throws
            // NullReferenceException.
            ImportSuccessful(this, _sceneFactory);
        }

        /// <summary>
        /// Call in case of exceptions to cleanup objects and exit gently.
        /// </summary>
        public void ReportException(Exception ex)
        {
            Debug.LogError(ex);
            // Abort runs on a new thread so the reporting thread is not blocked waiting on
            // workers.
            if (!_isAborting)
                new Thread(Abort).Start();
            CCLogger.LogInfo(ImportTimer.Instance.GetReport());
            _progressHandler.Stop();
            // ImportFailed is raised at once, without waiting for the abort to finish.
            ImportFailed(this, ex);
        }
    }
}
