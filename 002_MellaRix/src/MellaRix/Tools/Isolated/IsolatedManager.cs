/*
 * Tracks which components are isolated and moves their mesh renderers onto or off the "Isolate"
 * layer, with IsolatedComponents as the shared state. IsolatedTool asks GetCorrectComponents which
 * selected IDs should be isolated or deisolated and turns them into commands, while
 * ActiveComponentIsolatedTool and DeactiveComponentIsolatedTool change the list and the layers one
 * component at a time. After every executed or undone command, UpdateIsolation drops destroyed
 * components. Once the list is empty, EnvironmentCleared restores CAD visibility and collisions
 * and releases the assembly tree suppression held for isolation. Start must run before the tool is
 * used, because it finds the tool and hooks those events.
 */
using System;
using System.Collections.Generic;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.LayerManagement;
using MellaRix.Rendering;
using MellaRix.Selection;
using MellaRix.UI.AssemblyTree;
using UnityEngine;

namespace MellaRix.Tools.Isolated
{
    public class IsolatedManager : Singleton<IsolatedManager>
    {
        /// <summary>
        /// Found among the children in Start, so it stays null until Start has run.
        /// </summary>
        private IsolatedTool _tool;

        /// <summary>
        /// Public and mutable; EnvironmentCleared and UpdateIsolation replace it with a new list
        /// rather than clearing it, so a reference held elsewhere keeps the old contents.
        /// </summary>
        public List<ComponentScript> IsolatedComponents = new List<ComponentScript>();

        /// <summary>
        /// Defaults to an empty delegate so it can be invoked with no subscribers.
        /// </summary>
        public Action<int, bool> OnIsolation = delegate { };

        /// <summary>
        /// Derived from Count; the setter has an empty body, so assigning to it changes nothing.
        /// </summary>
        public bool IsThereIsolation
        {
            get
            {
                return Count > 0;
            }
            private set
            {

            }
        }

        public int Count
        {
            get
            {
                return IsolatedComponents.Count;
            }
        }

        public bool IsIsolated(ComponentScript component)
        {
            // Short-circuits the Contains scan when the list is empty.
            if (!IsThereIsolation) return false;
            return IsolatedComponents.Contains(component);
        }

        private void Start()
        {
            _tool = gameObject.GetComponentInChildren<IsolatedTool>();

            // The lambdas ignore which command ran, so every execute or undo triggers a prune.
            // Being anonymous, they cannot be unsubscribed.
            ICommandManager.Instance.OnCommandExecuted += (Command x) => UpdateIsolation();
            ICommandManager.Instance.OnCommandUndo += (Command x) => UpdateIsolation();
            ApplicationManager.Instance.OnEnvironmentCleared += EnvironmentCleared;
        }

        /// <summary>
        /// Called on environment clear and also from UpdateIsolation whenever the list is empty.
        /// </summary>
        private void EnvironmentCleared()
        {
            // Renderer layers are not touched here; only the list is reset.
            IsolatedComponents = new List<ComponentScript>();

            // Releases only when isolation is the current suspender, so a suspension held by
            // another type is left alone.
            if (AssemblyTreeSuppress.Instance.IsSuspendedBy(AssemblyTreeSuppressType.Isolation))
            {
                AssemblyTreeSuppress.Instance.OnReleaseBy(AssemblyTreeSuppressType.Isolation);
            }

            CameraManager.Instance.SetLayerVisible(LayerMask.NameToLayer("CAD"));
            // Passing false re-enables collisions between the index tip layer and the CAD layer.
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("IndexTipLayer"), LayerMask.NameToLayer("CAD"), false);
        }

        /// <summary>
        /// IDs that do not resolve to a ComponentScript are skipped silently.
        /// </summary>
        public void RemoveIsolated(List<int> components)
        {
            foreach (int compID in components)
            {
                if (UnityObjectManager.Instance.TryGetByID(compID, out ComponentScript component))
                    DeactiveComponentIsolatedTool(component);
            }
        }

        public void DeactiveIsolatedTool()
        {
            _tool.Deactivate();
        }

        public void ActiveIsolatedTool()
        {
            // With an empty selection the tool is not activated at all.
            if (SelectionManager.Instance.Count <= 0) return;

            _tool.Activate();
        }

        /// <summary>
        /// For isolation, returns the selected IDs to isolate and puts into the out list those
        /// already-isolated components whose parent is now selected. Example: child C is isolated
        /// and the user selects its parent P and isolates; C goes to the out list and P to the
        /// result. For deisolation, the result holds only the selected components that are isolated
        /// themselves, and the out list stays empty.
        /// </summary>
        public List<int> GetCorrectComponents(bool forIsolation, out List<int> toDeisolatedComponents)
        {
            toDeisolatedComponents = new List<int>();

            //for isolation
            if (forIsolation)
            {
                foreach (ComponentScript isolated in IsolatedComponents)
                {
                    if (SelectionManager.Instance.IsParentSelected(isolated))
                    {
                        toDeisolatedComponents.Add(isolated.AssemblyID);
                    }
                }
            }

            List<int> toIsolatedComponents = new List<int>();

            foreach (ComponentScript selected in SelectionManager.Instance.SelectedObjects)
            {
                //for isolation
                if (forIsolation)
                {
                    // Skips a selection whose parent is also selected, since the parent covers it,
                    // or whose ancestor is already isolated.
                    if (SelectionManager.Instance.IsParentSelected(selected) || IsIsolatedInHierarchy(selected)) continue;
                    // Skips components that are already isolated, so the result never repeats an
                    // entry.
                    if (IsolatedComponents.Count > 0 && IsolatedComponents.Contains(selected)) continue;
                    toIsolatedComponents.Add(selected.AssemblyID);
                }
                //for deisolation
                else
                {
                    // Only directly isolated selections are returned; isolated descendants of a
                    // selected component are not included.
                    if (IsolatedComponents.Count > 0 && IsolatedComponents.Contains(selected))
                    {
                        toIsolatedComponents.Add(selected.AssemblyID);
                    }
                }
            }

            return toIsolatedComponents;
        }

        /// <summary>
        /// Walks ParentComponent upward until null or an AssemblyTreeScript root and returns true
        /// if any ancestor is isolated. The component itself is not checked. Recursion depth equals
        /// the hierarchy depth.
        /// </summary>
        public bool IsIsolatedInHierarchy(ComponentScript component)
        {
            var parentComponent = component.ParentComponent;
            if (parentComponent == null) return false;
            if (parentComponent is AssemblyTreeScript) return false;

            if (IsIsolated(parentComponent)) return true;

            return IsIsolatedInHierarchy(parentComponent);
        }

        /// <summary>
        /// Idempotent: a component already in the list is neither added again nor re-layered.
        /// </summary>
        public void ActiveComponentIsolatedTool(ComponentScript component)
        {
            if (!IsolatedComponents.Contains(component))
            {
                IsolatedComponents.Add(component);

                for (int i = 0; i < component.MeshRenderers.Count; i++)
                {
                    if (component.MeshRenderers[i] == null) continue;

                    // Null renderers are skipped. The layer is applied to the renderer's object
                    // and its children.
                    LayerManager.Instance.SetLayerRecursive(component.MeshRenderers[i].gameObject, LayerMask.NameToLayer("Isolate"));
                }
            }
        }

        /// <summary>
        /// Mirror of ActiveComponentIsolatedTool: only listed components are removed, and their
        /// renderer subtrees lose the "Isolate" layer.
        /// </summary>
        public void DeactiveComponentIsolatedTool(ComponentScript component)
        {
            if (IsolatedComponents.Contains(component))
            {
                IsolatedComponents.Remove(component);

                for (int i = 0; i < component.MeshRenderers.Count; i++)
                {
                    if (component.MeshRenderers[i] == null) continue;

                    LayerManager.Instance.RemoveLayerRecursive(component.MeshRenderers[i].gameObject, LayerMask.NameToLayer("Isolate"));
                }
            }
        }

        /// <summary>
        /// Rebuilds the list without entries that compare equal to null. Unity's overloaded ==
        /// makes destroyed components count as null here.
        /// </summary>
        public void UpdateIsolation()
        {
            List<ComponentScript> newIsolatedComponents = new List<ComponentScript>();

            foreach (ComponentScript component in IsolatedComponents)
            {
                if (component == null) continue;

                newIsolatedComponents.Add(component);
            }

            IsolatedComponents = newIsolatedComponents;

            // Runs after every command while nothing is isolated, not only when the last component
            // leaves the list.
            if (Count <= 0)
            {
                EnvironmentCleared();
            }
        }
    }
}
