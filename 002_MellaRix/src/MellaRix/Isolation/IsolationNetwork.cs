/*
 * Carries isolation changes between clients over Photon RPCs on behalf of the IsolationManager it
 * is initialized with. A change is applied locally through the manager's Local methods first and
 * is then sent to the other clients. Receiving clients apply the change locally without sending it
 * again. Synchronize lets the master client send its isolated assembly IDs to a single player as
 * one byte-array RPC.
 */
using System.Collections.Generic;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Networking;
using Photon.Pun;
using UnityEngine;

namespace MellaRix.Isolation
{
    public class IsolationNetwork : MonoBehaviour
    {
        private IsolationManager _isolationManager;
        private PhotonView _photonView;
        
        /// <summary>
        /// Must be called before use.
        /// </summary>
        public void Initialize(IsolationManager isolationManager)
        {
            // The PhotonView must sit on the same GameObject, because every RPC below goes through
            // it.
            _photonView=GetComponent<PhotonView>();
            _isolationManager = isolationManager;
        }
        
    public void IsolationComponentNetwork(ComponentScript component, bool isEnable)
    {
        // Sende RPC-Nachricht an alle anderen Clients nachdem ich die Komponente lokal veriert habe
        IsolationComponentLocal(component.AssemblyID, isEnable);
        // Broadcast only when online; the local change has
        // already been applied either way.
        if (UserPermissions.IsOnline)
            _photonView.RPC(nameof(IsolationComponent), RpcTarget.Others, component.AssemblyID, isEnable);
    }

    /// <summary>
    /// RPC entry point on remote clients. It applies the change without broadcasting, so a change
    /// never echoes back to its sender.
    /// </summary>
    [PunRPC]
    private void IsolationComponent(int assemblyID, bool isEnable)
    {
        IsolationComponentLocal(assemblyID, isEnable);
    }

    /// <summary>
    /// Enabling goes to IsolationLocal, which ignores components that are already isolated.
    /// Disabling goes to IsolationReleaseLocal, which ignores unknown IDs and components that are
    /// not isolated.
    /// </summary>
    private void IsolationComponentLocal( int assemblyID, bool isEnable)
    {
        if (isEnable)
        {
            _isolationManager.IsolationLocal(assemblyID);
        }
        else
        {
            _isolationManager.IsolationReleaseLocal(assemblyID);
        }
    }

    
    //============================================================
    /// <summary>
    /// Synchronize all isolations from master to one user.
    /// The user replaces its own isolations with the received ones.
    /// </summary>
    public void Synchronize(int actorNumber, List<ComponentScript> components)
    {
        // Only the owner of this PhotonView continues, and among owners only the master client
        // sends.
        if (!_photonView.IsMine)
            return;
        if(UserPermissions.IsMaster)
        {
            byte[] isolations = GetIsolatedComponents();
            // The actor number is resolved to a Photon player, so the RPC reaches that player
            // alone.
            Photon.Realtime.Player player = NetworkUserManager.Instance.GetNetworkUser(actorNumber).Player;
            _photonView.RPC(nameof(IsolatedSynchronization), player,isolations);
        }
    }
    
    /// <summary>
    /// Returns an empty array when nothing is isolated; otherwise returns the serialized list of
    /// assembly IDs.
    /// </summary>
    private byte[] GetIsolatedComponents()
    {
        if (_isolationManager.Count==0)
        {
            return new byte[0];
        }
        List<int> isolateData=_isolationManager.GetIsolatedComponentsIDs();
        return NetworkUtility.Serialize(isolateData);
    }

    [PunRPC]
    private void IsolatedSynchronization(byte[] data)
    {
        // An empty payload returns before any clearing, so the receiver keeps its own isolations
        // when the master has none.
        if (data.Length == 0)
        {
            return;
        }
        
        // Clearing first makes the received IDs replace local state instead of merging with it.
        // IDs that no longer resolve are skipped by IsolationLocal.
        _isolationManager.ClearAllIsolationsLocal();
        
        List<int> isolateData = NetworkUtility.Deserialize<List<int>>(data);
        foreach (int isolateID in isolateData)
        {
            _isolationManager.IsolationLocal(isolateID);
        }
    }
    }
}
