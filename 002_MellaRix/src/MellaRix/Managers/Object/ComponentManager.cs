/*
 * Keeps the Unity scene objects of components and the scene factory's data model in step when a
 * component is attached to a parent, detached from it or deleted. Each add, remove and delete
 * first fetches the factory from DataManager into _sceneFactory. It then edits two structures in
 * turn: the typed data graph of scenes, assembly trees and components, looked up by AssemblyID,
 * and the part nodes in the PartsLibrary, looked up by PartID. Deletion also clears the object
 * from selection, grasping, layers and the transform cache, destroys it and refreshes the desktop
 * assembly tree. The public AddInternalChild and AddInternalAssemblyTree read _sceneFactory, so
 * one of those calls must have set it first.
 */
using System.Collections.Generic;
using System.Linq;
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.LayerManagement;
using MellaRix.Selection;
using MellaRix.Tools.Graspable;
using MellaRix.UI;
using UnityEngine;

namespace MellaRix.Managers.Object
{
    public class ComponentManager : Singleton<ComponentManager>
    {
        /// <summary>
        /// Set from DataManager at the start of each add, remove and delete. GetInternalNode and
        /// the _sceneFactory-based AddInternalChild overloads read whatever the last such call left
        /// here.
        /// </summary>
        private SceneFactory _sceneFactory;

        /// <summary>
        /// Attaches newComponent under the parent it already names through ParentComponent. Throws
        /// if either is null.
        /// </summary>
        public bool AddNewComponentReference(ComponentScript newComponent)
        {
            return AddNewComponentReference(newComponent, newComponent.ParentComponent);
        }

        public bool AddNewComponentReference(ComponentScript newComponent, ComponentScript targetParent)
        {
            return AddNewComponent(newComponent, targetParent);
        }

        /// <summary>
        /// Detaches component from its current ParentComponent in the data model only; the scene
        /// objects stay in place.
        /// </summary>
        public bool RemoveComponentReference(ComponentScript component)
        {
            return RemoveComponentReference(component, component.ParentComponent);
        }

        public bool RemoveComponentReference(ComponentScript component, ComponentScript targetParent)
        {
            return RemoveComponent(component, targetParent);
        }

        /// <summary>
        /// Deletes component from both the data model and the scene under its current
        /// ParentComponent. Returns false when that parent is null.
        /// </summary>
        public bool DeleteComponent(ComponentScript component)
        {
            return DeleteComponent(component, component.ParentComponent);
        }

        /// <summary>
        /// Returns null instead of throwing when the library has no entry for the PartID, so
        /// callers can test the result.
        /// </summary>
        private InternalNode GetInternalNode(ComponentScript component)
        {
            var parts = _sceneFactory.Scene.PartsLibrary;

            if (!parts.ContainsKey(component.PartID))
                return null;

            return parts[component.PartID];
        }

        /// <summary>
        /// Unlike the add and remove paths, null arguments give false here rather than an
        /// exception.
        /// </summary>
        private bool DeleteComponent(ComponentScript child, ComponentScript parent)
        {
            if (child == null || parent == null)
                return false;

            _sceneFactory = DataManager.Instance.GetFactory();

            // Captured first, because the child's object is destroyed immediately further down and
            // can no longer be asked for it.
            var assemblyTreeParent = child.GetComponentInParent<AssemblyTreeScript>();

            // Collider and renderer references are dropped from the ancestors before the object
            // goes away, so those lists keep no destroyed entries.
            RemoveParentReference(child);
            DestroyComponent(child);

            RemoveInternalChild(_sceneFactory.GetById(child.AssemblyID), _sceneFactory.GetById(parent.AssemblyID));
            DeleteInternalNodeData(child, parent);
            // Destroy only takes effect at the end of the frame, so the child is still under its
            // parent here. This call destroys it at once, if it is a direct child of parent,
            // before the tree is refreshed.
            RemoveAssemblyChildren(child,parent);


            AssemblyTreeDesktop.Instance.RefreshAssemblyTree(assemblyTreeParent,
                () => { });

            return true;
        }

        /// <summary>
        /// Destroys immediately the first direct transform child of parent whose object is child's
        /// own. Nothing happens if child is not a direct child.
        /// </summary>
        public void RemoveAssemblyChildren(ComponentScript child, ComponentScript parent)
        {
            if (parent==null)
            {
                Debug.LogError("The parent does not exist.");
                return;
            }
            foreach (Transform componentTransform in parent.transform)
            {
                if (componentTransform.gameObject == child.gameObject)
                {
                    DestroyImmediate(componentTransform.gameObject);
                    break;
                }
            }
        }

        /// <summary>
        /// Walks the transforms under child.Parent and destroys immediately the first one whose
        /// hierarchy root is child's object.
        /// </summary>
        public void RemoveSceneScriptAssemblyChildren(ComponentScript child)
        {
            foreach (Transform componentTransform in child.Parent.transform)
            {
                if (componentTransform.root.gameObject == child.gameObject)
                {
                    DestroyImmediate(componentTransform.gameObject);
                    break;
                }
            }
        }

        public void DeleteGameObject(GameObject children)
        {
            DestroyImmediate(children.gameObject);
        }

        /// <summary>
        /// GetComponentsInParent includes the parent itself. The child's colliders and mesh
        /// renderers are therefore removed from the direct parent and from every ComponentScript
        /// above it.
        /// </summary>
        private void RemoveParentReference(ComponentScript child)
        {
            var parents = child.ParentComponent.GetComponentsInParent<ComponentScript>();
            var childMeshRenderers = child.MeshRenderers;
            var childColliders = child.Colliders.ToList();

            foreach (var parent in parents)
            {
                parent.Colliders.RemoveRange(childColliders);

                foreach (var childMeshRenderer in childMeshRenderers)
                {
                    if (!parent.MeshRenderers.Contains(childMeshRenderer))
                        continue;

                    parent.MeshRenderers.Remove(childMeshRenderer);
                }
            }
        }

        /// <summary>
        /// The child's PartID entry is dropped from the library whenever it exists. This happens
        /// directly after a successful unlink, or after a fresh lookup when the parent node is
        /// missing.
        /// </summary>
        private void DeleteInternalNodeData(ComponentScript child, ComponentScript parent)
        {
            if (RemoveInternalNodeData(child, parent))
            {
                _sceneFactory.Scene.PartsLibrary.Remove(child.PartID);
            }
            else
            {
                if (GetInternalNode(child) != null)
                {
                    _sceneFactory.Scene.PartsLibrary.Remove(child.PartID);
                }
            }
        }

        /// <summary>
        /// Clears each registry that may hold the component before its GameObject is destroyed:
        /// selection, grasped objects, layers, and the transform cache by AssemblyID.
        /// </summary>
        private void DestroyComponent(ComponentScript child)
        {
            if (SelectionManager.Instance.SelectedObjects.Contains(child))
            {
                SelectionManager.Instance.DeselectObject(child);
            }

            var graspObjects = GraspableManager.Instance.GraspableObjects;
            if (graspObjects.Count > 0 && graspObjects.Contains(child))
            {
                GraspableManager.Instance.DeselectGraspableObject(child);
            }

            LayerManager.Instance.RemoveObjectRecursive(child.gameObject);
            UnityObjectManager.Instance.RemoveFromTransformCache(child.AssemblyID);

            Destroy(child.gameObject);
        }

        /// <summary>
        /// Unlinks the component in the data graph and in the part nodes. Unlike DeleteComponent,
        /// it keeps the PartsLibrary entry and the scene objects.
        /// </summary>
        private bool RemoveComponent(ComponentScript component, ComponentScript targetParent)
        {
            if (component == null)
                throw new System.NullReferenceException("Component is missing.");

            if (targetParent == null)
                throw new System.NullReferenceException("Parent component is missing.");

            _sceneFactory = DataManager.Instance.GetFactory();

            RemoveInternalChild(_sceneFactory.GetById(component.AssemblyID),
                _sceneFactory.GetById(targetParent.AssemblyID));

            RemoveInternalNodeData(component, targetParent);

            return true;
        }

        /// <summary>
        /// Returns true only when both part nodes exist and the parent's RemoveChild was called.
        /// </summary>
        private bool RemoveInternalNodeData(ComponentScript child, ComponentScript parent)
        {
            var parentNode = GetInternalNode(parent);
            var childNode = GetInternalNode(child);

            if (childNode != null && parentNode != null)
            {
                parentNode.RemoveChild(childNode);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Dispatches on the runtime types of the pair: component under component, component under
        /// assembly tree, or assembly tree under scene. Any other pair is ignored. Each branch
        /// fetches both objects again by AssemblyID with the typed GetById from a freshly fetched
        /// factory.
        /// </summary>
        public void RemoveInternalChild(IData child, IData parent)
        {
            switch (child)
            {
                case InternalComponent childComponent when parent is InternalComponent parentComponent:
                    RemoveInternalChild(DataManager.Instance.GetFactory().GetById<InternalComponent>(childComponent.AssemblyID),
                        DataManager.Instance.GetFactory().GetById<InternalComponent>(parentComponent.AssemblyID));
                    break;
                case InternalComponent childComponent when parent is InternalAssemblyTree parentComponent:
                    RemoveInternalChild(DataManager.Instance.GetFactory().GetById<InternalComponent>(childComponent.AssemblyID),
                        DataManager.Instance.GetFactory().GetById<InternalAssemblyTree>(parentComponent.AssemblyID));
                    break;
                case InternalAssemblyTree childTree when parent is InternalScene parentComponent:
                    RemoveInternalChild(DataManager.Instance.GetFactory().GetById<InternalAssemblyTree>(childTree.AssemblyID),
                        DataManager.Instance.GetFactory().GetById<InternalScene>(parentComponent.AssemblyID));
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the scene's array without any entry that is the same reference as child. For
        /// trees A, B, C and child B, the result is A, C.
        /// </summary>
        private void RemoveInternalChild(InternalAssemblyTree child, InternalScene parent)
        {
            var trees = new List<InternalAssemblyTree>();

            foreach (var tree in parent.AssemblyTrees)
            {
                if (tree == child)
                    continue;

                trees.Add(tree);
            }

            parent.AssemblyTrees = trees.ToArray();
        }

        /// <summary>
        /// Searches only two levels. It looks first in the direct children; if the child is not
        /// found there, it removes it from each direct child's own children that hold it.
        /// </summary>
        private void RemoveInternalChild(InternalComponent child, InternalComponent parent)
        {
            if (parent.Children.Contains(child))
            {
                parent.Children.Remove(child);
            }
            else
            {
                foreach (var childToSearch in parent.Children)
                {
                    if (childToSearch.Children.Contains(child))
                    {
                        childToSearch.Children.Remove(child);
                    }
                }
            }
        }

        /// <summary>
        /// A component that is the tree's root clears the root. Otherwise only the root's direct
        /// children are searched.
        /// </summary>
        private void RemoveInternalChild(InternalComponent child, InternalAssemblyTree parent)
        {
            if (parent.Root == child)
            {
                parent.Root = null;
                return;
            }

            if (parent.Root.Children.Contains(child))
            {
                parent.Root.Children.Remove(child);
            }
        }

        /// <summary>
        /// Links the component in the data graph, then in the part nodes, then registers the object
        /// and its children with the layer manager. Null arguments throw.
        /// </summary>
        private bool AddNewComponent(ComponentScript newComponent, ComponentScript targetParent)
        {
            if (newComponent == null)
                throw new System.NullReferenceException("New component is missing.");

            if (targetParent == null)
                throw new System.NullReferenceException("Parent component is missing.");

            _sceneFactory = DataManager.Instance.GetFactory();

            AddInternalChild(_sceneFactory.GetById(newComponent.AssemblyID), _sceneFactory.GetById(targetParent.AssemblyID));

            AddInternalNodeData(newComponent, targetParent);

            LayerManager.Instance.AddObjectRecursive(newComponent.gameObject);

            return true;
        }

        /// <summary>
        /// The Contain check keeps a node from being added twice to the same parent. Nothing is
        /// linked when either node is missing from the library.
        /// </summary>
        private void AddInternalNodeData(ComponentScript child, ComponentScript parent)
        {
            var parentNode = GetInternalNode(parent);
            var childNode = GetInternalNode(child);

            if (childNode != null && parentNode != null && !parentNode.Contain(childNode))
            {
                parentNode.AddChild(childNode);
            }
        }

        /// <summary>
        /// Same dispatch as RemoveInternalChild, but the typed lookups use _sceneFactory, which
        /// must already be set.
        /// </summary>
        public void AddInternalChild(IData child, IData parent)
        {
            switch (child)
            {
                case InternalComponent childComponent when parent is InternalComponent parentComponent:
                    AddInternalChild(_sceneFactory.GetById<InternalComponent>(childComponent.AssemblyID),
                        _sceneFactory.GetById<InternalComponent>(parentComponent.AssemblyID));
                    break;
                case InternalComponent childComponent when parent is InternalAssemblyTree parentComponent:
                    AddInternalChild(_sceneFactory.GetById<InternalComponent>(childComponent.AssemblyID),
                        _sceneFactory.GetById<InternalAssemblyTree>(parentComponent.AssemblyID));
                    break;
                case InternalAssemblyTree childTree when parent is InternalScene parentComponent:
                    AddInternalChild(_sceneFactory.GetById<InternalAssemblyTree>(childTree.AssemblyID),
                        _sceneFactory.GetById<InternalScene>(parentComponent.AssemblyID));
                    break;
            }
        }

        private void AddInternalChild(InternalComponent child, InternalComponent parent)
        {
            if (!parent.Children.Contains(child))
            {
                parent.Children.Add(child);
            }
        }

        private void AddInternalChild(InternalComponent child, InternalAssemblyTree parent)
        {
            if (parent.Root == child)
            {
                return;
            }

            parent.Root = child;
        }

        public void AddInternalAssemblyTree(int assemblyTreeID, int sceneID)
        {
            AddInternalChild(_sceneFactory.GetById<InternalAssemblyTree>(assemblyTreeID), _sceneFactory.GetById<InternalScene>(sceneID));
        }

        /// <summary>
        /// Copies the array into one a slot longer and appends child. For two trees, the new array
        /// holds three, with child at index 2. Nothing checks for a tree already listed, so adding
        /// it twice lists it twice.
        /// </summary>
        private void AddInternalChild(InternalAssemblyTree child, InternalScene parent)
        {
            var assemblyTrees = new InternalAssemblyTree[parent.AssemblyTrees.Length + 1];

            for (int i = 0; i < parent.AssemblyTrees.Length; i++)
            {
                assemblyTrees[i] = parent.AssemblyTrees[i];
            }

            assemblyTrees[parent.AssemblyTrees.Length] = child;
            parent.AssemblyTrees = assemblyTrees;
        }
    }
}
