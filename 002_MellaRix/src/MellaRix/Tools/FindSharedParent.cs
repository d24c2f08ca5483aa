/*
 * Finds the nearest scene component that is an ancestor of every container's target. If none
 * exists, a new assembly-tree group is created as the parent. The containers are stored, the
 * ancestor chain of each target's parent is collected, and the shallowest target is tracked. That
 * target's chain is then searched for an ancestor that all the other chains share.
 */
using System.Collections.Generic;
using System.Linq;
using CAD2VR.CADImport;
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.LayerManagement;
using UnityEngine;

namespace MellaRix.Tools {
    public class FindSharedParent : MonoBehaviour
    {
        /// <summary>
        /// Refreshed on each call and read by GetInternalAssemblyTree.
        /// </summary>
        private SceneFactory _factory;

        public List<ComponentContainer> Components { get; private set; }

        /// <summary>
        /// Callers must pass at least one container. An empty list is never checked for.
        /// </summary>
        public ComponentScript FindSharedParentComponent(List<ComponentContainer> components)
        {
            Components = components;
            _factory = DataManager.Instance.GetFactory();

            return FindComponentsParent();
        }

        private ComponentScript FindComponentsParent()
        {
            // A single component simply keeps its current parent.
            if (Components.Count == 1)
            {
                return Components[0].TargetParent;
            }

            var parents             = new Dictionary<ComponentScript, List<ComponentScript>>();
            ComponentScript highest = null;
            int minDepth            = int.MaxValue;
            ComponentScript[] goParents    = null;

            foreach (var component in Components)
            {
                // If any target is an assembly tree, a new assembly-tree group is returned at
                // once.
                if (component.Target is AssemblyTreeScript)
                {
                    return CreateingAssemblyTree();
                }
                // GetComponentsInParent starts at the object itself and includes inactive ones.
                // The list therefore runs from TargetParent up to the root, and its length
                // measures depth.
                goParents = component.TargetParent.GetComponentsInParent<ComponentScript>(true);
                if (goParents.Length < minDepth)
                {
                    minDepth = goParents.Length;
                    highest = component.Target;
                }

                else if (minDepth == goParents.Length)
                {
                    if (highest.ParentComponent != component.TargetParent)
                    {
                        if (component.TargetParent is AssemblyTreeScript)
                        {
                            return CreateingAssemblyTree();
                        }

                        goParents = component.TargetParent.ParentComponent.GetComponentsInParent<ComponentScript>(true);
                        minDepth = goParents.Length;
                        highest = component.Target;
                    }
                }

                var list = new List<ComponentScript>();
                list.AddRange(goParents);
                parents.Add(component.Target,list);
            }

            if (highest == null)
            {
                Debug.Log(minDepth.ToString() +"/"+ goParents.Length);
                throw new System.NullReferenceException("The highest selected item in the hierarchy was not found.");
            }

            // Example: A and B both under P, and P under root R. Both chains are [P, R], and A is
            // the highest. FindParent checks P, finds it in B's list, and returns P.
            return FindParent(highest,parents);
        }

        /// <param name="littleHierarchy">From a ndoe to the root, with parents</param>
        /// <param name="parents">All littleHierarchys</param>
        private ComponentScript FindParent( ComponentScript littleHierarchy, Dictionary<ComponentScript,List<ComponentScript>> parents)
        {
            ComponentScript candidate = null;

            foreach (var parent in parents[littleHierarchy])
            {
                bool isShared = true;
                foreach (var keyValue in parents)
                {
                    if (keyValue.Key != parent && !keyValue.Value.Contains(parent))
                    {
                        isShared = false;
                        break;
                    }
                }
                if (isShared)
                {
                    return parent;
                }
            }
            if (candidate == null)
            {
                return CreateingAssemblyTree();
            }
            return null;
        }

        /// <summary>
        /// Registers a new assembly tree in the factory, instantiates it in the scene, adds it to
        /// LayerManager, and returns its script.
        /// </summary>
        private ComponentScript CreateingAssemblyTree()
        {
            var assemblyID = DataManager.Instance.GetFactory().AddAssemblyTree("AssemblyTree Group", new float[] { 0, 0, 0, 1 }, ScaleUnit.Meter);
            var internalAssemblyTree = GetInternalAssemblyTree(assemblyID);
            var groupGameObject = UnityObjectManager.Instance.CreateObject(internalAssemblyTree, DataManager.Instance.GetFactory().GetScene());

            LayerManager.Instance.AddObject(groupGameObject.gameObject);
            return groupGameObject.GetComponent<AssemblyTreeScript>();
        }

        /// <summary>
        /// Returns null when the factory has no assembly tree with that ID.
        /// </summary>
        private InternalAssemblyTree GetInternalAssemblyTree(int assemblyID)
        {
            if (_factory.GetById<InternalAssemblyTree>(assemblyID) == null)
            {
                return null;
            }

            return _factory.GetById<InternalAssemblyTree>(assemblyID);
        }
    }
}
