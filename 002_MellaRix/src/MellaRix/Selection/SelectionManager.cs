using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Networking;
using Photon.Pun;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Selection
{
    /// <summary>
    /// Holds the components that the user has selected (in the scene or the assembly tree) in the
    /// order of selection and tells its listeners about each change. Selecting and deselecting act
    /// on this client; <see cref="RPCDeselectObject"/> and <see cref="Synchronize()"/> carry the
    /// selection to the other members of a co-op room.
    /// </summary>
    [RequireComponent(typeof(PhotonView))]
    public class SelectionManager : Singleton<SelectionManager>, ISynchronizable
    {
        /// <summary>Raised after a component was added to the selection.</summary>
        public Action<ComponentScript> OnSelect = (_) => { };

        /// <summary>Raised after a component was removed from the selection.</summary>
        public Action<ComponentScript> OnDeselect = (_) => { };

        private readonly List<ComponentScript> _selectedObjects = new List<ComponentScript>();
        private PhotonView _photonView;

        /// <summary>The selected components, first selected first.</summary>
        public List<ComponentScript> SelectedObjects => _selectedObjects;

        /// <summary>The assembly IDs of the selected components (a new list on each call).</summary>
        public List<int> SelectedObjectsID => _selectedObjects.ConvertAll(x => x.AssemblyID);

        /// <summary>
        /// The assembly IDs of the selected components that have no selected parent, so that a
        /// command acts on each selected subtree once.
        /// </summary>
        public List<int> TopSelectedObjectsID
        {
            get
            {
                List<int> ids = new List<int>();
                foreach (ComponentScript component in _selectedObjects)
                {
                    if (!IsParentSelected(component))
                        ids.Add(component.AssemblyID);
                }
                return ids;
            }
        }

        public int Count => _selectedObjects.Count;

        public bool NothingSelected => _selectedObjects.Count == 0;

        private PhotonView PhotonView => _photonView != null ? _photonView : (_photonView = GetComponent<PhotonView>());

        /// <summary>The first selected component, or null when nothing is selected.</summary>
        public ComponentScript First()
        {
            return _selectedObjects.Count > 0 ? _selectedObjects[0] : null;
        }

        public bool IsSelected(ComponentScript component)
        {
            return component != null && _selectedObjects.Contains(component);
        }

        /// <summary>True when a component above the given one (not the component itself) is selected.</summary>
        public bool IsParentSelected(ComponentScript component)
        {
            if (component == null) return false;
            for (ComponentScript parent = component.ParentComponent; parent != null; parent = parent.ParentComponent)
            {
                if (_selectedObjects.Contains(parent)) return true;
            }
            return false;
        }

        /// <summary>True when a component above the given object (e.g. a mesh renderer's object) is selected.</summary>
        public bool IsParentSelected(GameObject gameObject)
        {
            if (gameObject == null) return false;
            for (Transform t = gameObject.transform.parent; t != null; t = t.parent)
            {
                ComponentScript component = t.GetComponent<ComponentScript>();
                if (component != null && _selectedObjects.Contains(component)) return true;
            }
            return false;
        }

        /// <summary>Calls the action for each selected component, on a copy so the action may change the selection.</summary>
        public void ForEach(Action<ComponentScript> action)
        {
            foreach (ComponentScript component in _selectedObjects.ToArray())
            {
                if (component == null) continue;
                action.Invoke(component);
            }
        }

        /// <summary>Adds the component to the selection; a component already selected is ignored.</summary>
        public void SelectObject(ComponentScript component)
        {
            if (component == null || _selectedObjects.Contains(component)) return;
            _selectedObjects.Add(component);
            OnSelect(component);
        }

        /// <summary>Removes the component from the selection; a component not selected is ignored.</summary>
        public void DeselectObject(ComponentScript component)
        {
            if (component == null || !_selectedObjects.Remove(component)) return;
            OnDeselect(component);
        }

        /// <summary>
        /// Deselects every component. The selection is emptied first, so the listeners see
        /// neither a selected parent nor anything selected while they get each OnDeselect.
        /// </summary>
        public void ClearSelection()
        {
            ComponentScript[] deselected = _selectedObjects.ToArray();
            _selectedObjects.Clear();
            foreach (ComponentScript component in deselected)
            {
                if (component != null) OnDeselect(component);
            }
        }

        /// <summary>
        /// Deselects every component; with <paramref name="synchronize"/> the other members of the
        /// room clear their selection too.
        /// </summary>
        public void ClearAllSelections(bool synchronize)
        {
            ClearSelection();
            if (synchronize && UserPermissions.IsInOnlineRoom)
            {
                PhotonView.RPC(nameof(SelectionSynchronization), RpcTarget.Others, new byte[0]);
            }
        }

        /// <summary>Deselects the component on every member of the room, this client included.</summary>
        public void RPCDeselectObject(int assemblyID)
        {
            if (UserPermissions.IsInOnlineRoom)
                PhotonView.RPC(nameof(DeselectObjectNetwork), RpcTarget.AllViaServer, assemblyID);
            else
                DeselectObjectNetwork(assemblyID);
        }

        [PunRPC]
        private void DeselectObjectNetwork(int assemblyID)
        {
            if (!UnityObjectManager.Instance.TryGetByID(assemblyID, out ComponentScript component)) return;
            DeselectObject(component);
        }

        /// <summary>
        /// Drops destroyed components from the selection and brings the room to one selection: an
        /// admin sends its selection to the others, any other member asks the master for its selection.
        /// </summary>
        public void Synchronize()
        {
            for (int i = _selectedObjects.Count - 1; i >= 0; i--)
            {
                if (_selectedObjects[i] == null) _selectedObjects.RemoveAt(i);
            }

            if (!UserPermissions.IsInOnlineRoom) return;

            if (UserPermissions.IsAdmin)
                PhotonView.RPC(nameof(SelectionSynchronization), RpcTarget.Others, Serialize());
            else
                PhotonView.RPC(nameof(RequestSynchronization), RpcTarget.MasterClient, PhotonNetwork.LocalPlayer.ActorNumber);
        }

        /// <summary>The master sends its selection to the member who joined (or asked).</summary>
        public void Synchronize(int actorNumber)
        {
            if (!PhotonView.IsMine || !UserPermissions.IsMaster) return;
            PhotonView.RPC(nameof(SelectionSynchronization),
                NetworkUserManager.Instance.GetNetworkUser(actorNumber).Player, Serialize());
        }

        [PunRPC]
        private void RequestSynchronization(int actorNumber)
        {
            Synchronize(actorNumber);
        }

        /// <summary>Replaces the local selection with the received one.</summary>
        [PunRPC]
        private void SelectionSynchronization(byte[] data)
        {
            List<int> ids = data.Length == 0 ? new List<int>() : NetworkUtility.Deserialize<List<int>>(data);

            foreach (ComponentScript component in _selectedObjects.ToArray())
            {
                if (component == null || !ids.Contains(component.AssemblyID)) DeselectObject(component);
            }
            _selectedObjects.RemoveAll(x => x == null);

            foreach (int id in ids)
            {
                if (UnityObjectManager.Instance.TryGetByID(id, out ComponentScript component))
                    SelectObject(component);
            }
        }

        private byte[] Serialize()
        {
            return NothingSelected ? new byte[0] : NetworkUtility.Serialize(SelectedObjectsID);
        }
    }
}
