/*
 * Keeps the selection tool's current selection type matched across a Photon room. After Initialize
 * subscribes to the manager, an admin's selection change in an online room is sent to every other
 * client. Synchronize sends it to one player when this view is locally owned and the local user is
 * master. Receivers hand it to the manager's Synchronize.
 */
using MellaRix.Networking;
using Photon.Pun;
using UnityEngine;

namespace MellaRix.Tools.SelectionTool
{
    [RequireComponent(typeof(PhotonView))]
    public class SelectionToolNetwork : MonoBehaviour, ISynchronizable
    {
        private PhotonView _photonView;
        private SelectionToolManager _selectionToolManager;
        
        private void Start()
        {
            _photonView = GetComponent<PhotonView>();
        }
        
        /// <summary>
        /// Must run before any change event or incoming RPC, since both use the manager.
        /// </summary>
        public void Initialize(SelectionToolManager selectionToolManager)
        {
            _selectionToolManager = selectionToolManager;
            _selectionToolManager.OnChangeSelection += ChangeSelection;
        }

        private void ChangeSelection(SelectionType type)
        {
            if (UserPermissions.IsAdmin && UserPermissions.IsInOnlineRoom)
            {
                _photonView.RPC(nameof(SelectionTypeSynchronization), RpcTarget.Others, _selectionToolManager.CurrentSelectionType);
            }
        }

        public void Synchronize(int actorNumber)
        {
            if (_photonView.IsMine && UserPermissions.IsMaster)
            {
                // Sends only to the player that NetworkUserManager finds for the given actor
                // number.
                _photonView.RPC(nameof(SelectionTypeSynchronization), Singleton<NetworkUserManager>.Instance.GetNetworkUser(actorNumber).Player, _selectionToolManager.CurrentSelectionType);
            }
        }
        
        [PunRPC]
        private void SelectionTypeSynchronization(SelectionType active)
        {
            _selectionToolManager.Synchronize(active);
        }
    }
}
