/*
 * Keeps the scene-wide list of isolated ComponentScripts and routes isolation requests between the
 * visual effect, network and tool components on the same GameObject. A request raised through
 * OnIsolation is checked against the list and then handed to IsolationNetwork. IsolationNetwork
 * applies the request locally through IsolationLocal or IsolationReleaseLocal and forwards it to
 * other clients. The Local methods change only the list and the IsolationVisualEffect layers, and
 * never send anything. After an isolation is enabled, any isolated component with an isolated
 * ancestor is passed to AssemblyTreeDesktop.DeIsolate. A network disconnect drops every isolation
 * locally.
 */
using System;
using System.Collections.Generic;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Networking;
using MellaRix.UI;
using MellaRix.Selection;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MellaRix.Isolation
{
    /// <summary>
    /// Unity adds these three components together with this one; Awake fetches them and initializes
    /// each with this manager.
    /// </summary>
    [RequireComponent(typeof(IsolationNetwork))]
    [RequireComponent(typeof(Tools.Isolation.IsolationTool))]
    [RequireComponent(typeof(IsolationVisualEffect))]
    public class IsolationManager : Singleton<IsolationManager>, ISynchronizable
    {
        public Tools.Isolation.IsolationTool IsolationTool => _isolationTool;
        /// <summary>
        /// The empty starting delegate lets callers invoke OnIsolation without a null check.
        /// IsolationComponent is subscribed only in Start, so invocations before Start reach no
        /// isolation logic.
        /// </summary>
        public Action<int, bool> OnIsolation = delegate(int x, bool y) { };
        private IsolationNetwork _isolationNetwork;
        private IsolationVisualEffect _isolationVisualEffect;
        private Tools.Isolation.IsolationTool _isolationTool;
        
        /// <summary>
        /// Holds components in the order they were isolated. IsolationLocal refuses duplicates, and
        /// GetIsolatedComponentsIDs reports IDs in this same order.
        /// </summary>
        public List<ComponentScript> _isolatedComponents = new ();
        public List<ComponentScript> IsolatedComponents => _isolatedComponents;
        public bool IsThereIsolation { get=>Count>0; private set { } }
        public int Count => _isolatedComponents.Count;

        private void Awake()
        {
            base.Awake();
            // Awake runs before any Start, so the sibling components are wired to this manager
            // before a request can pass through them.
            InitializeLocal();
            NetworkManager.Instance.OnDisconnect += NetworkDisconnect;
        }

        private void NetworkDisconnect(DisconnectCause obj)
        {
            // The cleared list is then swapped for a fresh instance, so references obtained
            // earlier through IsolatedComponents no longer follow the manager.
            ClearAllIsolationsLocal();
            _isolatedComponents=new List<ComponentScript>();
        }

        private void Start()
        {
            OnIsolation += IsolationComponent;
        }
        
        private void InitializeLocal()
        {
            _isolationNetwork = GetComponent<IsolationNetwork>();
            _isolationNetwork.Initialize(this);
            _isolationVisualEffect = GetComponent<IsolationVisualEffect>();
            _isolationVisualEffect.Initialize(this);
            _isolationTool = GetComponent<Tools.Isolation.IsolationTool>();
            _isolationTool.Initialize(this);
        }
        
        /// <summary>
        /// Iterates a snapshot, so the action may isolate or release components without
        /// invalidating the enumeration.
        /// </summary>
        public void ForEach(Action<ComponentScript> action)
        {
            List<ComponentScript> innerList = new List<ComponentScript>(_isolatedComponents);

            foreach (var component in innerList)
            {
                action(component);
            }
        }

        /// <summary>
        /// Capacity is preset to Count. IsolationNetwork serializes this list when the master
        /// pushes its state to one player.
        /// </summary>
        public List<int> GetIsolatedComponentsIDs()
        {
            List<int> ids=new List<int>(Count);
            for (int i = 0; i < Count; i++)
            {
                ids.Add(_isolatedComponents[i].AssemblyID);
            }
            return ids;
        }

        /// <summary>
        /// Walks up ParentComponent recursively and checks the ancestors but not the component
        /// itself. The walk stops with false at a null parent or at an AssemblyTreeScript. For Tree
        /// &gt; B &gt; C with B isolated, C returns true, while B returns false because its parent
        /// is the tree.
        /// </summary>
        public bool IsIsolatedInHierarchy(ComponentScript component)
        {

            ComponentScript parentComponent = component.ParentComponent;
                
            if (parentComponent == null)
            {
                return false;
            }

            if (parentComponent is AssemblyTreeScript)
            {
                return false;
            }
            
            if (IsIsolated(parentComponent))
            {
            return true;
            }
            return IsIsolatedInHierarchy(parentComponent);
        }

        /// <summary>
        /// Loops over a copy, so the isolated list may change during the DeIsolate calls.
        /// </summary>
        private void IsParentIsolated()
        {
            foreach (var component in new List<ComponentScript>(_isolatedComponents))
            {
                if (IsIsolatedInHierarchy(component))
                {
                    AssemblyTreeDesktop.Instance.DeIsolate(component);
                }
            }
        }
        
        /// <summary>
        /// Handler subscribed to OnIsolation. IDs that resolve to no component are dropped
        /// silently. Only a real change, enabling an unisolated component or releasing an isolated
        /// one, goes on to the network layer.
        /// </summary>
        private void IsolationComponent(int assemblyID, bool isEnable)
        {
            if (!UnityObjectManager.Instance.TryGetByID(assemblyID, out ComponentScript component))
                return;

            bool valueToSend;
            if (isEnable && !IsIsolated(component))
            {
                valueToSend = true;
            }
            else if (!isEnable && IsIsolated(component))
            {
                valueToSend = false;
            }
            else
            {
                // Reached for duplicate requests: enabling an already-isolated component, or
                // releasing one that is not isolated.
                CCLogger.LogError("A problem with the ("+component.name+") by isolate");
                return;
            }

            _isolationNetwork.IsolationComponentNetwork(component, valueToSend);
            if (valueToSend)
            {
                // At this point the new component is already in the list, because the network call
                // applied it locally. If it has an isolated ancestor, it is itself passed to
                // DeIsolate; if it is an ancestor of isolated components, those components are
                // passed instead.
                IsParentIsolated();
            }
        }

        public void IsolationLocal(int assemblyID)
        {
            if (!UnityObjectManager.Instance.TryGetByID(assemblyID, out ComponentScript component))
                return;
            IsolationLocal(component);
        }

        /// <summary>
        /// Ignores components that are already isolated, so the list and its visual layers stay one
        /// per component.
        /// </summary>
        public void IsolationLocal(ComponentScript component)
        {
            if (IsIsolated(component))
                return;

            _isolatedComponents.Add(component);

            _isolationVisualEffect.OnAddLayer(component);
        }

        /// <summary>
        /// The private overload removes the visual layer, and this overload removes the list entry.
        /// When the last isolation goes, the effect switches back to full visibility through
        /// SetVisible.
        /// </summary>
        public void IsolationReleaseLocal(int assemblyID)
        {
            if (!UnityObjectManager.Instance.TryGetByID(assemblyID, out ComponentScript component))
                return;

            if (IsolationReleaseLocal(component) == true)
            {
                _isolatedComponents.Remove(component);
                if (!IsThereIsolation)
                {
                    _isolationVisualEffect.SetVisible();
                }
            }
        }

        /// <summary>
        /// Reports whether the component was isolated and removes only its visual layer. The list
        /// entry is left for the caller to remove.
        /// </summary>
        private  bool IsolationReleaseLocal(ComponentScript component)
        {
            if (!IsIsolated(component))
                return false;

            _isolationVisualEffect.OnRemoveLayer(component);
            return true;
        }

        /// <summary>
        /// Iterating the live list directly works because the private IsolationReleaseLocal never
        /// modifies it. The list is emptied in one step afterwards, and the effect is then cleared.
        /// </summary>
        public void ClearAllIsolationsLocal()
        {
            if (_isolatedComponents == null)
                return;

            if (_isolatedComponents.Count <= 0)
                return;

            foreach (var component in _isolatedComponents)
            {
                // Destroyed Unity objects compare equal to null here and are skipped.
                if (component == null)
                    continue;

                IsolationReleaseLocal(component);
            }

            _isolatedComponents.Clear();
            _isolationVisualEffect.Clear();
        }

        /// <summary>
        /// A linear search through the list.
        /// </summary>
        public bool IsIsolated(ComponentScript component)
        {
            return _isolatedComponents.Contains(component);
        }
        
        /// <summary>
        /// Called with a player's actor number; sends the current isolations to that player over
        /// the network layer.
        /// </summary>
        public void Synchronize(int actorNumber)
        {
            _isolationNetwork.Synchronize(actorNumber, _isolatedComponents);
        }

        public void UpdateIsolation(bool enable = true)
        {
            _isolationVisualEffect.OnOneForAll(_isolatedComponents, enable);
        }

        /// <summary>
        /// Copies the list because each release below removes entries from it. An isolated
        /// component that is selected, or that has a selected parent, is released over the network,
        /// and its effect layer is removed.
        /// </summary>
        public void RemoveIsolated()
        {
            List<ComponentScript> innerList = new List<ComponentScript>(_isolatedComponents);

            foreach (var component in innerList)
            {
                if (SelectionManager.Instance.IsSelected(component))
                {
                    IsolationComponent(component.AssemblyID,false);
                    _isolationVisualEffect.RemoveLayer(component);
                }
                else if (SelectionManager.Instance.IsParentSelected(component))
                {
                    IsolationComponent(component.AssemblyID,false);
                    _isolationVisualEffect.RemoveLayer(component);
                }
            }
        }
    }
}
