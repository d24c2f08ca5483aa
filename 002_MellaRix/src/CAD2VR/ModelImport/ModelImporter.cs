using System;
using System.Collections;
using System.IO;
using MellaRix;
using MellaRix.Localization;
using UnityEngine;
using MellaRix.Data.Import;
using CAD2VR.DataModel;

namespace CAD2VR.ModelImport
{
    public class ModelImporter : I3DImporter
    {
        /// <summary>
        /// Reference to the <see cref="FileImportThread"/> 
        /// </summary>
        private FileImportThread _fileImportThread;

        /// <summary>
        /// Internal tag of <see cref="_isWorking"/>. 
        /// </summary>
        private bool _internalIsWorking;

        /// <summary>
        /// True, if this importer is working.
        /// </summary>
        protected bool _isWorking
        {
            get
            {
                bool ret = false;
                // The flag is read and written under a lock because the import runs on another
                // thread.
                lock (_lock)
                {
                    ret = _internalIsWorking;
                }
                return ret;
            }
            set
            {
                lock (_lock)
                {
                    _internalIsWorking = value;
                }
            }
        }

        /// <summary>
        /// Delegate for successful import
        /// </summary>
        public Action<I3DImporter, ISceneReader> ImportSuccessful { get; set; }

        /// <summary>
        /// Delegate if import failed
        /// </summary>
        public Action<I3DImporter, Exception> ImportFailed { get; set; }

        /// <summary>
        /// ModelImporter is not initialized yet
        /// </summary>
        private bool _status = false;

        /// <summary>
        /// Status of the ModelImporter
        /// </summary>
        public bool Status { get => _status;
            set => _status = value;
        }

        /// <summary>
        /// Progress of the file import
        /// </summary>
        private float _progress;

        /// <summary>
        /// Reference to the monobehaviour that will own the coroutine, etc.
        /// </summary>
        MonoBehaviour _owner;
        /// <summary>
        /// Current progress routine if running
        /// </summary>
        Coroutine _progressRoutine;

        /// <summary>
        /// New Human readable String for the Progress Bar and the Status
        /// </summary>
        private string STATUS = Singleton<LocalizationManager>.Instance.Messages.PROGRESS_IMPORT_PROCESS.Msg;
        
        /// <summary>
        /// Reference to a potential exception being thrown 
        /// </summary>
        System.Exception _exceptionThrown;

        /// <summary>
        /// Lock object
        /// </summary>
        private readonly object _lock = new object();
        
        public ModelImporter() { }

        public void Initialize(MonoBehaviour owner)
        {
            _owner = owner;
            _factory = Singleton<DataManager>.Instance.GetFactory();
        }

        /// <summary>
        /// Reference to the data model factory.
        /// </summary>
        private SceneFactory _factory;

        /// <summary>
        /// Reference to the scene that should be parsed from file.
        /// </summary>
        private DataModel.Data.InternalScene _scene;

        /// <summary>
        /// Path string for the file.
        /// </summary>
        private string _path;

        /// <summary>
        /// Starts import with file path.
        /// </summary>
        /// <param name="path">Path to file, e.g., ...\Desktop\file.sld</param>
        public void StartImport(string path)
        {
            try
            {
                // Failures here, and in starting the thread or coroutine, go to ImportFailed
                // rather than being thrown to the caller.
                ValidatePath(path);
                _path = path;
                StartImportThread(path);
                StartProgressRoutine();
            }
            catch (Exception ex)
            {
                InvokeFailureEvent(ex);
            }
        }

        /// <summary>
        /// Validates if the file at that path exists.
        /// </summary>
        /// <param name="path">Path to file, e.g., ...\Desktop\file.sld</param>
        /// <exception cref="FileNotFoundException"></exception>
        private static void ValidatePath(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("File was not found", path);
            }
        }

        /// <summary>
        /// Initializes the file import thread and starts it in a separate thread.
        /// </summary>
        /// <param name="path">Path to file, e.g., ...\Desktop\file.sld</param>
        private void StartImportThread(string path)
        {
            _fileImportThread = new FileImportThread(_factory, path);
            _fileImportThread.Start(_owner);
        }

        /// <summary>
        /// Starts the progress bar routine. Requires a reference to the owner of the routine.
        /// </summary>
        private void StartProgressRoutine()
        {
            // Needs Initialize to have set _owner first.
            _progressRoutine = _owner.StartCoroutine(UpdateProgress());
        }

        /// <summary>
        /// Updates the progress bar while the import is running. We don't have exact values for the import.
        /// The value is calculated by the filesize of the file.
        /// </summary>
        /// <returns></returns>
        private IEnumerator UpdateProgress()
        {
            //Initialization
            long filesize = GetFileSize();
            // A 1 GB file gives 1 unit per second, so about 90 s to reach 90. A 100 MB file gives
            // about 10.7 per second.
            float stepPerSecond = CalculateProgressPerSecond(filesize);

            yield return InitializeStatus();
            yield return UpdateProgressWhileWorking(stepPerSecond);

            // An aborted import ends here and reports neither success nor failure.
            if (_exceptionThrown != null)
                yield break;

            // Checked only after the thread is done, so a failure ends the routine before progress
            // reaches 100.
            if (_fileImportThread.ExceptionThrown != null)
            {
                InvokeFailureEvent(_fileImportThread.ExceptionThrown);
                yield break;
            }

            yield return FinishProgress(stepPerSecond);
            if (_exceptionThrown != null)
                yield break;

            // The factory is passed as the scene reader.
            ImportSuccessful(this, Singleton<DataManager>.Instance.GetFactory());
        }

        private IEnumerator InitializeStatus()
        {
            _progress = 0.0f;
            Singleton<ModelImportBase>.Instance.UpdateProgress(_progress, STATUS);
            yield return null;
        }

        private IEnumerator UpdateProgressWhileWorking(float stepPerSecond)
        {
            while (IsWorking())
            {
                CalculatCurrentProgress(stepPerSecond);
                Singleton<ModelImportBase>.Instance.UpdateProgress(_progress, STATUS);
                yield return null;
            }
        }

        /// <summary>
        /// Gets the file size of the file at <see cref="_path"/>.
        /// </summary>
        /// <returns></returns>
        private long GetFileSize()
        {
            var fileinfo = new FileInfo(_path);
            return fileinfo.Length;
        }

        /// <summary>
        /// Is working if and only if <see cref="_fileImportThread"/> is not done.
        /// </summary>
        /// <returns></returns>
        private bool IsWorking()
        {
            return !_fileImportThread.IsDone;
        }

        /// <summary>
        /// Calculates the percentage value for the progress bar based on the file size.
        /// </summary>
        private void CalculatCurrentProgress(float stepPerSecond)
        {
            // Full speed up to 90, then a tenth of that speed, capped at 99 until the thread
            // finishes.
            if (_progress < 90f)
            {
                _progress += Time.unscaledDeltaTime * stepPerSecond;
                return;
            }

            if (_progress < 99f)
            {
                _progress += Time.unscaledDeltaTime * stepPerSecond * 0.1f;
                _progress = _progress > 99 ? 99 : _progress;
            }
        }

        private IEnumerator FinishProgress(float stepPerSecond)
        {
            while (_progress < 100f)
            {
                // Finishing runs ten times the base speed and stops at exactly 100.
                _progress += Time.unscaledDeltaTime * stepPerSecond * 10f;
                _progress = _progress > 100f ? 100f : _progress;
                Singleton<ModelImportBase>.Instance.UpdateProgress(_progress, STATUS);
                yield return null;
            }
        }

        /// <summary>
        /// Returns a progress step per second relative to a file size of 1GB.
        /// </summary>
        /// <param name="filesize"></param>
        /// <returns>Example inputs: 1073741824 (in bytes) => Return value: 1.00</returns>
        private float CalculateProgressPerSecond(long filesize)
        {
            return 1073741824f/filesize;
        }

        /// <summary>
        /// Aborts the import if one is ongoing. Does nothing otherwise.
        /// </summary>
        public void Abort()
        {
            // Does nothing if no import thread was ever started.
            _fileImportThread?.Abort();
            if (_progressRoutine != null)
            {
                _exceptionThrown = new Exception("Import aborted");
            }
        }

        /// <summary>
        /// Invokes the failure event and sets the exception that will be passed to the invoked delegate.
        /// </summary>
        /// <param name="ex">The exception that caused the failure</param>
        private void InvokeFailureEvent(Exception ex)
        {
            // The exception is stored before the delegate runs, so handlers can read it.
            _exceptionThrown = ex;
            ImportFailed(this, ex);
        }
    }

}
