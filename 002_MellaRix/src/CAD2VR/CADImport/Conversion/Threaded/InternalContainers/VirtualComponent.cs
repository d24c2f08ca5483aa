/*
 * Tracks one component as its node tree moves through three stages: node processing, body
 * tesselation and conversion into the internal tree. Each stage has a counter guarded by its own
 * lock. Reaching zero on a counter chains to the next step: the nodes counter calls
 * ConstructionTreeProcessed, the bodies counter starts tree conversion, and the conversions
 * counter calls Finish. Each Enqueue method walks the RootNode tree and passes the nodes to the
 * callback. Finish disposes the underlying component and reports completion only once, and only
 * when all three counters are zero.
 */
using System.Collections.Generic;
using CAD2VR.DataModel.Data.AssemblyTree;
using LorneNex;
using UnityEngine;

namespace CAD2VR.CADImport.Conversion.Threaded.InternalContainers
{
    public class VirtualComponent
    {
        /// <summary>
        /// Each counter has its own lock object, so updating one counter never waits on a lock held
        /// for another.
        /// </summary>
        private readonly object _rootNodeLocker = new object();
        private readonly object _nonLocker = new object();
        private readonly object _nobLocker = new object();
        private readonly object _nocLocker = new object();
        private readonly object _conceptionUnitLocker = new object();

        public VirtualComponent(ICrawlerCallback facade)
        {
            _callbacks = facade;
            internalComponents = new List<InternalComponent>();
            // -1 means no texture; TreeConversionCrawler compares a parent's TextureID with -1
            // before it inherits it.
            TextureID = -1;
        }
        
        public List<InternalComponent> internalComponents { get; protected set; }

        public IDtk_Component dtkComponent { get; set; }

        public string Name { get; set; }

        public int[] Color { get; set; }

        public double ConceptionUnitScale
        {
            get
            {
                double tmp;
                lock (_conceptionUnitLocker)
                {
                    tmp = _conceptionUnitScale;
                }

                return tmp;
            }
            set
            {
                lock (_conceptionUnitLocker)
                {
                    _conceptionUnitScale = value;
                }
            }
        }

        public int TextureID { get; set; }

        /// <summary>
        /// Unlike the counters this is not locked; AddChild sets it and Finish clears it.
        /// </summary>
        public VirtualComponent Parent
        {
            get => m_parent;
            set => m_parent = value;
        }

        public VirtualNode RootNode
        {
            get
            {
                VirtualNode tmp = null;
                lock (_rootNodeLocker)
                {
                    tmp = _rootNode;
                }

                return tmp;
            }
            set
            {
                lock (_rootNodeLocker)
                {
                    _rootNode = value;
                }
            }
        }

        public int NumberOfNodes
        {
            get
            {
                var tmp = 0;
                lock (_nonLocker)
                {
                    tmp = _numberOfNodes;
                }

                return tmp;
            }
        }

        public int NumberOfBodies
        {
            get
            {
                var tmp = 0;
                lock (_nobLocker)
                {
                    tmp = _numberOfBodies;
                }

                return tmp;
            }
        }

        public int NumberOfConversions
        {
            get
            {
                var tmp = 0;
                lock (_nocLocker)
                {
                    tmp = _numberOfConversions;
                }

                return tmp;
            }
            set
            {
                lock (_nocLocker)
                {
                    _numberOfConversions = value;
                }
            }
        }

        public void IncrementNumberOfNodes()
        {
            lock (_nonLocker)
            {
                _numberOfNodes += 1;
            }
        }

        /// <summary>
        /// The callback runs while _nonLocker is held, and only on the decrement that lands exactly
        /// on zero.
        /// </summary>
        public void DecrementNumberOfNodes()
        {
            lock (_nonLocker)
            {
                _numberOfNodes -= 1;
                if (_numberOfNodes == 0)
                    _callbacks.ConstructionTreeProcessed();
            }
        }

        public void IncrementNumberOfBodies()
        {
            lock (_nobLocker)
            {
                _numberOfBodies += 1;
            }
        }

        /// <summary>
        /// When the last body is done, tree conversion starts while _nobLocker is still held; the
        /// body-less nodes are dispatched at that point.
        /// </summary>
        public void DecrementNumberOfBodies()
        {
            lock (_nobLocker)
            {
                _numberOfBodies -= 1;
                if (_numberOfBodies == 0)
                    EnqueueInTreeConversionCrawler();
            }
        }

        /// <summary>
        /// Finish runs inside _nocLocker and reads NumberOfConversions again, which takes the same
        /// lock; Monitor locks are reentrant on the same thread.
        /// </summary>
        public void DecrementNumberOfConversions()
        {
            lock (_nocLocker)
            {
                _numberOfConversions -= 1;
                if (_numberOfConversions == 0)
                    Finish();
            }
        }

        /// <summary>
        /// This only links the child to this component; no list of children is kept here.
        /// </summary>
        public void AddChild(VirtualComponent vComp)
        {
            vComp.Parent = this;
        }

        public void EnqueueInNodeCrawler()
        {
            // The conversion counter starts at the node count because each node later decrements
            // it exactly once, either after conversion or when it is skipped. For example, 4 nodes
            // give 4, and the fourth DecrementNumberOfConversions calls Finish.
            NumberOfConversions = NumberOfNodes;
            // With no nodes no decrement would ever reach zero, so the signal is sent directly.
            if (NumberOfNodes == 0)
            {
                _callbacks.ConstructionTreeProcessed();
                return;
            }

            Util.Util.DoInVirtualTree(RootNode, vNode => _callbacks.ProcessNode(vNode));
        }

        public void EnqueueInTesselationCrawler()
        {
            // With no bodies the tesselation stage would never decrement to zero, so conversion
            // starts at once.
            if (NumberOfBodies == 0)
            {
                EnqueueInTreeConversionCrawler();
                return;
            }

            // Only nodes that carry a body go to tesselation; TesselationCrawler sends each of
            // them on to conversion itself.
            Util.Util.DoInVirtualTree(RootNode, vNode =>
            {
                if (vNode.DtkBody != null)
                    _callbacks.TesselateBodies(vNode);
            });
        }

        public bool finished
        {
            get
            {
                // Guarded by ___lock so the check-and-set in Finish sees a consistent value across
                // threads.
                lock (___lock)
                    return _finished;
            }
            set
            {
                lock (___lock)
                {
                    _finished = value;
                }
            }
        }

        public void EnqueueInTreeConversionCrawler()
        {
            // With nothing to convert, the component goes straight to Finish.
            if (NumberOfConversions == 0)
            {
                Finish();
                return;
            }

            Util.Util.DoInVirtualTree(RootNode, vNode =>
            {
                // Nodes with a body are skipped here because TesselationCrawler hands them to
                // conversion after tesselating them.
                if (vNode.DtkBody == null)
                {
                    // A body-less node with no meshes and no texts has nothing to convert, so its
                    // share of the counter is taken off directly.
                    if (vNode.Meshes.Count > 0 || vNode.Texts != null)
                        _callbacks.ConvertToInternalTree(vNode);
                    else
                        DecrementNumberOfConversions();
                }
            });
            // The tree is released after dispatch, so later reads of RootNode return null.
            RootNode = null;
        }

        private void Finish()
        {
            // This requires all three counters to be zero and finished to be false; a second call
            // after success falls through to the log instead.
            if (!finished && NumberOfConversions == 0 && NumberOfBodies == 0 && NumberOfNodes == 0)
            {
                finished = true;
                // dtkComponent must have been set before this point, since it is dereferenced
                // without a check.
                dtkComponent.Dispose();
                Parent = null;
                // The component reports itself only after its flag is set, so it is reported at
                // most once.
                _callbacks.ComponentFinished(this);
                return;
            }

            Debug.Log("Can't finish. " + finished + " non: " + NumberOfNodes + " nob: " + NumberOfBodies + " noc: " +
                      NumberOfConversions);
        }

        private ICrawlerCallback _callbacks;
        private VirtualComponent m_parent;
        private double _conceptionUnitScale;
        private VirtualNode _rootNode;
        private int _numberOfNodes;
        private int _numberOfBodies;
        private int _numberOfConversions;
        private bool _finished;
        private object ___lock = new object();
    }
}
