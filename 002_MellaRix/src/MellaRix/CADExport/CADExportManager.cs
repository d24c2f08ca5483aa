/*
 * Runs one model export at a time as a coroutine and reports its start, progress, success and
 * failure through events of the ICADExportManager base. StartExport sets the state flags and
 * starts ExportFile. ExportFile picks an exporter by format: OBJ is built from the Unity scene
 * root, and every other supported format from the data model reader. It then waits frame by frame
 * until a result handler clears the in-progress flag. Both handlers clear the shared exporter
 * reference and the flag. Abort stops the exporter on a background thread and reports failure at
 * once.
 */
using CAD2VR.DataExport.OBJ;
using CAD2VR.DataExport.XVR;
using CAD2VR.UnityExport;
using MellaRix.Localization;
using System;
using System.Collections;
using System.Threading;
using UnityEngine;

namespace MellaRix.CADExport
{
    public class CADExportManager : ICADExportManager
    {
        /// <summary>
        /// Exporter of the running export, or null when none runs; set in ExportFile and cleared by
        /// both result handlers.
        /// </summary>
        private I3DExporter _exporter;
        
        private bool _isInProgress = false;
        /// <summary>
        /// Set by Abort and reset only by StartExport, so it stays true after the aborted export
        /// ends.
        /// </summary>
        private bool _isAborting = false;
        
        public override bool IsInProgress
        {
            get { return _isInProgress; }
        }
        
        public override void StartExport(FileFormat format, string path)
        {
            OnExportStarted.Invoke();
            _isInProgress = true;
            _isAborting = false;
            // Unity runs the coroutine at once up to its first yield, so an unsupported format is
            // already reported as failed when this call returns.
            StartCoroutine(ExportFile(format, path));
        }

        private IEnumerator ExportFile(FileFormat format, string path)
        {
            if (!FileFormatUtility.IsSupported(format))
            {
                // The failure handler clears _isInProgress, so the wait loop below ends without
                // yielding.
                ExportFailed(new Exception("File format not supported by the license: " + format));
            }
            else if (format == FileFormat.OBJ)
            {
                UpdateProgress(0, LocalizationManager.Instance.Messages.PROGRESS_EXPORT_PROCESS.Msg);
                _exporter = _3DExportManager.Instance.Export<OBJExporter>(UnityObjectManager.Instance.SceneRoot, path, ExportSucceed, ExportFailed);
            }
            else
            {
                UpdateProgress(0, LocalizationManager.Instance.Messages.PROGRESS_SAVE_PROCESS.Msg);
                _exporter = _3DExportManager.Instance.Export<ModelExporter>(CAD2VR.DataModel.DataManager.Instance.GetReader(), path, ExportSucceed, ExportFailed);
            }
            
            // Keeps the coroutine alive until ExportSucceed or ExportFailed clears the flag; yield
            // null waits one frame per pass.
            while (_isInProgress)
            {
                yield return null;
            }
        }
        
        public override void Abort()
        {
            // Does nothing when no export runs or an abort is already under way.
            if (!IsInProgress) return;
            if (_isAborting) return;
            _isAborting = true;
            
            UpdateProgress(100, LocalizationManager.Instance.Messages.PROGRESS_GENERAL_ABORT.Msg);

            // Stopping the exporter runs off the main thread so the caller does not block. The
            // thread stops only this export's exporter and leaves the fields alone, so an export
            // started from the failure handler below is not touched.
            I3DExporter exporter = _exporter;
            ThreadStart ts = delegate ()
            {
                if (exporter != null)
                {
                    exporter.Abort();
                }
            };
            new Thread(ts).Start();

            // Reports failure at once, without waiting for the thread to finish; this clears the
            // exporter and the in-progress flag of the aborted export.
            ExportFailed(new Exception("CAD Import aborted by the user"));
        }

        public override void UpdateProgress(float percent, string statusTopline)
        {
            OnExportProgress.Invoke(percent, statusTopline, "");
        }

        private void ExportSucceed(object path)
        {
            _exporter = null;
            _isInProgress = false;
            
            // A success that arrives after Abort is reported as a failure instead of firing
            // OnExportSucceed.
            if (_isAborting)
            {
                ExportFailed(new Exception("Import aborted"));
                return;
            }
            
            // path is passed as object; the as cast gives null when it is not a string.
            OnExportSucceed.Invoke(path as String);
        }

        private void ExportFailed(Exception ex)
        {
            _exporter = null;
            _isInProgress = false;

            CCLogger.LogError("Import failed.");
            CCLogger.LogError(ex);
            
            OnExportFailed.Invoke(ex);
        }
    }
}
