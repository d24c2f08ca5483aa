/*
 * Runs the last import step on a worker thread. It stops the Datakit API, optimizes the
 * construction tree for every format except XVR, and then regroups nodes that sit directly in the
 * last assembly tree's root. OnFinished tells the facade either that finalization is done or which
 * exception ended it.
 */
using CAD2VR.CADImport.Conversion.Threaded.InternalContainers;
using CAD2VR.CADImport.Conversion.Threaded.InternalCrawler;
using CAD2VR.CADImport.Importer;
using CAD2VR.CADImport.Threaded;
using CAD2VR.CADImport.Util;
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.DataModel.Data.Rendered;
using CAD2VR.DataModel.Optimization;
using MellaRix;
using MellaRix.Data.Import;
using System.Collections.Generic;

namespace CAD2VR.CADImport.Conversion
{
    public class FinalizationThread : RoutineThread
    {
        private ImportFacade _facade;

        public FinalizationThread(ImportFacade facade)
        {
            _facade = facade;
        }

        protected override void OnFinished()
        {
            base.OnFinished();
            if (ExceptionThrown == null)
            {
                _facade.FinalizationFinished();
            }
            else
            {
                _facade.ReportException(ExceptionThrown);
            }
        }

        protected override void ThreadFunction()
        {
            ImportTimer.Instance.Watch("Finalization", () =>
            {
                // The API is stopped first, so none of the steps below may call into Datakit.
                ApiContainer.StopApi();

                if (Singleton<ModelImportBase>.Instance.CurrentFormat.ID != FileFormat.FormatID.XVR)
                {
                    OptimizeDataModel();
                }

                if(ShouldNodesInRootGetComponents())
                {
                    MoveNodesInRoot();
                }
            });
        }

        /// <summary>
        /// Walks the part of the last assembly tree's root. For each node there that has LOD
        /// groups, it adds a component, a body component and a new node under a shared "[Unsorted]"
        /// component, which is made once, on the first such node. The LOD groups move to the new
        /// node and the old node keeps an empty list. If no node has LOD groups, nothing is added.
        /// </summary>
        private void MoveNodesInRoot()
        {
            var factory = _facade.Factory;
            var allTrees = (factory.GetScene() as InternalScene).AssemblyTrees;
            var lastTree = allTrees[allTrees.Length - 1];
            var rootComp = lastTree.Root;


            int newRootID = -1;

            factory.DoInPart(rootComp.AssemblyID, (data, _, __) =>
            {
                if(data is InternalNode)
                {
                    InternalNode node = data as InternalNode;
                    if(node.LODGroups != null && node.LODGroups.Count > 0)
                    {
                        if(newRootID == -1)
                        {
                            newRootID = factory.AddComponent("[Unsorted]", 2, true, rootComp.AssemblyID);
                        }

                        int compID = factory.AddComponent(node.Name, 0, true, newRootID);
                        int bodyCompID = factory.AddComponent(node.Name, 1, true, compID);
                        int nodeID = factory.AddNode(node.Name, new int[]{ bodyCompID });

                        var newNode = factory.GetById<InternalNode>(nodeID);
                        newNode.LODGroups = node.LODGroups;
                        node.LODGroups = new List<InternalLODGroup>();
                    }
                }
            });
        }

        /// <summary>
        /// Returns true, so MoveNodesInRoot runs on every finalization.
        /// </summary>
        private bool ShouldNodesInRootGetComponents()
        {
            return true;
        }

        private void OptimizeDataModel()
        {
            var factory = _facade.Factory;
            var optimizer = new ConstructionTreeOptimizer(factory.GetScene() as InternalScene);
            optimizer.Optimize();
        }
    }
}
