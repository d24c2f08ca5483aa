/*
 * Keeps the shared list of graspable components and keeps it the same on every client in a Photon
 * room. Admins select a component by sending its AssemblyID over RPC to all clients, the sender
 * included, and each client resolves the ID and adds the component locally. Deselection runs
 * locally first and is then forwarded to the others. The master client can push the whole list to
 * one actor, who clears their own list and rebuilds it from the serialized IDs. Events raised on
 * each change let the tool and other listeners attach or drop grasp behaviour.
 */
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Networking;
using Photon.Pun;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace MellaRix.Tools.Graspable
{
    [RequireComponent(typeof(PhotonView))]
    [RequireComponent(typeof(NetworkComponentMovementBase))]
    public class GraspableManager : Singleton<GraspableManager>, ISynchronizable
    {

        #region Variables

        /// <summary>
        /// Used by every RPC below and fetched in Start, so the methods that send RPCs depend on
        /// Start having run.
        /// </summary>
        private PhotonView _photonView;

        /// <summary>
        /// Movement sync component that observes graspable components while an object is held.
        /// </summary>
        private NetworkComponentMovementBase _networkCompMovement;

        public System.Action<ComponentScript> ChangeGraspableElement = (x) => { };

        public System.Action OnGraspableSynchronization = () => { };

        public System.Action<bool> OnEnableEditor = (x) => { };

        public System.Action<ComponentScript> OnSelectGraspable = (_) => { };

        public System.Action<ComponentScript> OnDeselectGraspable = (_) => { };

        public System.Action<ComponentScript, bool> OnGraspableComponent = (x, y) => { };

        public System.Action<ComponentScript> OnObjectReleased = (x) => { };

        public List<ComponentScript> GraspableObjects => _graspableObjects;
        /// <summary>
        /// Entries are kept in selection order, and GetGraspableIDs serializes them in that order.
        /// </summary>
        public List<ComponentScript> _graspableObjects = new List<ComponentScript>();

        public System.Action<bool> OnToolEnable = (x) => { };

        private GraspableTool _graspableTool;
        #endregion

        #region functions

        /// <summary>
        /// Builds the full ID list on each call, so the check takes time linear in the number of
        /// graspable components.
        /// </summary>
        public bool IsGraspableID(int childrenAssemblyID)
        {
            var ids = GetGraspableIDs();
            return ids.Contains(childrenAssemblyID);
        }

        public bool IsGraspable(ComponentScript component)
        {
            return _graspableObjects.Contains(component);
        }

        public bool AnythingGraspable => _graspableObjects.Count != 0;
        public bool NothingGraspable => _graspableObjects.Count == 0;

        public int Count
        {
            get { return _graspableObjects.Count; }
        }

        private void Start()
        {
            _graspableObjects = new List<ComponentScript>();
            _photonView = GetComponent<PhotonView>();
            _networkCompMovement = GetComponent<NetworkComponentMovementBase>();
            _graspableTool = GetComponentInChildren<GraspableTool>();
        }

        public bool IsToolActive => _graspableTool.IsActive;

        /// <summary>
        /// Returns early when the child tool is already active. Otherwise it replays
        /// OnSelectGraspable for every current entry so listeners rebuild their per-component
        /// state, then announces the tool as enabled.
        /// </summary>
        public void Activate()
        {
            if (IsToolActive)
            {
                return;
            };

            ForEach(component =>
            {
                OnSelectGraspable(component);
            });

            OnToolEnable(true);
        }

        /// <summary>
        /// Unlike Activate, runs without checking the tool state.
        /// </summary>
        public void Deactivate()
        {

            ForEach(component =>
            {
                OnDeselectGraspable(component);
            });

            OnToolEnable(false);
        }

        public void ClearAllGraspable()
        {
            if (NothingGraspable) { return; }

            // Iterates over a copy because DeselectGraspableObject removes entries from
            // _graspableObjects, and changing a List during foreach throws.
            foreach (ComponentScript component in new List<ComponentScript>(GraspableObjects))
            {
                DeselectGraspableObject(component);
            }
            _graspableObjects = new List<ComponentScript>();
        }

        /// <summary>
        /// Puts every graspable component under network observation, not only the grasped one, so
        /// all of them stream movement while something is held.
        /// </summary>
        public void ObjectGrasped(ComponentScript component)
        {
            for (int i = 0; i < GraspableObjects.Count; i++)
            {
                _networkCompMovement.ObserveComponent(GraspableObjects[i]);
            }
        }

        /// <summary>
        /// Stops observation of every graspable component.
        /// </summary>
        public void ObjectReleased(ComponentScript component)
        {
            for (int i = 0; i < GraspableObjects.Count; i++)
            {
                _networkCompMovement.UnobserveComponent(GraspableObjects[i]);
            }
        }

        public void ForEach(Action<ComponentScript> action)
        {
            foreach (ComponentScript component in _graspableObjects)
            {
                // Skips entries whose Unity object has been destroyed, since Unity's overloaded ==
                // reports those as null.
                if (component == null) continue;
                action.Invoke(component);
            }
        }

        #endregion

        #region Create graspable

        /// <summary>
        /// Every caller removes the component locally, but only admins forward the removal with
        /// RpcTarget.Others, so a non-admin's deselection stays on that client.
        /// </summary>
        public void DeselectGraspableObject(ComponentScript component)
        {
            DeselectGraspableObjectLocal(component);

            if (!UserPermissions.IsAdmin) { return; }

            // Sent to Others rather than All because this client already deselected locally above.
            _photonView.RPC(nameof(RPCDeselectGraspableObject), RpcTarget.Others, component.AssemblyID);
        }

        /// <summary>
        /// The receiver resolves the ID to a Transform, and the call is dropped if that object does
        /// not exist on this client.
        /// </summary>
        [PunRPC]
        private void RPCDeselectGraspableObject(int assemblyID)
        {
            //Parsing the assemblyID of the object
            if (!UnityObjectManager.Instance.TryGetByID(assemblyID, out Transform gameObject)) { return; }

            DeselectGraspableObjectLocal(gameObject.GetComponentScriptSelf());
        }


        private void DeselectGraspableObjectLocal(ComponentScript component)
        {
            _graspableObjects.Remove(component);
            component.SetGraspable(false);
            OnDeselectGraspable(component);
        }

        public void SelectGraspableObject(ComponentScript component)
        {
            //Photon: Only admins can set graspable
            if (!UserPermissions.IsAdmin) { return; }

            //Null check alredy in RPC
            if (component == null) { return; }

            // AllViaServer also routes the call back to the sender through the server. The sender
            // therefore adds the component in RPCSelectGraspableObject like every other client,
            // and all clients apply selections in the server's order.
            _photonView.RPC(nameof(RPCSelectGraspableObject), RpcTarget.AllViaServer, component.AssemblyID);
        }


        [PunRPC]
        public void RPCSelectGraspableObject(int assemblyID)
        {
            //Parsing the assemblyID of the object
            if (!UnityObjectManager.Instance.TryGetByID(assemblyID, out ComponentScript component)) { return; }

            SelectGraspableObjectLocal(component);
        }

        private void SelectGraspableObjectLocal(ComponentScript component)
        {
            if (component == null) { return; }

            _graspableObjects.Add(component);
            component.SetGraspable(true);
            OnSelectGraspable(component);
        }

        public void SetGraspable(ComponentScript component, bool isGraspable)
        {
            if (isGraspable)
                SelectGraspableObject(component);
        }

        #endregion

        #region Synchronization

        /// <summary>
        /// Follows the order of _graspableObjects. Synchronize serializes this list.
        /// </summary>
        public List<int> GetGraspableIDs()
        {
            List<int> ids = new List<int>();
            for (int i = 0; i < GraspableObjects.Count; i++)
            {
                ids.Add(GraspableObjects[i].AssemblyID);
            }

            return ids;
        }

        /// <summary>
        /// Sends to the single actor given, and runs only on the master client when it owns this
        /// view.
        /// </summary>
        public void Synchronize(int actorNumber)
        {
            //Only Master can synchronize graspable
            if (_photonView.IsMine && UserPermissions.IsMaster)
            {
                var ids = GetGraspableIDs();
                // An empty selection is sent as a zero-length array instead of a serialized empty
                // list, and the receiver reads that as "clear everything".
                var serialized = AnythingGraspable ? NetworkUtility.Serialize(ids) : new byte[0];
                _photonView.RPC(nameof(LocalSelectionSynchronization),
                    NetworkUserManager.Instance.GetNetworkUser(actorNumber).Player, serialized);
            }
        }

        [PunRPC]
        private void LocalSelectionSynchronization(byte[] data)
        {
            // Clears the local selection first so the result matches the master's list. Iterating
            // a copy avoids changing the list inside foreach.
            foreach (ComponentScript graspable in new List<ComponentScript>(GraspableObjects)) { DeselectGraspableObjectLocal(graspable); }

            // With an empty payload the client ends with no graspables, and
            // OnGraspableSynchronization is not raised.
            if (data.Length == 0) return;

            var ids = NetworkUtility.Deserialize<List<int>>(data);
            foreach (int id in ids)
            {
                //Parsing the assemblyID of the object
                if (!UnityObjectManager.Instance.TryGetByID(id, out ComponentScript component)) { continue; }
                SelectGraspableObjectLocal(component);
            }

            OnGraspableSynchronization();
        }

        #endregion
    }
}
