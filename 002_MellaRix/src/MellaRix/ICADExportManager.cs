using MellaRix.Configuration;
using MellaRix.Interactions;
using MellaRix.Localization;
using MellaRix.UI;
using Siccity.GLTFUtility.Converters;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MellaRix
{
    /// <summary>
    /// Invoked when a export was successful.
    /// </summary>
    public class ExportSucceedEventful : UnityEvent<string> { }

    /// <summary>
    /// Invoked when a export failed.
    /// </summary>
    public class ExportFailedEvent : UnityEvent<Exception> { }

    /// <summary>
    /// Invoked when a export was started.
    /// </summary>
    public class ExportStartedEvent : UnityEvent { }

    /// <summary>
    /// Invoked when export is in progress.
    /// Percent of the export in [0,100].
    /// </summary>
    public class ExportProgressEvent : UnityEvent<float, string, string> { }

    /// <summary>
    /// Manager class used to Start Export and communicate the Progress of an Export.
    /// </summary>
    public abstract class ICADExportManager : Singleton<ICADExportManager>
    {
        /// <summary>
        /// This lock is not used by this class itself; it exists for callers that share it.
        /// </summary>
        public readonly object GlobalLock = new object();

        public ExportSucceedEventful OnExportSucceed = new ExportSucceedEventful();
        public ExportFailedEvent OnExportFailed = new ExportFailedEvent();
        /// <summary>
        /// The first argument is progress in percent, the second the status text; the exporter
        /// passes an empty third argument.
        /// </summary>
        public ExportProgressEvent OnExportProgress = new ExportProgressEvent();
        public ExportStartedEvent OnExportStarted = new ExportStartedEvent();

        /// <summary>
        /// Implementations decide whether an export counts as running.
        /// </summary>
        public abstract bool IsInProgress { get; }

        public abstract void StartExport(FileFormat format, string path);

        public abstract void UpdateProgress(float percent, string status);
        public abstract void Abort();
    }
}
