/*
 * Abstract singleton base for import processes. It gives subclasses shared event fields, one lock
 * object and the members each importer must supply: imported files, post-importer, format, file
 * count, progress reporting and abort.
 */
using System;
using System.Collections.Generic;

namespace MellaRix.Data.Import
{
    /*
     * 
     * Base class for Import Processes
     * 
     */
    public abstract class ModelImportBase : Singleton<ModelImportBase>
    {
        //Import Events
        public Action OnImportStarted = () => { };
        /// <summary>
        /// Each event starts as an empty lambda, so invoking it without subscribers does not throw.
        /// </summary>
        public Action<ISceneScript> OnImportSucceed = x => { };
        public Action<Exception> OnImportFailed = x => { };
        public Action<ProgressContainer> OnImportProgress = x => { };

        // Lock for import process
        public readonly object GlobalLock = new object();
        
        //Import Abstract Variables
        public abstract List<string> ImportedFiles { get; }
        public abstract IPostImporter PostImporter { get; set; }
        public abstract FileFormat CurrentFormat { get; }
        public abstract int NumberOfFiles { get; }

        /// <summary>
        /// Default does nothing; subclasses that import files override it.
        /// </summary>
        public virtual void StartModelImport(List<string> files) { }

        public abstract void UpdateProgress(float percent, string status);
        public abstract void Abort();
    }
}
