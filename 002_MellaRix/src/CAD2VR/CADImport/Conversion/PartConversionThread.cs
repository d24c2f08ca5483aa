/*
 * Drives the conversion of prepared components through four crawlers and blocks its worker thread
 * until every input component has reported back. The crawlers start in the constructor.
 * ThreadFunction routes part components to the component crawler and all other components to the
 * tree conversion crawler, and the ICrawlerCallback methods pass each node from one crawler to the
 * next. ComponentFinished counts results and releases the wait once the count matches the input
 * count, while Abort releases it early. Start must run before any component finishes, because
 * Start creates the wait handle.
 */
using CAD2VR.CADImport.Conversion.Threaded.InternalContainers;
using CAD2VR.CADImport.Conversion.Threaded.InternalCrawler;
using CAD2VR.CADImport.Importer;
using CAD2VR.CADImport.Threaded;
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace CAD2VR.CADImport.Conversion
{
    public class PartConversionThread : RoutineThread, ICrawlerCallback
    {
        /// <summary>
        /// Name of the component the component crawler is handling, or an empty string when there
        /// is none.
        /// </summary>
        public string CurrentComponent
        {
            get
            {
                var curComp = _componentCrawler.CurrentComponent;
                if (curComp != null)
                    return curComp.Name;
                else
                    return "";
            }
        }
        public ICollection<VirtualComponent> InputVComponents { get; set; } = new List<VirtualComponent>();

        private ImportFacade _facade;
        private MonoBehaviour _observer;
        private ComponentCrawler _componentCrawler;
        private NodeCrawler _nodeCrawler;
        private TesselationCrawler _tesselationCrawler;
        private TreeConversionCrawler _treeConversionCrawler;
        private bool _isAborting;
        private AutoResetEvent _waitHandle;
        private int _processedComponents;
        private int _totalNumberComponents;

        public PartConversionThread(ImportFacade facade, MonoBehaviour observer, bool suppressThreading)
        {
            _facade = facade;
            _observer = observer;
            _componentCrawler = new ComponentCrawler(facade.Factory, this, suppressThreading);
            _nodeCrawler = new NodeCrawler(this, suppressThreading);
            _tesselationCrawler = new TesselationCrawler(this, suppressThreading);
            _treeConversionCrawler = new TreeConversionCrawler(facade.Factory, this, suppressThreading);

            StartCrawlers();
        }

        protected override void ThreadFunction()
        {
            EnqueueInput();
            // Waits until ComponentFinished has counted every input or Abort signals; an abort
            // that happened before this point skips the wait.
            if (!_isAborting) { _waitHandle.WaitOne(); }
        }

        private void EnqueueInput()
        {
            // Set before enqueuing, so ComponentFinished calls that arrive while the loop still runs
            // count towards it. Zero inputs leave the wait open until Abort.
            _totalNumberComponents = InputVComponents.Count;
            foreach (var vComp in InputVComponents)
            {
                // Part components start at the component crawler; every other component type skips
                // it and goes straight to tree conversion.
                if (vComp.dtkComponent.ComponentType() == (int) LorneNex.Dtk_EnumComponentType.DTK_PARTCOMPONENT)
                {
                    _componentCrawler.Enqueue(vComp);
                }
                else
                {
                    vComp.EnqueueInTreeConversionCrawler();
                }
            }
        }

        protected override void OnFinished()
        {
            base.OnFinished();
            // The crawlers stop first, so no late ComponentFinished can reach Set on a closed handle.
            StopCrawlers();
            _waitHandle.Close();
            // An Abort after the end (a failed import aborts the importer) then finds no handle to signal.
            _waitHandle = null;

            _facade.PartConversionFinished();
        }

        public override void Start(MonoBehaviour observer)
        {
            // The handle is created here rather than in the constructor, so each Start gets a
            // fresh unsignalled handle.
            _waitHandle = new AutoResetEvent(false);
            base.Start(observer);
        }

        public override void Abort()
        {
            // The flag is set before signalling, so the callbacks below stop forwarding work once
            // the wait is released.
            _isAborting = true;
            if (_waitHandle != null)
            {
                _waitHandle.Set();
            }
            base.Abort();
        }

        private void StartCrawlers()
        {
            if (_isAborting) { return; }

            _componentCrawler.Start(_observer);
            _nodeCrawler.Start(_observer);
            _tesselationCrawler.Start(_observer);
            _treeConversionCrawler.Start(_observer);
        }

        private void StopCrawlers()
        {
            _componentCrawler.Dispose();
            _nodeCrawler.Dispose();
            _tesselationCrawler.Dispose();
            _treeConversionCrawler.Dispose();
        }

        /// <summary>
        /// This and the callbacks below do nothing once aborting, so no new work enters the
        /// crawlers.
        /// </summary>
        public void ProcessNode(VirtualNode vNode)
        {
            if (_isAborting) { return; }
            _nodeCrawler.Enqueue(vNode);
        }

        public void ConstructionTreeProcessed()
        {
            if (_isAborting) { return; }
            _componentCrawler.ComponentLoadFinished();
        }

        public void TesselateBodies(VirtualNode vNode)
        {
            if (_isAborting) { return; }
            _tesselationCrawler.Enqueue(vNode);
        }

        public void ConvertToInternalTree(VirtualNode vNode)
        {
            if (_isAborting) { return; }
            _treeConversionCrawler.Enqueue(vNode);
        }

        public void ComponentFinished(VirtualComponent virtualComponent)
        {
            _facade.ComponentFinished(virtualComponent);
            _processedComponents++;
            // The test is equality rather than greater-than, so the handle is signalled once, when
            // the last input component reports.
            if (_processedComponents == _totalNumberComponents)
            {
                _waitHandle.Set();
            }
        }

        public void ReportException(Exception err)
        {
            _facade.ReportException(err);
        }
    }
}
