/*
 * Loads one CAD component at a time through the Dtk API, turns its node hierarchy into VirtualNode
 * objects registered with the scene factory, and passes the component along a chain of crawlers.
 * Process runs under an instance lock and takes the import manager's GlobalLock around each API
 * read, so those reads are serialized with any other code taking that lock. After handing the
 * component to the node crawler, it blocks on an AutoResetEvent until ComponentLoadFinished or
 * Abort signals it. It then ends the component and queues it for tesselation. Components that are
 * unavailable or fail to exist go to the tree conversion crawler instead.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using MellaRix;
using MellaRix.Configuration;
using MellaRix.Data;
using MellaRix.Data.Import;
using LorneNex;
using UnityEngine;
using CAD2VR.CADImport.Conversion.Threaded.InternalContainers;
using CAD2VR.CADImport.Textures;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.CADImport.Util;

namespace CAD2VR.CADImport.Conversion.Threaded.InternalCrawler
{
    /// <summary>
    /// Crawler that handles the component level tesselation
    /// </summary>
    
    public class ComponentCrawler : CrawlerAbstract<VirtualComponent>
    {
        /// <summary>
        /// Error codes from DtkErrorStatus that Process tolerates or handles specially when
        /// ReadComponent throws; the last one has no named DtkErrorStatus member here and is
        /// matched only together with the FBX format.
        /// </summary>
        private const int ErrorComponentAlreadyLoaded = (int)DtkErrorStatus.dtkErrorComponentAlreadyLoaded;
        private const int ErrorCannotCompute = (int)DtkErrorStatus.dtkErrorCannotCompute;
        private const int ErrorEmptyFile = (int)DtkErrorStatus.dtkErrorEmptyFile;
        private const int ErrorFileNotExist = (int)DtkErrorStatus.dtkErrorFileNotExist;
        private const int Sw3dReadErrorMissingConfiguration = (int)DtkErrorStatus.dtkSw3dReadErrorMissingConfiguration;
        private const int ErrorProductDataReadWarningComponentVoid = -1003;

        #region crawler specific variables

        /// <summary>
        /// _locker serializes Process on this instance, so only one component at a time sits
        /// between being read and being ended, which lets the single _waitHandle belong to that one
        /// component.
        /// </summary>
        private readonly object _locker = new object();

        private VirtualComponent _currentComponent;
        /// <summary>
        /// Component now inside Process, or null before the first one and after each is ended;
        /// access goes through _statusLock so other threads can read it while Process holds
        /// _locker.
        /// </summary>
        public VirtualComponent CurrentComponent
        {
            get
            {
                VirtualComponent retVal;
                lock (_statusLock)
                {
                    retVal = _currentComponent;
                }

                return retVal;
            }
            protected set
            {
                lock (_statusLock)
                {
                    _currentComponent = value;
                }
            }
        }
        
        //setting up synchronisation
        AutoResetEvent _waitHandle = new AutoResetEvent(false);

        #endregion

        /// <summary>
        /// Receives every node and texture this crawler creates and returns the ids stored in
        /// InternalNodeId and TextureID.
        /// </summary>
        private readonly ISceneFactory _sceneFactory;
		/// <summary>
		/// Shared import singleton that supplies the current file format and the GlobalLock taken
		/// around API reads.
		/// </summary>
		private ModelImportBase _importManager;

        /// <summary>
        /// Guards only _currentComponent and is separate from _locker, so the CurrentComponent
        /// getter does not block for the whole of Process.
        /// </summary>
        private readonly object _statusLock = new object();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="callbacks">Attach a callback handler.</param>
        /// <param name="suppressThreading">If true, it will suppress crawler from threading.</param>
        public ComponentCrawler(ISceneFactory sceneFactory, ICrawlerCallback callbacks,
            bool suppressThreading = false) : base(callbacks, suppressThreading)
        {
            // maxThreads of 1 together with _locker keeps components moving through Process one
            // after another.
            State = "N/A";
            maxThreads = 1;
            _sceneFactory = sceneFactory;
            _importManager = Singleton<ModelImportBase>.Instance;
        }
        /// <summary>
        /// Apart from the abort checks, every early return sends the component to the tree
        /// conversion crawler instead of the node and tesselation crawlers. Only a component whose
        /// read produced a node, or a tolerated error, goes on to the node crawler.
        /// </summary>
        protected override void Process(VirtualComponent virtualComponent)
        {
            IDtk_Component dtkComponent = virtualComponent.dtkComponent;
            var api = ApiContainer.Api;
            IDtk_Node dtkNode = null;

            State = "Waiting for internal lock";
            lock (_locker)
            {
                State = "locked";
                // Abort may have been requested while this thread waited for _locker; returning
                // here leaves the component unqueued.
                if (_abortInProgress) return;

                CurrentComponent = virtualComponent;

                var readGraphicalData = false;
                var availability = dtkComponent.ComponentAvailability();
                // An availability of 0 counts as unavailable; any other value counts as available.
                var componentIsAvailable = availability != 0;
                // Because such a component is unavailable, the read condition below is false
                // whatever the graphical read returns, so this block is always followed by the
                // else branch.
                if (_importManager.CurrentFormat == FileFormat.SolidWorks && !componentIsAvailable)
                {
                    State = "Waiting for lock - graphic read";
                    var globalLock = _importManager.GlobalLock;
                    var lockTaken = false;
                    try
                    {
                        // Monitor.Enter with lockTaken, paired with the finally, releases
                        // GlobalLock only if it was acquired, even when the read throws.
                        Monitor.Enter(globalLock, ref lockTaken);
                        State = "Read Graphical Data";
                        readGraphicalData = ReadGraphicalData(virtualComponent, dtkComponent);
                        virtualComponent.EnqueueInTreeConversionCrawler();
                    }
                    finally
                    {
                        if (lockTaken) Monitor.Exit(globalLock);
                    }
                }


                // Non-short-circuit & on two plain booleans behaves like &&. ReadComponent runs
                // only for available components that were not read as graphical data.
                if (!readGraphicalData & componentIsAvailable)
                {
                    //loading the actual component
                    try
                    {
                        State = "Waiting for lock - component read";

                        var globalLock = _importManager.GlobalLock;
                        var lockTaken = false;
                        try
                        {
                            Monitor.Enter(globalLock, ref lockTaken);
                            State = "Read Component";
                            // dtkNode stays null if ReadComponent throws one of the tolerated
                            // codes below; BuildVirtualTree then returns at once and no nodes are
                            // created.
                            dtkNode = api.ReadComponent(dtkComponent);
                        }
                        finally
                        {
                            if (lockTaken) Monitor.Exit(globalLock);
                        }
                    }
                    catch (Dtk_Exception ex)
                    {
                        string name = virtualComponent.Name;
                        State = "Read Component Error: " + ex.ErrorCode.ToString();
                        // Already loaded, cannot compute, empty file and missing configuration are
                        // only logged, and processing continues with a null dtkNode.
                        if (ex.ErrorCode == ErrorComponentAlreadyLoaded)
                        {
                            CCLogger.LogInfo("dtkErrorComponentAlreadyLoaded: " + name);
                        }
                        else if (ex.ErrorCode == ErrorCannotCompute)
                        {
                            CCLogger.LogWarning("dtkErrorCannotCompute: " + name);
                        }
                        else if (ex.ErrorCode == ErrorEmptyFile)
                        {
                            CCLogger.LogWarning("dtkErrorEmptyFile: " + name + " - " + availability);
                        }
                        else if (ex.ErrorCode == ErrorFileNotExist)
                        {
                            CCLogger.LogWarning("dtkErrorFileNotExist: " + name + " - " + availability);
                            // A missing file still gets EndComponent and goes to the tree
                            // conversion crawler, skipping texture, tree building and the node and
                            // tesselation crawlers.
                            api.EndComponent(dtkComponent);
                            virtualComponent.EnqueueInTreeConversionCrawler();
                            return;
                        }
                        else if (ex.ErrorCode == Sw3dReadErrorMissingConfiguration)
                        {
                            CCLogger.LogInfo("dtkSw3dReadErrorMissingConfiguration: " + name);
                        }
                        else if (ex.ErrorCode == ErrorProductDataReadWarningComponentVoid
                                 && _importManager.CurrentFormat == FileFormat.FBX)
                        {
                            // this case happens all the time the file is correct but there is nothing to load from
                            CCLogger.LogInfo("FBX : ReadComponent = null " + name + " - " + availability);
                            // Handled exactly like a missing file: ended and sent to the tree
                            // conversion crawler.
                            api.EndComponent(dtkComponent);
                            virtualComponent.EnqueueInTreeConversionCrawler();
                            return;
                        }
                        else
                            throw;
                    }
                }
                else
                {
                    // Reached for every unavailable component, including each SolidWorks one that
                    // went through the graphical read; EndComponent is not called on this path.
                    virtualComponent.EnqueueInTreeConversionCrawler();
                    return;
                }

                State = "Read Texture";
                // Texture lookup and tree building both finish before the component is handed to
                // the node crawler, so RootNode, TextureID and the node count are already set by
                // then.
                ReadComponentTexture(virtualComponent);

                State = "Build Tree";
                ImportTimer.Instance.Watch("BuildVirtualTree", () =>
                {
                    BuildVirtualTree(virtualComponent, dtkNode);
                });

                virtualComponent.EnqueueInNodeCrawler();

                // On abort the component is ended and Process returns without waiting on
                // _waitHandle.
                if (_abortInProgress)
                {
                    api.EndComponent(dtkComponent);
                    return;
                }

                State = "Waiting";

                //waiting until NodeCrawler has finished
                _waitHandle.WaitOne();

                State = "Ending";
                // EndComponent comes only after the wait, so the node crawler is done with this
                // component's nodes before the component is ended.
                api.EndComponent(dtkComponent);

                CurrentComponent = null;

                // An Abort that released the wait skips the tesselation crawler.
                if (_abortInProgress) return;

                virtualComponent.EnqueueInTesselationCrawler();

                // activeThreads comes from the base class; State goes back to N/A only while it
                // reads 1.
                if (activeThreads == 1)
                {
                    State = "N/A";
                }
            }
        }

        /// <summary>
        /// A Dtk_Exception from the graphical read is logged as a Unity warning and reported as
        /// false; other exceptions reach Process.
        /// </summary>
        private bool ReadGraphicalData(VirtualComponent virtualComponent, IDtk_Component item)
        {
            bool result = false;
            try
            {
                result = InternalGraphicalRead(virtualComponent, ref item);
            }
            catch (Dtk_Exception e)
            {
                Debug.LogWarning(e);
            }

            return result;
        }

        /// <summary>
        /// Builds a single-node tree from the component's graphical data. Every non-null mesh is
        /// converted and merged through one MeshBuilder into one VirtualMesh array, held by a node
        /// with ID 0, no DtkNode and the name GraphicalData.
        /// </summary>
        private bool InternalGraphicalRead(VirtualComponent virtualComponent, ref IDtk_Component item)
        {
            var api = ApiContainer.Api;
            IDtk_GraphicalData graphicalData = api.ReadComponentGraphic(item);
            if (!graphicalData.IsNull())
            {
                Dtk_Mesh[] meshes = new Dtk_Mesh[graphicalData.GetNumMeshes()];
                var outputMeshB = new MeshBuilder();
                for (int j = 0; j < meshes.Length; j++)
                {
                    var mesh = graphicalData.GetMesh(j);

                    if (!mesh.IsNull())
                    {
                        var m = new DatakitMeshConverter();
                        foreach (var outputMesh in m.ConvertFromDatakit(mesh, false))
                        {
                            outputMeshB.AddMesh(outputMesh);
                        }
                    }
                }

                var outputMeshes = new VirtualMesh[1][];
                outputMeshes[0] = outputMeshB.GetMeshes();

                var node = new VirtualNode
                {
	                DtkNode = null,
	                VirtualComponent = virtualComponent,
	                ID = 0,
	                Name = "GraphicalData",
	                Meshes = new List<VirtualMesh[]>(outputMeshes)
                };
                
                var componentIds = new List<int>();
                virtualComponent.internalComponents.ForEach(
						c =>
						{
							componentIds.Add(c.AssemblyID);
						});

				// The node is registered with parent -1 as a root and tagged with the AssemblyID
				// of each entry in internalComponents, as BuildVirtualTree does for its root.
				node.InternalNodeId = _sceneFactory.AddNode(node.Name, componentIds.ToArray(), -1);
                          
                // On success, NumberOfConversions is 1 and RootNode is this node; null graphical
                // data returns false with neither set.
                virtualComponent.NumberOfConversions = 1;
                virtualComponent.RootNode = node;
                return true;
            }

            return false;
        }

        private void ReadComponentTexture(VirtualComponent virtualComponent)
        {
            // TextureID is reset to -1 first. It stays -1 when the component has no info, render
            // info or texture, or when reading fails before AddTexture returns.
            virtualComponent.TextureID = -1;

            var info = virtualComponent.dtkComponent.GetInfos();
            if (info.IsNull())
            {
                return;
            }

            var renderInfo = info.GetRenderInfos();
            if (renderInfo.IsNull())
            {
                return;
            }

            var textureInfo = renderInfo.GetTexture();
            if (textureInfo.IsNull())
            {
                return;
            }

            try
            {
                var texture = TextureReader.CreateTextureReader(textureInfo).ToVirtualTexture();
                // Textures with raw data go to the scene factory as file bytes plus file type,
                // others as a color array; both keep scale and offset.
                if (texture.HasRawData)
                {
                    virtualComponent.TextureID =
                        _sceneFactory.AddTexture(texture.Width, texture.Height, texture.FileData, texture.FileType,
                            texture.Scale, texture.Offset);
                }
                else
                {
                    virtualComponent.TextureID =
                        _sceneFactory.AddTexture(texture.Width, texture.Height, texture.Colors, texture.Scale,
                            texture.Offset);
                }

                // Every internal component receives the scene factory's texture for the new id.
                virtualComponent.internalComponents.ForEach(comp =>
                {
                    comp.Texture = _sceneFactory.GetTexture(virtualComponent.TextureID);
                });
            }
            catch (NoTextureFoundException)
            {
            }
            catch (Exception ex)
            {
                // NoTextureFoundException is ignored silently; any other exception is logged and
                // the import goes on without a texture.
                CCLogger.LogError(ex);
            }
        }

        /// <summary>
        /// Called by the node crawler if the component tesselation is finished.
        /// </summary>
        public void ComponentLoadFinished()
        {
            // Set releases the one WaitOne in Process. An AutoResetEvent set with no waiter stays
            // signalled, so a call arriving before Process starts waiting is not lost.
            _waitHandle.Set();
        }

        /// <summary>
        /// Stack entry pairing a Dtk node still to visit with the VirtualNode it will be attached
        /// to; parent is null for the component's root.
        /// </summary>
        struct ConstructionTreeStackItem
        {
            public IDtk_Node dtkNode;
            public VirtualNode parent;

            public ConstructionTreeStackItem(IDtk_Node dtkNode, VirtualNode parent)
            {
                this.dtkNode = dtkNode;
                this.parent = parent;
            }
        };

        /// <summary>
        /// Computes the tree of a component
        /// </summary>
        /// <returns>The internal component generated by the crawler</returns>
        private VirtualComponent BuildVirtualTree(VirtualComponent vComponent, IDtk_Node node)
        {
            // A null or null-wrapped node, as after a tolerated read error, leaves the component
            // unchanged.
            if (node == null || node.IsNull())
            {
                return vComponent;
            }


            // An explicit stack replaces recursion, so tree depth does not grow the call stack.
            Stack<ConstructionTreeStackItem> stack = new Stack<ConstructionTreeStackItem>();

            stack.Push(new ConstructionTreeStackItem(node, null));

            while (stack.Count > 0)
            {
                var item = stack.Pop();

                int blankStatus = item.dtkNode.GetInfos().GetBlankedStatus();
                // Blanked status 1 or 2 drops the node and, since its children are never pushed,
                // its whole subtree.
                if ((blankStatus == 1) || (blankStatus == 2))
                {
                    continue;
                }

                string name = item.dtkNode.Name();
                if (name.Length == 0)
                    name = "unnamed node";
                var curFormat = Singleton<ModelImportBase>.Instance.CurrentFormat.ID;
                // JT nodes named PMIBLOC and Creo nodes whose name contains Quilt are dropped with
                // their subtrees in the same way.
                if (curFormat == FileFormat.FormatID.JT && (name == "PMIBLOC"))
                    continue;
                if (curFormat == FileFormat.FormatID.Creo_ProE && name.Contains("Quilt"))
                    continue;

                VirtualNode virtualNode = new VirtualNode();

                virtualNode.DtkNode = item.dtkNode;
                virtualNode.VirtualComponent = vComponent;
                virtualNode.ID = item.dtkNode.GetID();
                virtualNode.Name = name;

                using (IDtk_Info info = item.dtkNode.GetInfos())
                {
                    if (!info.IsNull())
                    {
                        using (IDtk_RGB color = info.GetColor())
                        {
                            if (color.HasColor())
                                virtualNode.Color = color.GetAsArray();
                        }
                    }
                }

                var parentNodeId = -1;
                List<int> componentIds = new List<int>();

                // The first popped node is the root. It becomes RootNode and is the only node
                // registered with the internal components' AssemblyIDs. Every other node gets an
                // empty id list under its parent's InternalNodeId. If the root itself is dropped
                // above, the loop ends with RootNode unchanged and nothing added.
                if (item.parent == null)
                {
                    vComponent.RootNode = virtualNode;
                    for (int i = 0; i < vComponent.internalComponents.Count; i++)
                    {
                        componentIds.Add(vComponent.internalComponents[i].AssemblyID);
                    }
                }
                else
                {
                    item.parent.AddChild(virtualNode);
                    // The parent's InternalNodeId is already set, because a node is registered
                    // before its children are pushed.
                    parentNodeId = item.parent.InternalNodeId;
                }

                virtualNode.InternalNodeId = _sceneFactory.AddNode(virtualNode.Name, componentIds.ToArray(), parentNodeId);
                // Counts each kept node; NodeCrawler decrements the same counter once per node it
                // processes.
                vComponent.IncrementNumberOfNodes();

                int childCount = item.dtkNode.GetNumChildren();

                // Children are pushed in index order and so popped in reverse. For children A, B,
                // C the parent gets AddChild for C, then B, then A, and each subtree is finished
                // before the next sibling.
                for (int i = 0; i < childCount; i++)
                {
                    IDtk_Node child = item.dtkNode.GetChild(i);

                    stack.Push(new ConstructionTreeStackItem(child, virtualNode));
                }
            }

            return vComponent;
        }

        /// <summary>
        /// Inherited from CrawlerAbstract
        /// </summary>
        public override void Abort()
        {
            // base.Abort runs first, then the flag is set and the handle signalled, so a Process
            // blocked waiting for the node crawler wakes and sees _abortInProgress.
            base.Abort();
            _abortInProgress = true;
            // Also abort own waiting handle
            _waitHandle.Set();
        }

        /// <summary>
        /// Inherited from CrawlerAbstract
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Set before Close releases a thread still waiting in Process before the handle is
                // closed.
                _waitHandle.Set();
                _waitHandle.Close();
            }

            base.Dispose(disposing);
        }
    }
}
