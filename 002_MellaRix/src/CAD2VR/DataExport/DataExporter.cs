/*
 * Base class for exporters that run a subclass's enumerator as a Unity coroutine on an owner
 * MonoBehaviour and report the result through two callbacks. Initialize must come before
 * StartExport. It stores the owner, data and target path and clears the abort flag and failure.
 * When the enumerator finishes, success passes the path and failure passes the recorded exception.
 */
using System;
using System.Collections;
using CAD2VR.CADImport.Threaded;
using MellaRix;
using UnityEngine;

namespace CAD2VR.DataExport
{
    public abstract class DataExporter : RoutineThread, I3DExporter
    {
        public Action<I3DExporter, string> ExportSuccessful { get; set; }
        public Action<I3DExporter, Exception> ExportFailed { get; set; }

        protected MonoBehaviour _owner;
        protected bool _isInitialized;
        protected bool _isAborted;
        protected Exception _failure;
        protected object _dataInfo;
        protected string _path;
        
        public virtual void Initialize(MonoBehaviour owner, object dataInfo = null, string path = "")
        {
            _isInitialized = true;
            _isAborted = false;
            _failure = null;
            _dataInfo = dataInfo;
            _path = path;
            _owner = owner;
        }

        public virtual void StartExport()
        {
            if (!_isInitialized)
            {
                throw new Exception("Exporter not initialized");
            }

            _owner.StartCoroutine(ProcessCoroutine());
        }

        protected abstract IEnumerator EnumeratorFunction();
        
        IEnumerator ProcessCoroutine()
        {
            // Yielding the nested enumerator runs it to completion before the outcome checks
            // below.
            yield return EnumeratorFunction();
            // Abort has already raised ExportFailed, so an aborted run reports nothing here.
            if (!_isAborted)
            {
                if (_failure == null)
                {
                    ExportSuccessful(this, _path);
                }
                else
                {
                    ExportFailed(this, _failure);
                }
            }
        }

        protected override void ThreadFunction()
        {
        }

        public override void Abort()
        {
            base.Abort();
            // The flag is set before the callback so that the coroutine's tail stays silent.
            _isAborted = true;
            ExportFailed(this, new Exception("Export Process was aborted"));
        }
    }
}
