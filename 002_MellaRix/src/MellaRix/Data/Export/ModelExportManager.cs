/*
 * Keeps the export manager's bookkeeping. StartModelExport records the paths, resets the abort
 * flag and the counter, and fires OnExportStarted. Unless multiple-file loading is active, it
 * first clears the environment and the exported list. Abort hands the running exporter's Abort to
 * a new thread and drops the reference.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CAD2VR;
using CAD2VR.DataModel;
using MellaRix.Localization;

namespace MellaRix.Data.Export
{
    public class ModelExportManager : ModelExportBase
    {
        private List<string> _exportedFiles = new List<string>();
        public override List<string> ExportedFiles
        {
            get { return _filePaths; }
        }

        public override IPostImporter PostExport
        {
            get; set;
        }

        public override FileFormat CurrentFormat
        {
            get { return _currentFormat; }
        }

        public override int NumberOfFiles
        {
            get { return _filePaths.Count; }
        }

        // Use this for initialization
        void Start()
        {

        }

        /// <summary>
        /// With no exporter running, only the abort flag is set.
        /// </summary>
        public override void Abort()
        {
            _isAborting = true;
            if (_currentExporter == null)
            {
                return;
            }
            UpdateProgress(100f, LocalizationManager.Instance.Messages.PROGRESS_GENERAL_ABORT.Msg);
            // The local copy keeps the exporter for the thread after the field is set to null
            // below, and the separate thread lets this call return without waiting.
            I3DExporter exporter = _currentExporter;
            (new System.Threading.Thread(() =>
            {
                if (exporter != null)
                {
                    exporter.Abort();
                }
            })).Start();
            _currentExporter = null;
            ExportSingleFileFailed(new Exception("CAD Import aborted by the user"));
        }

        public override void StartModelExport(List<string> filePaths)
        {
            _fileStatusOfExport = 1;
            _filePaths = filePaths;
            OnExportStarted();
            _isAborting = false;
            _componentsFinished = 0;
            if (!UserPermissions.IsAddLoadМultipleFilesActive)
            {
                ApplicationManager.Instance.ClearEnvironment();
                _exportedFiles = new List<string>();
            }
            // With multiple-file loading active, new paths are added to the earlier list instead
            // of replacing it.
            _exportedFiles.AddRange(filePaths);
        }

        private void ExportSingleFileFailed(Exception exception)
        {
        }

        public override void UpdateProgress(float percent, string status)
        {
        }

        private FileFormat _currentFormat;
        private List<string> _filePaths;
        private int _fileStatusOfExport;
		private bool _isAborting;
		private I3DExporter _currentExporter;
		private int _componentsFinished;
		private string _currentFile;
	}
}
