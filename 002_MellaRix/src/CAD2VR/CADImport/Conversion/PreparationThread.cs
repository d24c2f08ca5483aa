/*
 * Prepares an import on a worker thread. It starts the Datakit API, opens the file at PathInput,
 * logs any missing referenced files, builds the assembly tree and then wraps its Datakit
 * components in VirtualComponents. These steps must run in that order because each one uses fields
 * set by the one before. On success OnFinished passes the component count and list to the facade,
 * which starts part conversion; on failure it reports the exception.
 */
using CAD2VR.CADImport.Conversion.Threaded.InternalContainers;
using CAD2VR.CADImport.Importer;
using CAD2VR.CADImport.Threaded;
using CAD2VR.DataModel.Data.AssemblyTree;
using MellaRix;
using MellaRix.Configuration;
using MellaRix.Data.Import;
using LorneNex;
using System;
using System.Collections.Generic;

namespace CAD2VR.CADImport.Conversion
{
    public class PreparationThread : RoutineThread
    {
        /// <summary>
        /// Path of the file to import; it must be set before the thread starts.
        /// </summary>
        public string PathInput { get; set; }

        private ISceneFactory _sceneFactory;
        private ConverterFactory _converterFactory;

        private IDtk_API _api;
        private IDtk_MainDoc _document;
        /// <summary>
        /// Maps each Datakit component to the ID of the InternalComponent that the assembly tree
        /// converter built for it.
        /// </summary>
        private Dictionary<IDtk_Component, int> _componentMap;
        /// <summary>
        /// Holds only the VirtualComponents created in this run, one per distinct Datakit component
        /// ID.
        /// </summary>
        private List<VirtualComponent> _virtualComponents;

        private ImportFacade _facade;
        private ModelImportBase _importManager;
        private readonly VComponentFactory _virtualComponentFactory;

        public PreparationThread(ImportFacade facade, VComponentFactory virtualComponentFactory)
        {
            _facade = facade;
            _sceneFactory = facade.Factory;
            _converterFactory = facade.ConverterFactory;
            _virtualComponentFactory = virtualComponentFactory;
        }

        protected override void OnFinished()
        {
            base.OnFinished();
            if (ExceptionThrown == null)
            {
                EndPreparation();
            }
            else
            {
                _facade.ReportException(ExceptionThrown);
            }
        }

        protected override void ThreadFunction()
        {
            Util.ImportTimer.Instance.Watch("Preparation", () =>
            {
                StartAPI();
                OpenDocument();
                CheckForMissingReferences();

                BuildAssemblyTree();
                CreateVirtualComponents();
            });
        }

        private void EndPreparation()
        {
            int nbComponents = _virtualComponents.Count;
            _facade.SetTotalNumberOfComponents(nbComponents);
            _facade.ConvertParts(_virtualComponents);
        }

        /// <summary>
        /// Components that share a Datakit ID share one VirtualComponent, which collects all their
        /// InternalComponents. For example, three map entries with the same ID give one
        /// VirtualComponent with three InternalComponents, and the log line reads 1/3. An ID the
        /// factory already knows is reused but is not added to the list again.
        /// </summary>
        private void CreateVirtualComponents()
        {
            _virtualComponents = new List<VirtualComponent>(_componentMap.Count);
            foreach (var item in _componentMap)
            {
                IDtk_Component dtkComp = item.Key;
                InternalComponent icomp = _sceneFactory.GetById<InternalComponent>(item.Value);
                uint id = dtkComp.GetID();

                VirtualComponent vComp;
                if (!_virtualComponentFactory.ComponentExists(id))
                {
                    vComp = _virtualComponentFactory.CreateVirtualComponent(id);
                    vComp.dtkComponent = dtkComp;
                    vComp.Name = dtkComp.Name();

                    _virtualComponents.Add(vComp);
                }
                else
                {
                    vComp = _virtualComponentFactory.GetVirtualComponent(id);
                }

                vComp.internalComponents.Add(icomp);
            }

            CCLogger.LogInfo($"{_virtualComponents.Count}/{_componentMap.Count}");
        }

        /// <summary>
        /// Rotation comes from the format's configured up axis and scale from its configured unit;
        /// the converter's component map is kept for CreateVirtualComponents.
        /// </summary>
        private void BuildAssemblyTree()
        {
            var converter = _converterFactory.CreateAssemblyTreeConverter();
            float[] defaultRotation = GetDefaultRotation();
            var scale = ConfigManager.Instance.Import.Format(_importManager.CurrentFormat.ID).Unit;
            converter.BuildTree(_document, PathInput, defaultRotation, scale);

            _componentMap = converter.ComponentAssemblyIDMap;
        }

        private float[] GetDefaultRotation()
        {
            FormatConfig.Axis upAxis = ConfigManager.Instance.Import.Format(Singleton<ModelImportBase>.Instance.CurrentFormat.ID).UpAxis;

            return DefaultRotationConverter.GetDefaultRotation(upAxis);
        }

        /// <summary>
        /// Sets _importManager, which BuildAssemblyTree reads, so this step must run first.
        /// </summary>
        private void StartAPI()
        {
            _importManager = Singleton<ModelImportBase>.Instance;

            ApiContainer.StartApi();
            _api = ApiContainer.Api;
        }

        private void OpenDocument()
        {
            _document = _api.OpenDocument(PathInput);
        }

        /// <summary>
        /// Logs each missing reference as a warning and disposes it; missing files do not stop the
        /// import.
        /// </summary>
        private void CheckForMissingReferences()
        {
            //Check whether there are any missing references
            IDtk_Tab<IDtk_String> missingReferences = new Dtk_Tab<IDtk_String>();
            _document.GetMissingComponentList(ref missingReferences);
            int nbMissingReferences = missingReferences.GetSize();
            if (nbMissingReferences > 0)
            {
                for (int i = 0; i < nbMissingReferences; i++)
                {
                    IDtk_String missingReference = missingReferences.GetElement(i);
                    CCLogger.LogWarning($"Reference file missing: {missingReference.GetValue()}");
                    missingReference.Dispose();
                }
            }
            missingReferences.Dispose();
        }
    }
}
