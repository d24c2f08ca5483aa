using CAD2VR.CADImport.Threaded;
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Data.AssemblyTree;
using MellaRix;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace CAD2VR.DataModel { 
    /// <summary>
    /// Indexes every scene item by AssemblyID and walks the assembly trees and the parts library;
    /// the coroutine walks yield to the caller once a pass runs longer than COROUTINE_MAXTIME
    /// milliseconds.
    /// </summary>
    public class SceneReader : ISceneReader
    {
        /// <summary>
        /// Time budget in milliseconds per coroutine step, shared by all readers because it is
        /// static.
        /// </summary>
        public static int COROUTINE_MAXTIME = 10;
        public int ComponentCount { get; protected set; }
        public InternalScene Scene { get; protected set; }

        protected ThreadSafeDictionary<int, IData> _assemblyData;
        protected int _assemblyIdCounter;

        /// <summary>
        /// An empty reader has no Scene, so the traversal methods cannot be used until a Scene is
        /// set by a derived class.
        /// </summary>
        public SceneReader()
        {
            _assemblyData = new ThreadSafeDictionary<int, IData>();
            ComponentCount = 0;
        }

        /// <summary>
        /// The index is rebuilt at once, so the reader can answer GetById calls as soon as it is
        /// constructed.
        /// </summary>
        public SceneReader(InternalScene scene)
        {
            Scene = scene;
            RecalculateAssemblyData();
        }
        
        /// <summary>
        /// Rebuilds the id index in two passes: first the assembly trees, then each distinct part
        /// reached from a component. _assemblyIdCounter ends up holding the largest id seen,
        /// including ids of transformations and meshes that are not indexed in the first pass.
        /// </summary>
        protected void RecalculateAssemblyData()
        {
            _assemblyData = new ThreadSafeDictionary<int, IData>();
            var componentIDs = new List<int>();
            var partIDs = new HashSet<int>();

            // Ids of zero or below are never indexed; the scene itself gets id 0 from the version
            // converter and so is left out.
            DoInAssembly((IData data, IData parent) =>
            {
                if (data.AssemblyID > 0)
                {
                    if (_assemblyData.ContainsKey(data.AssemblyID))
                    {
                        _assemblyData[data.AssemblyID] = data;
                    }
                    else
                    {
                        _assemblyData.Add(data.AssemblyID, data);
                    }
                }
                
                // The counter is raised even for ids that are not indexed, so a new id taken above
                // it cannot clash with any existing item.
                _assemblyIdCounter = data.AssemblyID > _assemblyIdCounter ? data.AssemblyID : _assemblyIdCounter;

                // ComponentCount is not reset here, so calling this method twice on the same
                // reader adds the components again.
                if(data is InternalComponent)
                {
                    ComponentCount++;
                    var component = data as InternalComponent;
                    
                    // Only the first component that uses a part is kept, so every shared part
                    // subtree is walked once in the second pass. A PartID of -1 means the
                    // component has no geometry.
                    if (component.PartID != -1 && !partIDs.Contains(component.PartID))
                    {
                        partIDs.Add(component.PartID);
                        componentIDs.Add(component.AssemblyID);
                    }


                    // Transformations are not indexed, but their ids still count toward the
                    // highest id.
                    _assemblyIdCounter = component.Transformation.AssemblyID > _assemblyIdCounter ? component.Transformation.AssemblyID : _assemblyIdCounter;
                    if (component.UserChanges != null && component.UserChanges.Transformation != null)
                    {
                        _assemblyIdCounter = component.UserChanges.Transformation.AssemblyID > _assemblyIdCounter ? component.UserChanges.Transformation.AssemblyID : _assemblyIdCounter;
                    }
                }
            });

            // This must run after the assembly pass, because DoInPart looks up each component by
            // id in the index filled above.
            for (int i = 0; i < componentIDs.Count; i++)
            {
                DoInPart(componentIDs[i], (IData data, IData parent, IData component)
                =>
                {
                    AddIData(data);

                    // Only mesh ids raise the counter here; other part nodes are indexed but do
                    // not change it.
                    if(data is Data.Rendered.InternalMesh)
                        _assemblyIdCounter = data.AssemblyID > _assemblyIdCounter ? data.AssemblyID : _assemblyIdCounter;
                
                });
            }            
        }

        /// <summary>
        /// Ids of zero or below are ignored. A duplicate id replaces the earlier item.
        /// </summary>
        public void AddIData(IData data)
        {
            if(data.AssemblyID > 0)
            {
                if (!IsCached(data.AssemblyID))
                {
                    _assemblyData.Add(data.AssemblyID, data);
                }
                else
                {
                    _assemblyData[data.AssemblyID] = data;
                }
            }
            
        }

        public bool IsCached(int assemblyID)
        {
            return _assemblyData.ContainsKey(assemblyID);
        }

        /// <summary>
        /// The type parameter is not used; removal goes by id alone.
        /// </summary>
        public void RemoveById<T>(int assemblyID)
        {
            if (IsCached(assemblyID))
            {
                _assemblyData.Remove(assemblyID);
            }
        }

        public IData GetScene()
        {
            return Scene;
        }

        /// <summary>
        /// Looks up the cached Data and returns IData of type T with a matching id or null
        /// </summary>
        public T GetById<T>(int id) where T : IData
        {
            // The indexer is used without a key check, so an id that is not cached fails here
            // instead of returning null. Only a type mismatch gives the default value.
            IData data = _assemblyData[id];
            if (data is T)
            {
                return (T)data;
            }
            return default(T);
        }

        public IData GetById(int id)
        {
            return _assemblyData[id];
        }

        /// <summary>
        /// Iterates the part subtree starting at the component with the assemblyId.<br></br>
        /// The part is identified by the PartID property of the component.<br></br>
        /// For each node found in this subtree the action is performed.
        /// </summary>
        /// <param name="componentAssemblyId">AssemblyID of the component you want to iterate</param>
        /// <param name="action">Action to be performed (data, parent, component)</param>
        public void DoInPart(int componentAssemblyId, System.Action<IData, IData, IData> action)
        {
            // A component id that is not cached, or one that is not a component, fails here,
            // because a null component is read on the next line.
            InternalComponent component = this.GetById<InternalComponent>(componentAssemblyId);

            int partID = component.PartID;
            if (partID == -1)
            {
                return;
            }

            if(!Scene.PartsLibrary.ContainsKey(partID))
            {
                return;
            }

            // Depth-first with a stack, so sibling order is reversed. LOD groups and their meshes
            // are visited right after their owning node, with the group as the parent of each
            // mesh.
            var stack = new Stack<(InternalNode node,InternalNode parent)>();
            stack.Push((Scene.PartsLibrary[partID],null));
            while (stack.Count > 0)
            {
                var (node,parent) = stack.Pop();
                action.Invoke(node,parent,component);
                var length = node.Children.Length;
                for (int i = 0; i < length; i++)
                {
                    stack.Push((node.Children[i], node));
                }
                var LODGroupCount = node.LODGroups.Count;
                for (int i = 0; i < LODGroupCount; i++)
                {
                    action.Invoke(node.LODGroups[i], node, component);

                    int meshCount = node.LODGroups[i].Meshes.Count;
                    for (int j = 0; j < meshCount; j++)
                    {
                        action.Invoke(node.LODGroups[i].Meshes[j], node.LODGroups[i], component);
                    }
                }
            }
        }

        /// <summary>
        /// Coroutine version of <c>DoInPart()</c>.<br></br>
        /// Traverses the part subtree starting at the part with the partID.<br></br>
        /// For each node found in this subtree the action is performed.
        /// </summary>
        /// <param name="partID">PartID of the component you want to iterate</param>
        /// <param name="action">Action to be performed (data, parent)</param>
        public IEnumerator DoInPartCoroutine(int partID, System.Action<IData, IData> action)
        {
            // Unlike DoInPart, this version looks the part up without checking that it exists and
            // never visits LOD groups or meshes.
            if (partID == -1)
            {
                yield break;
            }

            Stopwatch timer = new Stopwatch();
            timer.Start();

            var stack = new Stack<(InternalNode, InternalNode)>();
            stack.Push((Scene.PartsLibrary[partID], null));
            while (stack.Count > 0)
            {
                // The check runs before each node, so at least one node is processed per frame
                // even when a single action goes over the budget.
                if (timer.ElapsedMilliseconds > COROUTINE_MAXTIME)
                {
                    // Reset also stops the stopwatch, so it is started again after the yield.
                    timer.Reset();
                    yield return null;
                    timer.Start();
                }

                var (node, parent) = stack.Pop();
                action.Invoke(node, parent);
                var length = node.Children.Length;
                for (int i = 0; i < length; i++)
                {
                    stack.Push((node.Children[i], node));
                }
            }
        }

        /// <summary>
        /// Iterates all IData in the assembly tree and performs the action on each.<br></br>
        /// Starts from the Scene (including the assembly trees), then goes down.<br></br>
        /// DOES NOT visit the parts library!
        /// </summary>
        /// <param name="action">Action to be performed (data, parent)</param>
        public void DoInAssembly(System.Action<IData, IData> action)
        {
            // Breadth-first: the scene, then its trees, then each tree root, then components level
            // by level. The parent passed is the item that queued the child.
            Queue<(IData data, IData parent)> queue = new Queue<(IData, IData)>();   // First In First Out
            queue.Enqueue((Scene, null));   // Add the root element to the queue with no parent

            while (queue.Count > 0)
            {
                var (data, parent) = queue.Dequeue();
                action.Invoke(data, parent);

                // -- Switch which elements to iterate over --

                //Component
                if (data is InternalComponent)  
                {
                    InternalComponent component = (InternalComponent)data;
                    foreach (var child in component.Children)
                    {
                        queue.Enqueue((child, component));  // Add the children to the queue, with 'data' as parent
                    }
                }
                else if(data is InternalAssemblyTree)   // The assembly tree has 1 'Root' child ("normal" data) that needs to be added.
                {
                    InternalAssemblyTree assemblyTree = (InternalAssemblyTree)data;
                    if(assemblyTree.Root != null)
                    {
                        queue.Enqueue((assemblyTree.Root, data));  // Add the children to the queue, with 'data' as parent
                    }
                }
                else if(data is InternalScene)  // The scene has (multiple) assembly tree children that need to be added.
                {                  
                    InternalScene scene = (InternalScene)data;
                    for (int i = 0; i < scene.AssemblyTrees.Length; i++)
                    {
                        queue.Enqueue((scene.AssemblyTrees[i], scene));  // Add the children to the queue, with 'data' as parent
                    }
                }
            }
        }

        /// <summary>
        /// Coroutine version of <c>DoInAssembly()</c>.<br></br>
        /// Iterates all IData in the assembly tree and performs the action on each.<br></br>
        /// Starts from the Scene (including the assembly trees), then goes down.<br></br>
        /// DOES NOT visit the parts library!
        /// </summary>
        /// <param name="action">Action to be performed (data, parent)</param>
        public IEnumerator DoInAssemblyCoroutine(System.Action<IData, IData> action)
        {
            Stopwatch timer = new Stopwatch();
            timer.Start();

            Queue<(IData data, IData parent)> queue = new Queue<(IData, IData)>();   // First In First Out
            queue.Enqueue((Scene, null));   // Add the root element to the queue with no parent

            while (queue.Count > 0)
            {
                // Reset stops the stopwatch, and this restarts it on the first item after a yield.
                if (!timer.IsRunning)
                {
                    timer.Start();
                }
                var (data, parent) = queue.Dequeue();
                action.Invoke(data, parent);

                // -- Switch which elements to iterate over --

                //Component
                if (data is InternalComponent)
                {
                    InternalComponent component = (InternalComponent)data;
                    foreach (var child in component.Children)
                    {
                        queue.Enqueue((child, component));  // Add the children to the queue, with 'data' as parent
                    }
                }
                else if (data is InternalAssemblyTree)  // The assembly tree has 1 'Root' child ("normal" data) that needs to be added.
                {
                    InternalAssemblyTree assemblyTree = (InternalAssemblyTree)data;
                    if (assemblyTree.Root != null)
                    {
                        queue.Enqueue((assemblyTree.Root, data));  // Add the children to the queue, with 'data' as parent
                    }
                }
                else if (data is InternalScene)     // The scene has (multiple) assembly tree children that need to be added.
                {
                    InternalScene scene = (InternalScene)data;
                    for (int i = 0; i < scene.AssemblyTrees.Length; i++)
                    {
                        queue.Enqueue((scene.AssemblyTrees[i], scene));  // Add the children to the queue, with 'data' as parent
                    }
                }

                // The check runs after the children are queued, so no child is lost when the
                // coroutine pauses.
                if (timer.ElapsedMilliseconds > COROUTINE_MAXTIME)
                {
                    timer.Reset();
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Returns the inner dictionary without the thread-safe wrapper; the caller must not change
        /// it while other threads use the reader.
        /// </summary>
        public Dictionary<int, IData> GetDataMap()
        {
            return _assemblyData.GetNotThreadSafeDictionary();
        }
    }
}
