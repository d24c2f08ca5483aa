/*
 * Mirrors the ComponentScript hierarchy under assembly transforms as nodes in a tree view, and
 * passes selection and isolation between that view and the selection manager. Nodes are built by
 * depth-first walks over transforms: frame by frame in SetupAssemblyTree, and in one frame in
 * InsertAssembly and InsertElementInTree. Each node is registered in _nodeDictionary under its
 * AssemblyID, and every later lookup by component goes through that dictionary. Start has to run
 * before any build, since it creates the root list and hooks the view's select, deselect and
 * isolate events. RefreshAssemblyTree clears tree and dictionary and hands the rebuild to the
 * RefreshAssembly delegate.
 */
using CAD2VR.UnityExport.ObjectScripts;
using UIWidgets;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using CAD2VR.UnityExport;
using System.Linq;

namespace MellaRix.UI
{
    public class AssemblyTreeDesktop : Singleton<AssemblyTreeDesktop>
    {
        /// <summary>
        /// False after Start; set true only at the end of SetupAssemblyTree, even when every
        /// assembly was skipped.
        /// </summary>
        public bool IsReady { get; protected set; }
        public CCAssemblyTreeView treeView;
        /// <summary>
        /// Maps AssemblyID to its node. The first node created for an ID keeps the entry, and a
        /// node missing here can't be selected, isolated, scrolled to or removed by component.
        /// </summary>
        private Dictionary<int, TreeNode<CCTreeViewItem>> _nodeDictionary = new Dictionary<int, TreeNode<CCTreeViewItem>>();
        private bool _enabled;
        #region props
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
        #endregion

        [SerializeField]
        [Tooltip("Requirements: start value should be less than end value; Recommended start value = 0; end value = 1;")]
        public AnimationCurve Movement = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);

        /// <summary>
        /// Raised after CreateAssemblyTree's build, while OnRefreshAssemblyTree is raised after the
        /// array overload of RefreshAssemblyTree. Both start as empty lambdas, so they can be
        /// invoked with no subscriber.
        /// </summary>
        public System.Action OnFinishedAssemblyTree = () => { };

        public System.Action OnRefreshAssemblyTree = () => { };

        /// <summary>
        /// Rebuild handler for a scene, called by RefreshAssemblyTree(SceneScript, Action) with a
        /// callback that runs p. The default lambda ignores that callback, so p only runs once a
        /// handler that calls it is assigned.
        /// </summary>
        public System.Action<SceneScript, System.Action> RefreshAssembly = (x, y) => { };

        /// <summary>
        /// Invoked after a node selected in the view has been passed to the selection manager.
        /// </summary>
        [HideInInspector]
        public UnityEngine.Events.UnityEvent OnSelect = new UnityEngine.Events.UnityEvent();

        /// <summary>
        /// When run as a Unity coroutine, the nested yield runs SetupAssemblyTree to its end before
        /// OnFinishedAssemblyTree fires.
        /// </summary>
        public IEnumerator CreateAssemblyTree(IAssemblyTreeScript[] assemblies)
        {
            yield return SetupAssemblyTree(assemblies);
            OnFinishedAssemblyTree();
        }

        public IEnumerator RefreshAssemblyTree(IAssemblyTreeScript[] assemblies)
        {
            yield return SetupAssemblyTree(assemblies);
            OnRefreshAssemblyTree();
        }

        /// <summary>
        /// Adds one root node per usable assembly to the existing tree and fills in its subtree,
        /// spreading the work over frames. Nodes already present are kept, so running it twice
        /// without CleanAssemblyData adds a second copy, and CreateNode warns for each repeated ID.
        /// </summary>
        public IEnumerator SetupAssemblyTree(IAssemblyTreeScript[] assemblies)
        {
            // Collects the children of the node being expanded; it is attached to that node after
            // the transform's children are scanned, then cleared for the next popped node.
            List<TreeNode<CCTreeViewItem>> tempList = new List<TreeNode<CCTreeViewItem>>();

            Stopwatch timer = new Stopwatch();

            for (int i = 0; i < assemblies.Length; i++)
            {
                // Entries that are not AssemblyTreeScript, or that have no child transform, are
                // skipped.
                if (assemblies[i] as AssemblyTreeScript == null || (assemblies[i] as AssemblyTreeScript).transform.childCount <= 0)
                {
                    continue;
                }

                // Only the first child of the assembly transform becomes the root node; other
                // direct children are not walked.
                var root = (assemblies[i] as AssemblyTreeScript).transform.GetChild(0).GetComponentScript();

                // An assembly whose root ID UnityObjectManager doesn't know adds nothing to the
                // tree.
                if (Singleton<UnityObjectManager>.Instance.GetByID(root.AssemblyID) == null)
                {
                    continue;
                }

                timer.Restart();
                // BeginUpdate and EndUpdate bracket each assembly's additions, and the frame
                // yields below happen inside this bracket.
                treeView.Nodes.BeginUpdate();

                // Depth-first traversal
                var NodeHierarchy = new Stack<TreeNode<CCTreeViewItem>>();
                // The two stacks are pushed and popped together, so the popped component is always
                // the one that belongs to the popped node.
                var ComponentHierarchy = new Stack<ComponentScript>();

                var currentNode = CreateNode(root, false, false);
                treeView.Nodes.Add(currentNode);

                treeView.SelectNode(currentNode, false);
                NodeHierarchy.Push(currentNode);
                currentNode.IsExpanded = false;


                ComponentHierarchy.Push(root);


                while (NodeHierarchy.Count > 0)
                {
                    currentNode = NodeHierarchy.Pop();

                    var parentTransform = ComponentHierarchy.Pop().transform;

                    foreach (Transform child in parentTransform)
                    {
                        if (!timer.IsRunning)
                        {
                            timer.Start();
                        }
                        if (currentNode == null)
                        {
                            continue;
                        }
                        // A child with no ComponentScript of its own is skipped, and so is
                        // everything beneath it, since it is never pushed.
                        var currentComponentScript = child.GetComponentScriptSelf();
                        if (currentComponentScript != null)
                        {
                            // A child that UnityObjectManager doesn't know is dropped together
                            // with its whole subtree.
                            if (Singleton<UnityObjectManager>.Instance.GetByID(currentComponentScript.AssemblyID) == null)
                            {
                                continue;
                            }

                            // Child nodes are created with isIsolated false, like the root above.
                            TreeNode<CCTreeViewItem> node = CreateNode(currentComponentScript, false, false);
                            tempList.Add(node);

                            NodeHierarchy.Push(node);


                            ComponentHierarchy.Push(currentComponentScript);


                        }
                        // Frame budget: after more than 8 ms of work the coroutine waits one
                        // frame. Reset stops the timer, and the IsRunning check at the top of the
                        // loop starts it again for the next child. Example: if the budget is
                        // passed at 9 ms, the remaining children continue next frame from 0 ms.
                        if (timer.ElapsedMilliseconds > 8)
                        {
                            yield return null;
                            timer.Reset();
                        }

                    }
                    // Children are attached in one assignment after the loop, so they keep
                    // transform order even though the stack pops them in reverse. A node with no
                    // qualifying children gets an empty list.
                    currentNode.Nodes = new ObservableList<TreeNode<CCTreeViewItem>>(tempList, true);
                    tempList.Clear();


                }





                treeView.Nodes.EndUpdate();



            }
            IsReady = true;
        }

        /// <summary>
        /// Adds the selected Component to the registry of selected objects.
        /// Also handels the visualization of the selction state.
        /// </summary>
        /// <param name="component"></param>
        /// <param name="multiple"></param>
        public bool Select(ComponentScript component, bool multiple = false)
        {
            // A component with no registered node returns false and leaves the view untouched.
            _nodeDictionary.TryGetValue(component.AssemblyID, out TreeNode<CCTreeViewItem> node);
            if (node == null)
            {
                return false;
            }

            treeView.Nodes.BeginUpdate();
            // Parents are expanded so the node is shown, and then the view snaps to it without
            // animation.
            treeView.ExpandParentNodes(node);
            treeView.Nodes.EndUpdate();
            ScrollToNode(node, true);
            // When several nodes are selected and multiple is false, the already-selected check is
            // skipped. Example: three nodes are selected and this node is one of them, so
            // Select(node.Index, false) is still called and true is returned.
            if (multiple || treeView.SelectedNodes.Count <= 1)
            {
                if (treeView.IsSelected(node.Index))
                {
                    return false;
                }

                treeView.Select(node.Index, multiple);
                return true;
            }
            treeView.Select(node.Index, multiple);
            return true;
        }

        /// <summary>
        /// Removes the selected Component from the registry of selected objects.
        /// Also handels the visualization of the selction state.
        /// </summary>
        /// <param name="component"></param>
        public bool Deselect(ComponentScript component)
        {
            if (component == null)
            {
                if (_nodeDictionary.ContainsKey(component.AssemblyID))
                {
                    _nodeDictionary.Remove(component.AssemblyID);
                }
                return false;
            }
            // Returns false without touching the view when the node is unknown or not selected,
            // and true only after DeselectNode.
            _nodeDictionary.TryGetValue(component.AssemblyID, out TreeNode<CCTreeViewItem> node);
            if (node == null)
            {
                CCLogger.LogWarning("Node could not be found for component:  " + component.name + "/" + component.AssemblyID);
                return false;
            }
            if (!treeView.IsSelected(node.Index))
            {
                return false;
            }
            treeView.DeselectNode(node);
            return true;
        }

        /// <summary>
        /// scrolls to a hand intractable object in the TreeViewUI
        /// </summary>
        /// <param name="node">the node vr item in the tree view</param>
        /// <param name="fast">skips the animation---Snaps quickly from one hand intractable</param>
        private void ScrollToNode(TreeNode<CCTreeViewItem> node, bool fast = false)
        {
            // Converts the node into the index that ScrollTo and ScrollToAnimated take; callers
            // expand the parents first.
            var index = treeView.Node2Index(node);

            if (fast)
            {
                treeView.ScrollTo(index);
                return;
            }
            treeView.ScrollToAnimated(index);
        }

        /// <summary>
        /// This public overload defaults to fast = true, unlike the private one. It logs an error,
        /// rather than throwing, when the component has no node.
        /// </summary>
        public void ScrollToNode(ComponentScript component, bool fast = true)
        {
            _nodeDictionary.TryGetValue(component.AssemblyID, out TreeNode<CCTreeViewItem> node);
            if (node != null)
            {
                treeView.Nodes.BeginUpdate();
                treeView.ExpandParentNodes(node);
                treeView.Nodes.EndUpdate();
                ScrollToNode(node, fast);
                return;
            }
            CCLogger.LogError("Node not found for: " + component.name + "/" + component.AssemblyID);
        }
        /// <summary>
        /// Creates a group node for a component and registers it.
        /// </summary>
        /// <param name="component">The component for which the node is created</param>
        public TreeNode<CCTreeViewItem> CreateGroupNode(ComponentScript component)
        {

            // Unlike CreateNode, an ID that is already registered is left as it is with no
            // warning, and the new node is returned unregistered.
            TreeNode<CCTreeViewItem> result = new TreeNode<CCTreeViewItem>(new CCTreeViewItem(component.name, component, false, false));
            if (!_nodeDictionary.ContainsKey(component.AssemblyID))
            {
                _nodeDictionary.Add(component.AssemblyID, result);
            }

            return result;
        }
        public TreeNode<CCTreeViewItem> CreateNode(ComponentScript component, bool isSelected = false, bool isIsolated = false)
        {

            // The node is always returned but is registered only when the ID is new. On a repeated
            // ID the dictionary keeps pointing at the earlier node.
            TreeNode<CCTreeViewItem> result = new TreeNode<CCTreeViewItem>(new CCTreeViewItem(component.name, component, isSelected, isIsolated));
            if (!_nodeDictionary.ContainsKey(component.AssemblyID))
            {
                _nodeDictionary.Add(component.AssemblyID, result);
            }
            else
            {
                CCLogger.LogWarning("AssemblyTreeUI: Node to component (" + component.name + ") is already created.");
            }
            return result;
        }

        /// <summary>
        /// Returns false when the copy is already registered or the original has no node. With the
        /// same parent the copy goes right after the original; with a different parent it goes at
        /// the end of that parent's children. Example: the original is third of five under P and
        /// the copy's parent is P, so the copy becomes fourth.
        /// </summary>
        public bool DuplicateNode(ComponentScript original, ComponentScript component, bool isSelected = false)
        {
            if (_nodeDictionary.ContainsKey(component.AssemblyID))
            {
                CCLogger.LogWarning("AssemblyTreeUI: Tried duplicating the same component multiple times (" + component.name + ").");
                return false;
            }

            _nodeDictionary.TryGetValue(original.AssemblyID, out TreeNode<CCTreeViewItem> originalNode);
            if (originalNode == null)
            {
                CCLogger.LogWarning("Could not find Node for the original component (" + original.name + ")");
                return false;
            }
            var dupeNode = CreateNode(component, isSelected, false);

            // Uses originalNode.Parent, or the tree's root list for a root node. Index+1 puts the
            // copy directly after it among its siblings.
            var siblings = originalNode.Parent != null ? originalNode.Parent.Nodes : treeView.Nodes;
            int index = siblings.IndexOf(originalNode) + 1;

            if (component.ParentComponent == null)
            {
                CCLogger.LogWarning("parent of duplicate ( " + component.name + ") is null");
            }

            // Two null parents compare equal, so a root original with a parentless copy puts the
            // copy after it in treeView.Nodes.
            if (original.ParentComponent == component.ParentComponent)
            {
                siblings.Insert(index, dupeNode);
            }
            else
            {
                // A null parent, reported by the warning above, leaves parentNode null.
                TreeNode<CCTreeViewItem> parentNode = null;
                if (component.ParentComponent != null)
                {
                    _nodeDictionary.TryGetValue(component.ParentComponent.AssemblyID, out parentNode);
                }
                if (parentNode != null)
                {
                    if (parentNode.Nodes == null)
                    {
                        parentNode.Nodes = new ObservableList<TreeNode<CCTreeViewItem>>();
                    }
                    parentNode.Nodes.Add(dupeNode);
                }
                else
                {
                    // In this branch the copy stays registered in _nodeDictionary but sits in no
                    // list, and the method still returns true.
                    UnityEngine.Debug.LogWarning("Could not find valid Parent Node to add duplicate child ( " + component.name + ") to: ", component.ParentComponent);
                }
            }
            return true;
        }

        /// <summary>
        /// Triggers the Isolation visualization on the TreeView for the hand interactable object.
        /// </summary>
        /// <param name="component">The hand interactable object that should be visualized as isolated.</param>
        public void Isolate(ComponentScript component)
        {
            _nodeDictionary.TryGetValue(component.AssemblyID, out TreeNode<CCTreeViewItem> node);
            if (node == null)
            {
                UnityEngine.Debug.LogWarning("Node for the component could not be found:(" + component.name + ")", component);
                return;
            }

            // Parents are expanded and the view snaps to the node before isolating it, as in
            // Select.
            treeView.Nodes.BeginUpdate();
            treeView.ExpandParentNodes(node);
            treeView.Nodes.EndUpdate();
            ScrollToNode(node, true);
            treeView.IsolateNode(node.Index);
        }

        /// <summary>
        /// Removes the Isolation visualization on the TreeView for the hand interactable object.
        /// </summary>
        /// <param name="component"></param>
        public void DeIsolate(ComponentScript component)
        {
            _nodeDictionary.TryGetValue(component.AssemblyID, out TreeNode<CCTreeViewItem> node);
            if (node == null)
            {
                UnityEngine.Debug.LogWarning("Node for the component could not be found:(" + component.name + ")", component);
                return;
            }
            // Same expand-and-snap order as Isolate, ending in DeisolateNode.
            treeView.Nodes.BeginUpdate();
            treeView.ExpandParentNodes(node);
            treeView.Nodes.EndUpdate();
            ScrollToNode(node, true);
            treeView.DeisolateNode(node.Index);
        }

        /// <summary>
        /// Inserts a new/updated AssemblyTree into the original.
        /// </summary>
        /// <param name="assemblyTree">new/updated AssemblyTree</param>
        public void InsertAssembly(AssemblyTreeScript assemblyTree)
        {
            Stopwatch watch = new Stopwatch();
            // Needs at least one child transform, since GetChild(0) throws otherwise. Unlike
            // SetupAssemblyTree, this runs in one frame, doesn't check UnityObjectManager and adds
            // each child straight into its parent's list.
            var root = assemblyTree.transform.GetChild(0).GetComponentScript();
            watch.Reset();
            watch.Start();
            treeView.Nodes.BeginUpdate();

            // Depth-first traversal
            var NodeHierarchy = new Stack<TreeNode<CCTreeViewItem>>();
            var ComponentHierarchy = new Stack<ComponentScript>();

            var currentNode = CreateNode(root, false, false);
            treeView.Nodes.Add(currentNode);

            treeView.SelectNode(currentNode, false);
            NodeHierarchy.Push(currentNode);
            currentNode.IsExpanded = false;


            ComponentHierarchy.Push(root);


            while (NodeHierarchy.Count > 0)
            {
                currentNode = NodeHierarchy.Pop();

                var parentTransform = ComponentHierarchy.Pop().transform;

                foreach (Transform child in parentTransform)
                {
                    if (!watch.IsRunning)
                    {
                        watch.Start();
                    }
                    if (currentNode == null)
                    {
                        continue;
                    }
                    var currentComponentScript = child.GetComponentScriptSelf();
                    if (currentComponentScript != null)
                    {
                        // Child lists are created only when a node gets its first child.
                        if (currentNode.Nodes == null)
                        {
                            currentNode.Nodes = new ObservableList<TreeNode<CCTreeViewItem>>();
                        }
                        TreeNode<CCTreeViewItem> node = CreateNode(currentComponentScript, false, false);
                        currentNode.Nodes.Add(node);

                        NodeHierarchy.Push(node);


                        ComponentHierarchy.Push(currentComponentScript);


                    }


                }
            }
            treeView.Nodes.EndUpdate();
            // The logged time covers node creation and the whole walk, measured from before
            // BeginUpdate.
            CCLogger.LogInfo("Updated Assembly Tree in " + watch.ElapsedMilliseconds + "ms");
        }

        /// <summary>
        /// Rebuilds the node for element and its descendants in one frame, then calls p after
        /// EndUpdate. Descendants already in _nodeDictionary keep their node object, with its
        /// children cleared so the walk fills them again; the others get new nodes.
        /// </summary>
        public void InsertElementInTree(ComponentScript element, System.Action p)
        {
            Stopwatch watch = new Stopwatch();

            watch.Reset();
            watch.Start();
            treeView.Nodes.BeginUpdate();

            // Depth-first traversal
            var NodeHierarchy = new Stack<TreeNode<CCTreeViewItem>>();
            var ComponentHierarchy = new Stack<ComponentScript>();

            TreeNode<CCTreeViewItem> currentNode;


            // An existing node for element is detached from its list and unregistered, so
            // CreateNode below registers the new one without a duplicate warning.
            if (_nodeDictionary.ContainsKey(element.AssemblyID))
            {
                var tmp = _nodeDictionary[element.AssemblyID];
                // A root node is removed from the tree's root list.
                if (tmp.Parent != null)
                {
                    tmp.Parent.Nodes.Remove(tmp);
                }
                else
                {
                    treeView.Nodes.Remove(tmp);
                }
                _nodeDictionary.Remove(element.AssemblyID);
            }

            currentNode = CreateNode(element, false, false);


            // An AssemblyTreeScript becomes a root. Any other element goes under its parent's
            // node, or becomes a root when the parent has no node.
            if (element is AssemblyTreeScript)
            {
                treeView.Nodes.Add(currentNode);
            }
            else
            {
                var parent = element.ParentComponent;

                if (_nodeDictionary.ContainsKey(parent.AssemblyID))
                {
                    var parentNode = _nodeDictionary[parent.AssemblyID];

                    if (parentNode.Nodes == null)
                    {
                        parentNode.Nodes = new ObservableList<TreeNode<CCTreeViewItem>>();
                    }
                    parentNode.Nodes.Add(currentNode);
                }
                else
                {
                    treeView.Nodes.Add(currentNode);
                }
            }


            NodeHierarchy.Push(currentNode);
            currentNode.IsExpanded = false;


            ComponentHierarchy.Push(element);


            while (NodeHierarchy.Count > 0)
            {
                currentNode = NodeHierarchy.Pop();


                var parentTransform = ComponentHierarchy.Pop().transform;

                foreach (Transform child in parentTransform)
                {
                    if (!watch.IsRunning)
                    {
                        watch.Start();
                    }
                    if (currentNode == null)
                    {
                        continue;
                    }
                    var currentComponentScript = child.GetComponentScriptSelf();
                    if (currentComponentScript != null)
                    {
                        if (currentNode.Nodes == null)
                        {
                            currentNode.Nodes = new ObservableList<TreeNode<CCTreeViewItem>>();
                        }
                        _nodeDictionary.TryGetValue(currentComponentScript.AssemblyID, out TreeNode<CCTreeViewItem> node);
                        if (node == null)
                        {
                            node = CreateNode(currentComponentScript, false, false);
                        }
                        else if (node.Nodes != null)
                        {
                            node.Nodes.Clear();
                        }
                        currentNode.Nodes.Add(node);

                        NodeHierarchy.Push(node);


                        ComponentHierarchy.Push(currentComponentScript);


                    }


                }
            }

            treeView.Nodes.EndUpdate();
            p();
        }

        /// <summary>
        /// Replaces the root list and the lookup with new empty ones; the event listeners added in
        /// Start stay on treeView.
        /// </summary>
        public void CleanAssemblyData()
        {
            treeView.Nodes = new ObservableList<TreeNode<CCTreeViewItem>>();
            _nodeDictionary = new Dictionary<int, TreeNode<CCTreeViewItem>>();
        }

        /// <summary>
        /// Clears the tree, the lookup and all selections before handing the rebuild to
        /// RefreshAssembly. p runs only when that handler invokes the callback it receives.
        /// </summary>
        public void RefreshAssemblyTree(SceneScript scene, System.Action p)
        {

            CleanAssemblyData();
            Singleton<MellaRix.Selection.SelectionManager>.Instance.ClearAllSelections(false);

            RefreshAssembly(scene, () =>
             {
                 p();
             });


        }
        public void RefreshAssemblyTree(AssemblyTreeScript component, System.Action p)
        {
            // GetComponentInParent searches this object and its ancestors. The whole scene is
            // rebuilt, not just this assembly.
            SceneScript scene = component.GetComponentInParent<SceneScript>();


            RefreshAssemblyTree(scene, p);
        }


        /// <summary>
        /// removes node from the tree view. (Removes the Hand interactable object from the hit list and removes all it's child objects recursively)
        /// </summary>
        /// <param name="component"></param>
        public void RemoveNode(ComponentScript component)
        {
            RemoveNode(component.AssemblyID);
        }
        /// <summary>
        /// Same test as IsContainsNode.
        /// </summary>
        public bool IsCached(int assemblyID)
        {
            return _nodeDictionary.ContainsKey(assemblyID);
        }
        /// <summary>
        /// removes node from the tree view. (Removes the Hand interactable object from the hit list and removes all it's child objects recursively)
        /// </summary>
        /// <param name="assemblyID">The assembly id of the object that needs to be removed</param>
        public void RemoveNode(int assemblyID)
        {

            if (!_nodeDictionary.ContainsKey(assemblyID))
            {
                return;
            }
            _nodeDictionary.TryGetValue(assemblyID, out TreeNode<CCTreeViewItem> node);
            // A child node is taken out of its parent's list before RemoveFromTree; a root node
            // goes only through RemoveFromTree.
            if (node.Parent != null)
            {
                node.Parent.Nodes.Remove(node);
            }
            node.RemoveFromTree();
            // Only this ID's entry is removed; entries for descendant nodes stay in
            // _nodeDictionary.
            _nodeDictionary.Remove(assemblyID);

            // Checks that no other ID still points at the removed node object.
            if (_nodeDictionary.ContainsValue(node))
            {
                CCLogger.LogWarning("Tried to remove component (" + assemblyID + ") from assembly tree but failed.");
            }
        }

        /// <summary>
        /// Wired to treeView.NodeSelected in Start. It passes the node's ItemObj to the selection
        /// manager, then raises OnSelect.
        /// </summary>
        private void OnNodeSelected(TreeNode<CCTreeViewItem> node)
        {
            Singleton<MellaRix.Selection.SelectionManager>.Instance.SelectObject(node.Item.ItemObj);
            OnSelect.Invoke();

        }

        /// <summary>
        /// Wired to NodeDeselected and passes the item to the selection manager's DeselectObject.
        /// </summary>
        private void OnNodeDeselected(TreeNode<CCTreeViewItem> node)
        {
            Singleton<MellaRix.Selection.SelectionManager>.Instance.DeselectObject(node.Item.ItemObj);
        }

        /// <summary>
        /// Keeps the item's IsIsolated flag in step with the view's isolate and deisolate events.
        /// </summary>
        private void OnNodeIsolated(TreeNode<CCTreeViewItem> node)
        {
            node.Item.IsIsolated = true;
        }

        private void OnNodeDeisolated(TreeNode<CCTreeViewItem> node)
        {
            node.Item.IsIsolated = false;
        }

        /// <summary>
        /// Returns -1 when the component has no registered node.
        /// </summary>
        public int FindNodeIndex(ComponentScript component)
        {
            _nodeDictionary.TryGetValue(component.AssemblyID, out TreeNode<CCTreeViewItem> node);

            if (node != null)
            {
                return node.Index;
            }

            return -1;
        }


        public bool IsContainsNode(int assemblyID)
        {
            return _nodeDictionary.TryGetValue(assemblyID, out _);
        }

        /// <summary>
        /// Creates an empty root list and subscribes the four handlers, which builds and lookups
        /// rely on. It ends with both Enabled and IsReady false.
        /// </summary>
        public void Start()
        {
            Enabled = true;

            treeView.Start();

            treeView.Nodes = new ObservableList<TreeNode<CCTreeViewItem>>();

            treeView.NodeSelected.AddListener(OnNodeSelected);
            treeView.NodeDeselected.AddListener(OnNodeDeselected);
            treeView.NodeIsolated.AddListener(OnNodeIsolated);
            treeView.NodeDeisolated.AddListener(OnNodeDeisolated);

            Enabled = false;
            IsReady = false;
        }
        /// <summary>
        /// Synchronize the selection state of all items in the visibility tree
        /// with the selection state in the Selection Manager.
        /// </summary>
        public void SyncWithSelectionManager()
        {
            treeView.SyncWithSelectionManager();
        }

    }

}
