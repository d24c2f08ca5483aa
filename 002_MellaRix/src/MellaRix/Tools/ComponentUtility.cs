/*
 * Acts as the single entry point for component operations: deleting, restoring, grouping, finding
 * a shared parent, assistants, transformations and graspable cleanup. Almost every public method
 * forwards to one of the sibling MonoBehaviours that the RequireComponent attributes force onto
 * the same GameObject, using references cached in Start. ComponentData turns assembly IDs into
 * ComponentContainer records. The delete, restore and group helpers consume those records.
 * Deleting, restoring and building containers need the scene captured from the import-succeeded
 * event. Until that event fires they do nothing and return null or false.
 */
using System;
using System.Collections.Generic;
using CAD2VR.CADImport;
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Data.Import;
using MellaRix.Selection;
using MellaRix.Tools.Graspable;
using MellaRix.Tools.Isolated;
using MellaRix.Transformations;
using MellaRix.UI;
using Leap.Unity.Interaction;
using Leap.Unity.Preview;
using UnityEngine;
using UnityEngine.XR.Interaction.Toolkit;
using CAD2VR.DataModel.Data.Modifications;

namespace MellaRix.Tools {

    /// <summary>
    /// Bundles the data-model entry of a component and its parent with the matching scene scripts,
    /// so delete and restore calls get data and scene objects together.
    /// </summary>
    public class ComponentContainer
    {
        public IData Component;
        public IData ComponentParent;
        public ComponentScript Target;
        public ComponentScript TargetParent;

        public ComponentContainer(IData component, IData componentParent, ComponentScript target, ComponentScript targetParent)
        {
            Component = component;
            ComponentParent = componentParent;
            Target = target;
            TargetParent = targetParent;
        }

    }

    /// <summary>
    /// These attributes make Unity add each helper to the GameObject, so the GetComponent calls in
    /// Start find them.
    /// </summary>
    [RequireComponent(typeof(FindSharedParent))]
    [RequireComponent(typeof(DeleteComponentPermanently))]
    [RequireComponent(typeof(DeleteComponentInHierarchy))]
    [RequireComponent(typeof(GroupComponentsMesh))]
    [RequireComponent(typeof(ComponentBehaviour))]
    [RequireComponent(typeof(LinksWithParent))]
    [RequireComponent(typeof(ComponentTransformation))]
    [RequireComponent(typeof(RemoveGraspableFromChildren))]
    [RequireComponent(typeof(ComponentOriginalTransformation))]
    public class ComponentUtility : Singleton<ComponentUtility>
    {
        /// <summary>
        /// Stays null until ImportSucceed runs. Scene-dependent methods check it first and bail out
        /// when it is null.
        /// </summary>
        private SceneScript _scene;

        private DeleteComponentInHierarchy _deleteComponentInHierarchy;
        private FindSharedParent _findSharedParent;
        private GroupComponentsMesh _groupComponentsMesh;
        private DeleteComponentPermanently _deleteComponentPermanently;
        private ComponentBehaviour _componentBehaviour;
        private LinksWithParent _linksWithParent;
        private ComponentTransformation _componentTransformation;
        private RemoveGraspableFromChildren _removeGraspableFromChildren;
        private ComponentOriginalTransformation _componentOriginalTransformation;

        /// <summary>
        /// Subscribes to the import event and caches each helper component. Every forwarding method
        /// relies on these fields, so none of them can be used before Start has run.
        /// </summary>
        void Start()
        {
            ModelImportBase.Instance.OnImportSucceed += ImportSucceed;
            _deleteComponentInHierarchy = GetComponent<DeleteComponentInHierarchy>();
            _findSharedParent = GetComponent<FindSharedParent>();
            _groupComponentsMesh = GetComponent<GroupComponentsMesh>();
            _deleteComponentPermanently = GetComponent<DeleteComponentPermanently>();
            _componentBehaviour = GetComponent<ComponentBehaviour>();
            _linksWithParent = GetComponent<LinksWithParent>();
            _componentTransformation = GetComponent<ComponentTransformation>();
            _removeGraspableFromChildren = GetComponent<RemoveGraspableFromChildren>();
            _componentOriginalTransformation = GetComponent<ComponentOriginalTransformation>();
        }

        public void SetOriginalTransformation(ComponentScript component)
        {
            _componentOriginalTransformation.SetOriginalTransformation(component);
        }

        public void ResetOriginalTransformation(ComponentScript component, Vector3 position, Quaternion rotation, Vector3 scale)
        {
            _componentOriginalTransformation.ResetOriginalTransformation(component, position, rotation, scale);
        }

        public void AddLinksWithParent(ComponentScript component)
        {
            _linksWithParent.AddLinksWithParent(component);
        }

        public void RemovingLinksWithParent(ComponentScript component)
        {
            _linksWithParent.RemovingLinksWithParent(component);
        }

        /// <summary>
        /// Succeeds only when the ID is already cached in UnityObjectManager and the lookup also
        /// finds it. In every other case the out value is null and the method returns false.
        /// </summary>
        public bool TryGetComponentScript(int assembly, out ComponentScript component)
        {
            if (UnityObjectManager.Instance.IsCached(assembly)
                &&
                UnityObjectManager.Instance.TryGetByID(assembly, out component))
            {
                return true;
            }

            component = null;
            return false;
        }
        
        /// <summary>
        /// The cast yields null for any ISceneScript that is not a SceneScript, which keeps the
        /// scene-dependent methods disabled.
        /// </summary>
        private void ImportSucceed(ISceneScript scene)
        {
            _scene = scene as SceneScript;
        }

        /// <summary>
        /// Builds one container per target that resolves to a scene object and has a parent
        /// component. IDs that resolve to nothing are skipped silently. The method returns null
        /// before a scene is imported, and an empty list if every target is filtered out.
        /// </summary>
        public List<ComponentContainer> ComponentData(List<int> targets)
        {
            if (_scene == null)
            {
                return null;
            }

            var factory = DataManager.Instance.GetFactory();
            var components = new List<ComponentContainer>();
            foreach (var target in targets)
            {
                if (UnityObjectManager.Instance.TryGetByID(target,out ComponentScript targetScript))
                {
                    // While a selection exists, each target is deselected first. It is then
                    // dropped if it is a root or if its parent is already selected, so an
                    // operation is not applied to both a parent and its child.
                    if (SelectionManager.Instance.Count > 0)
                    {
                        SelectionManager.Instance.DeselectObject(targetScript);
                        if (targetScript.ParentComponent == null || SelectionManager.Instance.IsParentSelected(targetScript))
                        {
                            continue;
                        }
                    }

                    // A root target is also skipped when nothing is selected, since it has no
                    // parent.
                    if (targetScript.ParentComponent == null)
                    {
                        continue;
                    }

                    var targetParent = targetScript.ParentComponent;
                    var component = factory.GetById<IData>(target);
                    var componentParent = factory.GetById<IData>(targetParent.AssemblyID);

                    // The data parent can differ from the scene parent. If the scene parent's data
                    // does not list the target as a direct child, its children are searched one
                    // level down. For example, if P has children A and B and the target sits in
                    // B.Children, componentParent becomes B. If several children match, the last
                    // match wins.
                    if (componentParent is InternalComponent)
                    {
                        var component1 = componentParent as InternalComponent;
                        var target1 = component as InternalComponent;
                        if (!component1.Children.Contains(target1))
                        {
                            foreach (var internalComponent in component1.Children)
                            {
                                if (internalComponent.Children.Contains(target1))
                                {
                                    componentParent = internalComponent;
                                }
                            }
                        }
                    }

                    var componentData = new ComponentContainer(component,componentParent,targetScript,targetParent);
                    components.Add(componentData);
                }

            }

            return components;
        }

        /// <summary>
        /// Graspables whose parent is selected are collected into a separate list first and
        /// deselected afterwards. This keeps the loop over GraspableObjects apart from any changes
        /// that DeselectGraspableObject may make to it.
        /// </summary>
        private void CheckForSelectedChildren(ComponentScript component)
        {
            if (GraspableManager.Instance.Count > 0)
            {
                var selectedChildren = new List<ComponentScript>();
                foreach (var graspable in GraspableManager.Instance.GraspableObjects)
                {
                    if (SelectionManager.Instance.IsParentSelected(graspable))
                    {
                        selectedChildren.Add(graspable);
                    }
                }

                foreach (var selectedChild in selectedChildren)
                {
                    GraspableManager.Instance.DeselectGraspableObject(selectedChild);
                }
            }
        }

        public void DeleteComponentPermanently(IData component , IData componentParent, ComponentScript target, ComponentScript targetParent)
        {
            DeleteComponentPermanently(new ComponentContainer(component,componentParent,target,targetParent));
        }

        /// <summary>
        /// Delegates to the helper that destroys GameObjects and cached data. Before a scene exists
        /// the call is ignored.
        /// </summary>
        public void DeleteComponentPermanently(ComponentContainer component)
        {
            if (_scene == null)
            {
                return;
            }

            _deleteComponentPermanently.DeletePermanently(component);
        }

        public void DeleteComponent(ComponentContainer component)
        {
            if (_scene == null)
            {
                return;
            }

            _deleteComponentInHierarchy.DeleteComponent(component);
        }

        /// <summary>
        /// Deletes each container through the reversible path. The assembly tree is refreshed once
        /// at the end, and only if the list was non-empty. The method returns false only when no
        /// scene exists; an empty list still returns true.
        /// </summary>
        public bool DeleteComponents(List<ComponentContainer> components)
        {
            if (_scene == null)
            {
                return false;
            }

            foreach (var component in components)
            {
                DeleteComponent(component);
            }

            if (components.Count > 0)
            {
                AssemblyTreeDesktop.Instance.RefreshAssemblyTree(_scene, () => { });
            }
            return true;

        }

        /// <summary>
        /// Clears each state independently: isolation, selection and graspable status. Each is
        /// undone only if it applies. Selection is cleared through an RPC by assembly ID rather
        /// than by direct deselection.
        /// </summary>
        public void DeselectComponent(ComponentScript component)
        {
            if (IsolatedManager.Instance.IsIsolated(component))
            {
                AssemblyTreeDesktop.Instance.DeIsolate(component);
            }

            if (SelectionManager.Instance.IsSelected(component))
            {
                SelectionManager.Instance.RPCDeselectObject(component.AssemblyID);
            }

            if (GraspableManager.Instance.IsGraspable(component))
            {
                GraspableManager.Instance.DeselectGraspableObject(component);
            }
        }

        public void RestoreDeletedComponent(ComponentContainer component)
        {
            if (_scene == null)
            {
                return;
            }

            _deleteComponentInHierarchy.RestoreDeletedComponent(component);
        }


        /// <summary>
        /// Mirrors DeleteComponents: it restores each container, refreshes the tree once if any
        /// were given, and returns false only without a scene.
        /// </summary>
        public bool RestoreDeletedComponents(List<ComponentContainer> components)
        {
            if (_scene == null)
            {
                return false;
            }

            foreach (var component in components)
            {
                RestoreDeletedComponent(component);
            }

            if (components.Count > 0)
            {
                AssemblyTreeDesktop.Instance.RefreshAssemblyTree(_scene, () => { });
            }
            return true;
        }

        public ComponentScript FindSharedParent(List<ComponentContainer> components)
        {
            return _findSharedParent.FindSharedParentComponent(components);
        }

        public ComponentScript GroupComponents(ComponentScript parent, List<ComponentContainer> components)
        { 
            return _groupComponentsMesh.GroupComponents(parent, components);
        }

        /// <summary>
        /// Describes the group component as a container, with three cases checked in order.
        /// </summary>
        public ComponentContainer GroupComponentContainer(ComponentScript groupComponent)
        {
            var groupParent = groupComponent.ParentComponent;
            var factory = DataManager.Instance.GetFactory();

            // An assembly-tree group is paired with the factory's scene data as its parent and has
            // no parent script.
            if (groupComponent is AssemblyTreeScript)
            {
                return new ComponentContainer(factory.GetById<IData>(groupComponent.AssemblyID), factory.Scene, groupComponent,null);
            }

            // When the group is the only child transform of an assembly tree, the container
            // describes that enclosing assembly tree instead of the group.
            if (groupParent is AssemblyTreeScript && groupParent.transform.childCount == 1)
            {
                return new ComponentContainer(factory.GetById<IData>(groupParent.AssemblyID), factory.Scene,groupParent,null);
            }

            // Otherwise the container holds the group and its direct parent, both as data and as
            // scripts.
            var component = factory.GetById<IData>(groupComponent.AssemblyID);
            var componentParent = factory.GetById<IData>(groupComponent.ParentComponent.AssemblyID);
            return new ComponentContainer(component,componentParent, groupComponent,groupComponent.ParentComponent);

        }

        public void RemoveComponentAssistant(ComponentScript deselected)
        {
            _componentBehaviour.RemoveComponentAssistant(deselected);
        }

        public void ResetLayer(ComponentScript component)
        {
            _componentBehaviour.ResetLayer(component);
        }


        /// <summary>
        /// On Android every collider's GameObject is moved to the requested layer before the
        /// assistant is added. On other platforms the layer only reaches the behaviour helper.
        /// </summary>
        public BehaviourComponentAssistant AddComponentAssistant(ComponentScript component, IgnoreHoverMode mode, int layer, TransformMechanic transformMechanic)
        {
            if (UserPermissions.IsAndroid)
            {
                foreach (var collider in component.Colliders)
                {
                    collider.gameObject.layer = layer;
                }
            }

            return _componentBehaviour.AddComponentAssistant(component, mode, layer, transformMechanic);
        }

        public BehaviourComponentAssistant GetAssistant(ComponentScript component)
        {
            return _componentBehaviour.GetAssistant(component);
        }

        public TransformContainer GetTransformation(ComponentScript component)
        {
            return _componentTransformation.GetTransformation(component);
        }

        public TransformContainer GetOriginTransformation(ComponentScript component)
        {
            return _componentTransformation.GetOriginTransformation(component);
        }

        public void RemoveGraspableChildren(int parentAssemblyID)
        {
            _removeGraspableFromChildren.RemoveGraspableChildren(parentAssemblyID);
        }

        public void RemoveChildIfGraspable(int childrenAssemblyID)
        {
            _removeGraspableFromChildren.RemoveChildIfGraspable(childrenAssemblyID);
        }
    }
}
