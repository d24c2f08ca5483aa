/*
 * Keeps two parallel hierarchies in step when a component is attached, detached or deleted. The
 * first is the data model, reached through the factory by AssemblyID: components hold Children,
 * assembly trees hold a Root and the scene holds an AssemblyTrees array. The second is the
 * InternalNode tree stored in Scene.PartsLibrary under each component's PartID. Each public method
 * changes the data model first and then the node tree. DeleteComponent also destroys the
 * GameObject after deselecting it, drops the part's library entry, and removes the component from
 * the factory and from UnityObjectManager's transform cache.
 */
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Selection;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MellaRix.InternalTree
{
    public class ComponentManager2 : Singleton<ComponentManager2>
    {
        Dictionary<int, InternalNode> _partLibrary = new Dictionary<int, InternalNode>();

        /// <summary>
        /// Detaches child from parent in both hierarchies without destroying anything; a null
        /// argument makes the call do nothing.
        /// </summary>
        public void RemoveComponentReferences(ComponentScript child, ComponentScript parent)
        {
            if (child == null || parent == null)
            {
                return;
            }

            RemoveInternalChild(DataManager.Instance.GetFactory().GetById(child.AssemblyID), DataManager.Instance.GetFactory().GetById(parent.AssemblyID));
            RemoveInternalNodeData(child, parent);
        }

        public void AddComponentReferences(ComponentScript child, ComponentScript parent)
        {
            if (child == null || parent == null)
            {
                return;
            }
            AddInternalChild(DataManager.Instance.GetFactory().GetById(child.AssemblyID), DataManager.Instance.GetFactory().GetById(parent.AssemblyID));
            AddInternalNodeData(child, parent);
        }

        private void AddInternalNodeData(ComponentScript child, ComponentScript parent)
        {
            InternalNode parentNode = GetInternalNode(parent);
            InternalNode childNode = GetInternalNode(child);

            // Links only when both parts have nodes and the link is new, so repeated calls add no
            // duplicate child.
            if (childNode != null && parentNode != null && !parentNode.Contain(childNode))
            {
                parentNode.AddChild(childNode);
            }
        }

        /// <summary>
        /// Dispatches on the runtime types and ignores every pair except component under component,
        /// component under tree, and tree under scene. The objects are fetched again with
        /// GetById&lt;T&gt; so that each call binds at compile time to a typed overload instead of
        /// recursing into this one.
        /// </summary>
        private void AddInternalChild(IData child, IData parent)
        {
            if (child is InternalComponent && parent is InternalComponent)
            {
                AddInternalChild(DataManager.Instance.GetFactory().GetById<InternalComponent>(child.AssemblyID), DataManager.Instance.GetFactory().GetById<InternalComponent>(parent.AssemblyID));
                return;
            }
            else if (child is InternalComponent && parent is InternalAssemblyTree)
            {
                AddInternalChild(DataManager.Instance.GetFactory().GetById<InternalComponent>(child.AssemblyID), DataManager.Instance.GetFactory().GetById<InternalAssemblyTree>(parent.AssemblyID));
                return;
            }
            else if (child is InternalAssemblyTree && parent is InternalScene)
            {
                AddInternalChild(DataManager.Instance.GetFactory().GetById<InternalAssemblyTree>(child.AssemblyID), DataManager.Instance.GetFactory().GetById<InternalScene>(parent.AssemblyID));
                return;
            }
        }

        private void AddInternalChild(InternalComponent child, InternalComponent parent)
        {
            if (!parent.Children.Contains(child))
            {
                parent.Children.Add(child);
            }
        }

        /// <summary>
        /// A component becomes the tree's single root, replacing whatever root was there before.
        /// </summary>
        private void AddInternalChild(InternalComponent child, InternalAssemblyTree parent)
        {
            if (parent.Root == child) { return; }
            parent.Root = child;
        }

        /// <summary>
        /// Grows the array by one and appends: a scene with two trees ends with three, the new one
        /// at index 2.
        /// </summary>
        private void AddInternalChild(InternalAssemblyTree child, InternalScene parent)
        {
            InternalAssemblyTree[] internalAssemblyTrees = new InternalAssemblyTree[parent.AssemblyTrees.Length + 1];

            for (int i = 0; i < parent.AssemblyTrees.Length; i++)
            {
                internalAssemblyTrees[i] = parent.AssemblyTrees[i];
            }
            internalAssemblyTrees[parent.AssemblyTrees.Length] = child;

            parent.AssemblyTrees = internalAssemblyTrees;
        }

        public void DeleteComponent(ComponentScript child, ComponentScript parent)
        {
            if (child == null || parent == null)
            {
                return;
            }

            // Object.Destroy only takes effect at the end of the frame, and the script's fields
            // stay readable, so the IDs used below are still valid.
            DestroyComponent(child);

            RemoveInternalChild(DataManager.Instance.GetFactory().GetById(child.AssemblyID), DataManager.Instance.GetFactory().GetById(parent.AssemblyID));
            DeleteInternalNodeData(child, parent);
            DataManager.Instance.GetFactory().RemoveById<InternalComponent>(child.AssemblyID);
            UnityObjectManager.Instance.RemoveFromTransformCache(child.AssemblyID);
        }

        private void DeleteInternalNodeData(ComponentScript child, ComponentScript parent)
        {
            // The library entry is removed whenever the child has a node, whether or not a parent
            // node was found to detach it from; the key is PartID, so the entry is removed for
            // that part as a whole.
            if (RemoveInternalNodeData(child, parent))
            {
                DataManager.Instance.GetFactory().Scene.PartsLibrary.Remove(child.PartID);
                return;
            }
            else if (GetInternalNode(child) is InternalNode)
            {
                DataManager.Instance.GetFactory().Scene.PartsLibrary.Remove(child.PartID);
            }
        }

        /// <summary>
        /// Returns true only when both nodes exist and the child was detached.
        /// </summary>
        private bool RemoveInternalNodeData(ComponentScript child, ComponentScript parent)
        {
            InternalNode parentNode = GetInternalNode(parent);
            InternalNode childNode = GetInternalNode(child);

            if (childNode != null && parentNode != null)
            {
                parentNode.RemoveChild(childNode);
                return true;
            }

            return false;
        }

        private InternalNode GetInternalNode(ComponentScript component)
        {
            // A part without an entry yields null, and each caller checks for that before use.
            if (!DataManager.Instance.GetFactory().Scene.PartsLibrary.ContainsKey(component.PartID))
            {
                return null; //No internal parent
            }

            return DataManager.Instance.GetFactory().Scene.PartsLibrary[component.PartID];
        }

        private void DestroyComponent(ComponentScript child)
        {
            // Deselects first so the selection does not keep a reference to a destroyed object.
            if (SelectionManager.Instance.SelectedObjects.Contains(child))
            {
                SelectionManager.Instance.DeselectObject(child);
            }
            UnityEngine.Object.Destroy(child.gameObject);
        }

        /// <summary>
        /// Uses the same dispatch as the adding counterpart, and unmatched type pairs are likewise
        /// ignored.
        /// </summary>
        private void RemoveInternalChild(IData child, IData parent)
        {
            if (child is InternalComponent && parent is InternalComponent)
            {
                RemoveInternalChild(DataManager.Instance.GetFactory().GetById<InternalComponent>(child.AssemblyID), DataManager.Instance.GetFactory().GetById<InternalComponent>(parent.AssemblyID));
                return;
            }
            else if (child is InternalComponent && parent is InternalAssemblyTree)
            {
                RemoveInternalChild(DataManager.Instance.GetFactory().GetById<InternalComponent>(child.AssemblyID), DataManager.Instance.GetFactory().GetById<InternalAssemblyTree>(parent.AssemblyID));
                return;
            }
            else if (child is InternalAssemblyTree && parent is InternalScene)
            {
                RemoveInternalChild(DataManager.Instance.GetFactory().GetById<InternalAssemblyTree>(child.AssemblyID), DataManager.Instance.GetFactory().GetById<InternalScene>(parent.AssemblyID));
                return;
            }
        }

        private void RemoveInternalChild(InternalComponent child, InternalComponent parent)
        {
            if (parent.Children.Contains(child))
            {
                parent.Children.Remove(child);
            }
            else
            {
                // When the child is not a direct child, only the next level is searched. With
                // parent P, P's child A and A's child C, C is removed from A, but deeper
                // descendants are not reached.
                foreach (InternalComponent ic in parent.Children)
                {
                    if (ic.Children.Contains(child))
                    {
                        ic.Children.Remove(child);
                    }
                }
            }
        }

        private void RemoveInternalChild(InternalComponent child, InternalAssemblyTree parent)
        {
            // Removing the root leaves the tree with a null Root; otherwise only the root's direct
            // children are searched.
            if (parent.Root == child)
            {
                parent.Root = null;
            }
            else
            {
                if (parent.Root.Children.Contains(child))
                {
                    parent.Root.Children.Remove(child);
                }
            }
        }

        /// <summary>
        /// Rebuilds the array without every reference-equal occurrence of child, keeping the order
        /// of the rest; if child is absent, the result is an equal copy.
        /// </summary>
        private void RemoveInternalChild(InternalAssemblyTree child, InternalScene parent)
        {
            List<InternalAssemblyTree> newInternalAssemblyTrees = new List<InternalAssemblyTree>();

            foreach (InternalAssemblyTree iat in parent.AssemblyTrees)
            {
                if (iat != child)
                {
                    newInternalAssemblyTrees.Add(iat);
                }
            }

            parent.AssemblyTrees = newInternalAssemblyTrees.ToArray();
        }
    }
}
