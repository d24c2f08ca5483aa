using System;
using System.Collections.Generic;
using CAD2VR.CADImport.Conversion;
using CAD2VR.CADImport.Conversion.Threaded.InternalContainers;
using MellaRix;
using MellaRix.Data.Import;
using UnityEngine;

namespace CAD2VR.CADImport.Importer
{
    /// <summary>
    /// Runs the stages of a Datakit import in order: preparation (open the document, build the
    /// assembly tree), part conversion (crawlers) and finalization, and passes progress, the end
    /// and the first error to the importer.
    /// </summary>
    public class ImportFacade
    {
        private readonly DtkImport _importer;
        private readonly bool _suppressThreading;
        private readonly object _lock = new object();
        private PreparationThread _preparation;
        private PartConversionThread _partConversion;
        private FinalizationThread _finalization;
        private bool _partConversionStarted;
        private volatile bool _isAborting;
        private bool _exceptionReported;
        private volatile string _stage = "";

        public ImportFacade(DtkImport importer, ISceneFactory factory, bool suppressThreading)
        {
            _importer = importer;
            _suppressThreading = suppressThreading;
            Factory = factory;
            ConverterFactory = new ConverterFactory(factory);
        }

        /// <summary>The scene factory the import writes into.</summary>
        public ISceneFactory Factory { get; }

        public ConverterFactory ConverterFactory { get; }

        /// <summary>The behaviour whose coroutines finish the stages on the Unity thread.</summary>
        private static MonoBehaviour Observer => Singleton<ModelImportBase>.Instance;

        /// <summary>Starts the preparation of the file; the other stages follow on their own.</summary>
        public void StartImport(string path)
        {
            _isAborting = false;
            _exceptionReported = false;
            _partConversionStarted = false;
            _stage = "Preparing";
            _partConversion = new PartConversionThread(this, Observer, _suppressThreading);
            var virtualComponents = new VComponentFactory(_partConversion);
            _preparation = new PreparationThread(this, virtualComponents) { PathInput = path };
            _preparation.Start(Observer);
        }

        /// <summary>The current stage, with the component in work during conversion.</summary>
        public string GetStatus()
        {
            var stage = _stage;
            if (stage == "Converting" && _partConversion != null)
            {
                var component = _partConversion.CurrentComponent;
                return string.IsNullOrEmpty(component) ? stage : $"{stage}: {component}";
            }
            return stage;
        }

        public void SetTotalNumberOfComponents(int numComponents)
        {
            _importer.SetTotalNumberOfComponents(numComponents);
        }

        /// <summary>Starts the part conversion of the prepared components.</summary>
        public void ConvertParts(List<VirtualComponent> virtualComponents)
        {
            if (_isAborting)
                return;
            _stage = "Converting";
            _partConversion.InputVComponents = virtualComponents;
            _partConversionStarted = true;
            _partConversion.Start(Observer);
        }

        public void ComponentFinished(VirtualComponent virtualComponent)
        {
            _importer.ComponentFinished();
        }

        /// <summary>Starts the finalization once all parts are converted.</summary>
        public void PartConversionFinished()
        {
            if (_isAborting)
                return;
            _stage = "Finalizing";
            _finalization = new FinalizationThread(this);
            _finalization.Start(Observer);
        }

        public void FinalizationFinished()
        {
            if (_isAborting)
                return;
            _stage = "Finished";
            _importer.CompleteImport();
        }

        /// <summary>Passes the first error of any stage to the importer; later ones are only logged.</summary>
        public void ReportException(Exception exception)
        {
            lock (_lock)
            {
                if (_exceptionReported)
                {
                    Debug.LogException(exception);
                    return;
                }
                _exceptionReported = true;
            }
            _importer.ReportException(exception);
        }

        /// <summary>
        /// Stops every stage. A part conversion that never started is run empty, so that its
        /// crawler threads end.
        /// </summary>
        public void Abort()
        {
            _isAborting = true;
            _stage = "Aborted";
            _preparation?.Abort();
            if (_partConversion != null)
            {
                _partConversion.Abort();
                if (!_partConversionStarted)
                {
                    _partConversionStarted = true;
                    _partConversion.InputVComponents = new List<VirtualComponent>();
                    _partConversion.Start(null);
                }
            }
            _finalization?.Abort();
        }
    }
}
