/*
 * Declares the single shared export manager. Subclasses supply the files, the format, progress and
 * abort, and listeners subscribe to the start, success, failure and progress actions.
 */
using CAD2VR.DataModel;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Data.Export
{
    public abstract class ModelExportBase : Singleton<ModelExportBase>
    {
        public abstract List<string> ExportedFiles { get; }
        public abstract IPostImporter PostExport { get; set; }
        /// <summary>
        /// Each action starts as an empty lambda, so it can be invoked before anyone subscribes.
        /// </summary>
        public Action OnExportStarted = () => { };
        public Action<string> OnExportSucceed = (x) => { };
        public Action<Exception> OnExportFailed = (x) => { };
        public Action<ProgressContainer> OnExportProgress = (x) => { };
        public readonly object GlobalLock = new object();
        public abstract FileFormat CurrentFormat { get; }
        public abstract int NumberOfFiles { get; }


        /// <summary>
        /// The base body does nothing; ModelExportManager overrides it.
        /// </summary>
        public virtual void StartModelExport(List<string> files)
        {

        }
        public abstract void UpdateProgress(float percent, string status);

        public abstract void Abort();
    }
}
