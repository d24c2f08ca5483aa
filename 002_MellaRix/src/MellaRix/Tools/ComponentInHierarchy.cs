/*
 * Deletes components from, and restores them to, both the Unity scene and the internal data model.
 * DeleteComponent deactivates the target, detaches its data from the parent, removes its parent
 * links and clears its selection, colliders and layers. RestoreDeletedComponent runs the reverse
 * steps. DeletePermanently also drops transform-cache entries and destroys the target's game
 * object. Data changes are dispatched by the types of the child and parent: a tree under a scene,
 * a component as a tree root, or a component under a component. Any other pair is ignored. The
 * virtual hooks are empty here for subclasses to fill, and the protected helpers give them cache,
 * mesh and suppression operations.
 */
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.ColliderGeneration;
using MellaRix.LayerManagement;
using MellaRix.Tools.Graspable;
using MellaRix.UI;
using UnityEngine;

namespace MellaRix.Tools
{
    public class ComponentInHierarchy : MonoBehaviour
    {
        /// <summary>
        /// Unlike DeleteComponent, this path does not deactivate the object or remove the parent
        /// links first. It destroys the object at the end instead.
        /// </summary>
        public void DeletePermanently(ComponentContainer container)
        {
            var child = container.Component;
            var parent = container.ComponentParent;

            // The transform-cache entries are dropped only for targets that are AssemblyTreeScript
            // instances, for the target and for its parent.
            if (container.Target != null && container.Target is AssemblyTreeScript)
            {
                RemoveFromTransformCache(container.Target.AssemblyID);
            }

            if (container.TargetParent != null && container.TargetParent is AssemblyTreeScript)
            {
                RemoveFromTransformCache(container.TargetParent.AssemblyID);
            }

            // RemoveAllReferences reads the target's gameObject, so the target is used here before
            // the null check further down.
            RemoveAllReferences(container.Target);

            DeleteComponent(child, parent);

            if (container.Target != null && container.Target.gameObject != null)
            {
                DestroyImmediate(container.Target.gameObject);
            }
        }

        private void RemoveAllReferences(ComponentScript component)
        {
            ComponentUtility.Instance.DeselectComponent(component);
            ColliderManager.Instance.DestroyComponent(component);
            LayerManager.Instance.RemoveObjectRecursive(component.gameObject);
        }

        public void DeleteComponent(ComponentContainer container)
        {
            var child = container.Component;
            var parent = container.ComponentParent;

            // The target is deactivated before its data is detached.
            SetComponentEnable(container.Target, false);

            DeleteComponent(child, parent);
            
            ComponentUtility.Instance.RemovingLinksWithParent(container.Target);
            
            RemoveAllReferences(container.Target);
        }

        public void RestoreDeletedComponent(ComponentContainer container)
        {
            var child = container.Component;
            var parent = container.ComponentParent;


            // The child data is registered again under the target's AssemblyID before the object
            // is reactivated and relinked.
            DataManager.Instance.AddConnector(container.Target.AssemblyID, child);
            SetComponentEnable(container.Target, true);
            ComponentUtility.Instance.AddLinksWithParent(container.Target);

            // A graspable target is selected as graspable again so that its grasp setup is
            // rebuilt.
            if (container.Target.IsGraspable)
            {
                GraspableManager.Instance.OnSelectGraspable(container.Target);
            }

            AddRecursiveLayer(container.Target);

            RestoreDeleteComponent(child, parent);
        }

        private void AddRecursiveLayer(ComponentScript target)
        {
            foreach (var c in target.Colliders)
            {
                // For each collider, both the collider's parent object and the collider object are
                // registered. After that, the whole target hierarchy is registered.
                LayerManager.Instance.AddObject(c.transform.parent.gameObject);
                LayerManager.Instance.AddObject(c.gameObject);
            }

            LayerManager.Instance.AddObjectRecursive(target.gameObject);
        }

        /// <summary>
        /// Mirrors the dispatch in DeleteComponent, so a restore takes the same branch as the
        /// delete that it undoes.
        /// </summary>
        protected void RestoreDeleteComponent(IData child, IData parent)
        {
            if (child is InternalAssemblyTree treeChild && parent is InternalScene sceneParent)
            {
                RestoreDeleteAttribute(
                    treeChild,
                    sceneParent
                );

                return;
            }

            if (child is InternalComponent componentChild && parent is InternalAssemblyTree treeParent)
            {
                RestoreDeleteAttribute(
                    componentChild,
                    treeParent
                );
                return;
            }

            if (child is InternalComponent childComponent && parent is InternalComponent parentComponent)
            {
                RestoreDeleteAttribute(
                    childComponent,
                    parentComponent
                );
            }
        }

        private void RestoreDeleteAttribute(InternalAssemblyTree child, InternalScene parent)
        {
            // The root's subtree is restored first. The tree is then put back into the scene, and
            // the hook runs last.
            if (child.Root != null)
            {
                RestoreDeleteComponent(child.Root, child);
            }

            RestoreAssemblyTree(child, parent);
            AddInternalComponent(child);
        }

        private void RestoreDeleteAttribute(
            InternalComponent child,
            InternalAssemblyTree parent
        )
        {
            // Each grandchild's subtree is restored under the child before the child is set back
            // as the tree root.
            foreach (var grandChild in child.Children)
            {
                RestoreDeleteComponent(grandChild, child);
            }

            // Deleting a root clears the tree's Root and removes the tree from the factory scene,
            // so both are restored here.
            parent.Root = child;

            RestoreAssemblyTree(parent, DataManager.Instance.GetFactory().Scene);
            AddInternalComponent(child);
        }

        /// <summary>
        /// The tree is copied into a list and written back only when it is missing. Contains uses
        /// list equality, while removal matches trees by AssemblyID.
        /// </summary>
        private void RestoreAssemblyTree(InternalAssemblyTree child, InternalScene parent)
        {
            var assemblyTrees = new System.Collections.Generic.List<InternalAssemblyTree>();
            assemblyTrees.AddRange(parent.AssemblyTrees);
            
            if (!assemblyTrees.Contains(child))
            {
                assemblyTrees.Add(child);
                parent.AssemblyTrees = assemblyTrees.ToArray();
            }
        }
        
        private void RestoreDeleteAttribute(
            InternalComponent child,
            InternalComponent parent
        )
        {
            // Either side being null ends the restore for this pair.
            if (child == null || parent == null)
            {
                return;
            }

            AddChild(child, parent);
            AddInternalComponentRecursive(child);
        }

        /// <summary>
        /// Works post-order. Children are handled first, then the scene node found by the child's
        /// PartID, then the component itself. For example, A with child B gives B's node, B, A's
        /// node, A.
        /// </summary>
        private void AddInternalComponentRecursive(InternalComponent child)
        {
            if (child.Children != null && child.Children.Count != 0)
            {
                for (int i = 0; i < child.Children.Count; i++)
                {
                    AddInternalComponentRecursive(child.Children[i]);
                }
            }

            if (TryGetInternalNode(child.PartID, out var node))
            {
                AddInternalComponent(node);
            }

            AddInternalComponent(child);
        }

        /// <summary>
        /// Empty hook called for each restored tree, component and scene node.
        /// </summary>
        protected virtual void AddInternalComponent(IData child)
        {
        }


        /// <summary>
        /// The first branch whose type pair matches wins. Only one delete path runs per call.
        /// </summary>
        protected void DeleteComponent(IData child, IData parent)
        {
            if (child is InternalAssemblyTree treeChild && parent is InternalScene sceneParent)
            {
                DeleteAttribute(treeChild, sceneParent);
                return;
            }

            if (child is InternalComponent componentChild && parent is InternalAssemblyTree treeParent)
            {
                DeleteAttribute(componentChild, treeParent);
                return;
            }

            if (child is InternalComponent childComponent && parent is InternalComponent parentComponent)
            {
                DeleteAttribute(childComponent, parentComponent);
            }
        }

        private void DeleteAttribute(InternalComponent child, InternalAssemblyTree parent)
        {
            foreach (var grandChild in child.Children)
            {
                // Each grandchild's subtree is deleted once, under the child as its parent. The
                // child keeps its children, so restoring the tree brings them back.
                DeleteInternalComponentRecursive(grandChild, child);
            }

            // The tree is removed from the factory scene by AssemblyID, its root is cleared and
            // the hook then sees the component.
            RemoveAssemblyTree(parent, DataManager.Instance.GetFactory().Scene);
            parent.Root = null;
            DeleteInternalComponent(child);
        }

        protected virtual void DeleteInternalComponent(InternalComponent child)
        {
        }

        #region DeleteScene

        private void DeleteAttribute(InternalAssemblyTree child, InternalScene parent)
        {
            var root = child.Root;
            if (root != null)
            {
                // This goes through the component-in-tree path, which also removes the tree from
                // the factory scene and sets its Root to null.
                DeleteComponent(root, child);
            }

            // Removes the tree from the given scene as well, then calls the subclass hook.
            RemoveAssemblyTree(child, parent);
            RemoveAssemblyTree(child);

            // The root stays on the tree so that restoring the tree brings it back.
            child.Root = root;
        }

        private void RemoveAssemblyTree(InternalAssemblyTree child, InternalScene parent)
        {
            // The array is rebuilt without every tree that has the child's AssemblyID, so
            // duplicates with that ID are all removed.
            var assemblyTrees = new System.Collections.Generic.List<InternalAssemblyTree>();

            foreach (var t in parent.AssemblyTrees)
            {
                if (t.AssemblyID != child.AssemblyID)
                {
                    assemblyTrees.Add(t);
                }
            }

            parent.AssemblyTrees = assemblyTrees.ToArray();
        }

        protected virtual void RemoveAssemblyTree(InternalAssemblyTree child)
        {
        }

        #endregion

        private void DeleteAttribute(InternalComponent child, InternalComponent parent)
        {
            // Returns only when both are null.
            if (child == null && parent == null)
            {
                return;
            }

            //Manual search for parent, previous parent invalid
            if (!parent.Children.Contains(child))
            {
                // Searches only one level below the given parent. If several of its children
                // contain the child, the last match wins. If none does, the parent stays as it
                // was.
                foreach (var c in parent.Children)
                {
                    if (c.Children.Contains(child))
                    {
                        parent = c;
                    }
                }
            }

            // The child is detached first, and then its whole subtree goes through the delete
            // hook.
            RemoveChild(child, parent);
            DeleteInternalComponentRecursive(child, parent);
            return;
        }

        private void DeleteInternalComponentRecursive(InternalComponent child, InternalComponent parent)
        {
            if (child.Children != null && child.Children.Count > 0)
            {
                for (int i = 0; i < child.Children.Count; i++)
                {
                    // Children that share the child's AssemblyID are skipped and not recursed
                    // into.
                    if (child.Children[i].AssemblyID != child.AssemblyID)
                    {
                        DeleteInternalComponentRecursive(child.Children[i], child);
                    }
                }
            }

            // The hook runs after all descendants, so the deepest components are handled first.
            DeleteInternalComponent(child, parent);
        }

        protected virtual void DeleteInternalComponent(InternalComponent child, InternalComponent parent)
        {
        }

        #region Helper Methods

        /// <summary>
        ///     Removes scene data by an ID
        /// </summary>
        protected void RemoveSceneDataByID(int assemblyID)
        {
            // Drops the data-map entry for the ID. A missing ID is ignored.
            var cache = DataManager.Instance.GetFactory().GetDataMap();

            if (cache.ContainsKey(assemblyID))
            {
                cache.Remove(assemblyID);
            }
        }

        /// <summary>
        ///     Set the components enabled
        /// </summary>
        protected void SetComponentEnable(ComponentScript component, bool enable)
        {
            if (component == null)
            {
                return;
            }

            if (enable)
            {
                // Reactivation restores the component's own enabled state from GetEnabled, so a
                // component that was disabled before stays inactive.
                component.gameObject.SetActive(component.GetEnabled());
            }
            else
            {
                component.gameObject.SetActive(false);
            }
        }

        protected void RemoveNode(InternalComponent child, InternalComponent parent)
        {
            // The lookup results are ignored, so a node that is not found reaches the hook as
            // null.
            TryGetInternalNode(parent.PartID, out var oldParentNode);
            TryGetInternalNode(child.PartID, out var childNode);
            RemoveInternalNode(childNode, oldParentNode);
        }

        protected virtual void RemoveInternalNode(InternalNode nodeChild, InternalNode nodeParent)
        {
        }

        protected bool TryGetInternalNode(int partID, out InternalNode node)
        {
            // Looks the ID up in the factory scene and reports whether a node was found.
            node = DataManager.Instance.GetFactory().Scene.GetByID(partID);

            if (node != null)
            {
                return true;
            }

            return false;
        }

        protected void DeleteSuppressNode(InternalNode node)
        {
            if (node == null)
            {
                return;
            }

            UnityObjectManager.Instance.DeleteSuppressComponent(node.AssemblyID);
        }

        protected void AddSuppressNode(InternalNode node)
        {
            if (node != null)
            {
                // Already suppressed nodes are skipped. AddSuppressByID acts only on cached IDs.
                if (UnityObjectManager.Instance.IsSuppress(node.AssemblyID))
                {
                    return;
                }

                AddSuppressByID(node.AssemblyID);
            }
        }

        protected void AddSuppressByID(int assemblyID)
        {
            if (UnityObjectManager.Instance.IsCached(assemblyID))
            {
                UnityObjectManager.Instance.AddSuppressComponent(assemblyID);
            }
        }

        protected void RemoveNodeMesh(InternalNode node)
        {
            if (node != null)
            {
                // Removes the node's mesh by AssemblyID, its data-map entry and its parts-library
                // entry keyed by PartID.
                UnityObjectManager.Instance.GetMeshFactory.RemoveMeshById(node.AssemblyID);
                RemoveSceneDataByID(node.AssemblyID);
                RemoveSceneDataPartByID(node);
            }
        }

        protected void RemoveSceneDataPartByID(InternalNode node)
        {
            var scene = DataManager.Instance.GetFactory().Scene;

            if (scene.PartsLibrary.ContainsKey(node.PartID))
            {
                scene.PartsLibrary.Remove(node.PartID);
            }
        }

        protected void RemoveInternalNodeInHierarchy(InternalNode child, InternalNode parent)
        {
            // Removes the child only when both nodes exist and the parent contains it.
            if (child != null && parent != null && parent.Contain(child))
            {
                parent.RemoveChild(child);
            }
        }

        protected void RemoveAssemblyTreeNode(int assemblyID)
        {
            if (AssemblyTreeDesktop.Instance.IsCached(assemblyID))
            {
                AssemblyTreeDesktop.Instance.RemoveNode(assemblyID);
            }
        }

        protected void RemoveFromTransformCache(int assemblyID)
        {
            if (UnityObjectManager.Instance.IsCached(assemblyID))
            {
                UnityObjectManager.Instance.RemoveFromTransformCache(assemblyID);
            }
        }
        protected void AddChild(InternalComponent child, InternalComponent parent)
        {
            parent.AddChild(child);
        }

        protected bool RemoveChild(InternalComponent child, InternalComponent parent)
        {
            return parent.RemoveChild(child);
        }

        /// <summary>
        ///     Deletes the game object by ID from the transform cache
        /// </summary>
        /// <param name="assemblyID"></param>
        protected void DeleteGameObject(int assemblyID)
        {
            // Destroys the cached object's game object when the ID is found, and does nothing
            // otherwise.
            if (UnityObjectManager.Instance.TryGetByID(assemblyID, out Transform target))
            {
                DestroyImmediate(target.gameObject);
            }
        }

        protected void RemoveRenderer(int assemblyID)
        {
            var reader = DataManager.Instance.GetReader();

            if (reader.IsCached(assemblyID))
            {
                reader.RemoveById<IData>(assemblyID);
            }
        }

        #endregion
    }
}
