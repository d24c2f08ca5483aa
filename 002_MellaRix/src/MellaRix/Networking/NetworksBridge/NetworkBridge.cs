/*
 * Joins this client to a co-op session sent by another peer and downloads files from that
 * session's host. COOPInvitation stores the session, then joins at once or asks the user through a
 * menu. JoinExistingSession raises a joining flag, and the NetworkManager join success and failure
 * handlers act only while it is set. RequestFile keeps one callback that OnFileReceived or
 * OnFileFailed later call. The stored session is shared by all these paths and is cleared when the
 * host peer disconnects, and the handlers exist only after Awake subscribes them.
 */
using System;
using MellaRix.Networking.NetworkFile;
using MellaRix.Networking.PeerNetwork;
using MellaRix.UI;
using UnityEngine;
using static UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace MellaRix.Networking.NetworksBridge
{
    public class NetworkBridge : Singleton<NetworkBridge>
    {
        public Action OnCoopSessionClear = () => { };
        public Action<Peer> OnRequestRoomCodeFromHost = x => { };
        /// <summary>
        /// Holds only the most recent file request's callback, so a new request made before the
        /// last one finishes replaces it.
        /// </summary>
        private Action<bool> _callback;
        /// <summary>
        /// Set when a join starts and cleared after success or after the failure menu's callback,
        /// so join events from other sources are ignored.
        /// </summary>
        private bool _isJoiningProcess;

        private static CoopSession _coopSession;
        public static CoopSession CoopSession
        {
            get
            {
                if (_coopSession != null) return _coopSession;
                return null;
            }
        }

        public static Peer MasterClientPeer
        {
            get
            {
                // The host is looked up from the stored session on every access instead of being
                // cached.
                Peer peer = PeerNetworkManager.Instance.GetConnectedHost(_coopSession);
                if (peer != null) return peer;
                return null;
            }
        }

        protected void Awake()
        {
            base.Awake();
            EventsInitialize();
        }

        private void EventsInitialize()
        {
            NetworkManager.Instance.OnJoinSuccessful += JoinSuccessful;
            PeerNetworkManager.Instance.OnPeerDisconnected += CheckForMasterConnectionBrokeDown;
            // The failure arguments are discarded, and only the joining flag decides whether the
            // failure menu appears.
            NetworkManager.Instance.OnJoinFailed += (x, y) => { JoinExistingFailed(); };
            NetworkManager.Instance.OnRoomLeft += () =>
            {
                ManagerRPCs.Instance.RemoveBufferedRPC("MasterSession");
            };
        }

        #region Download Master File
        public void RequestFile(FileData Data, Action<bool> callback)
        {
            // A refused request reports false at once and leaves any earlier stored callback in
            // place.
            if (CancelFileRequest(Data))
            {
                callback(false);
                return;
            }
            _callback = callback;
            PeerNetworkManager.Instance.OnTransmissionStarted();

            var fileRequestRPC = new RequestFileRPC(Data.Path);
            ManagerRPCs.Instance.SendRPC(MasterClientPeer, fileRequestRPC);
        }

        public void OnFileReceived(string filePath)
        {
            _callback(true);
        }

        public void OnFileFailed()
        {
            if (_callback != null) _callback(false);
        }

        private bool CancelFileRequest(FileData data)
        {
            // A request is refused when the path or hash is empty, when this client is the master,
            // when no host peer exists or its ID is the empty Guid, or when the path's format
            // fails the permission check.
            if (data.Path == "" || data.Hash == "") return true;
            if (UserPermissions.IsMaster) return true;
            if (MasterClientPeer == null) return true;
            if (MasterClientPeer.SourceID.Equals(default(Guid))) return true;
            if (!UserPermissions.IsFileFormatContains(data.Path)) return true;
            return false;
        }
        #endregion

        private void CheckForMasterConnectionBrokeDown(Peer peer)
        {
            if (MasterClientPeer == null) return;
            // Only a disconnect of the current host clears the session, and other peers leaving
            // are ignored.
            if (MasterClientPeer != peer) return;

            _coopSession = null;
            OnCoopSessionClear();
        }

        #region COOP Session Join

        public void COOPInvitation(CoopSession rpc)
        {
            // The session is stored before the room check, so it replaces the one used for host
            // lookups even when this client is already online.
            _coopSession = rpc;
            var peer = PeerManager.Instance.GetPeer(rpc.Peer.SourceID);

            if (!UserPermissions.IsInOnlineRoom)
            {
                MenuSwitcher.Instance.CloseAllPanel();
                // Auto-connect peers skip the prompt; accepting marks the peer AutoConnect so
                // later invitations join directly, and cancelling marks it Suppress.
                if (UserPermissions.IsAutoConnectAllowed(peer))
                {
                    JoinExistingSession();
                    return;
                }
                MenuSwitcher.Instance.MenuRequestJoiningCOOPSession(_coopSession, 
                    okCallback: (string s) => {
                        JoinExistingSession();
                        peer.AddUIStatus(PeerUIStatus.AutoConnect);
                    },cancelCallback: (Peer x) =>
                    {
                        peer.AddUIStatus(PeerUIStatus.Suppress);
                    });
            }
        }

        private void JoinExistingSession()
        {
            _isJoiningProcess = true;
            // The flag is raised before the session checks, so an empty session ID leads to the
            // failure menu.
            if (CoopSession == null) return;
            if (CoopSession.SessionID == "") JoinExistingFailed();
            else
            {
                MenuSwitcher.Instance.MenuJoinCOOPSession(() =>
                {
                    // The join menu's callback enters an offline room only when
                    // UserPermissions.EnterOfflineRoom returns true.
                    if (UserPermissions.EnterOfflineRoom()) CoopManager.Instance.EnterOfflineRoom();
                });
                CoopManager.Instance.CoopRoomChange(CoopSession.SessionID, false);
                return;
            }
        }

        private void JoinExistingFailed()
        {
            if (!_isJoiningProcess) return;
            MenuSwitcher.Instance.MenuJoinCOOPFailed(() =>
            {
               _isJoiningProcess = false;
               MenuSwitcher.Instance.CloseAllPanel();
            });
        }

        private void JoinSuccessful()
        {
            if (!_isJoiningProcess) return;
             
            if (CoopSession == null) return;
             
            // The joined session ID goes to the UI manager and is saved to player prefs before the
            // panels close.
            CoopUIManager.SessionID = CoopSession.SessionID;
            PlayerPrefsManager.Instance.SetJoinSessionIDs(CoopSession.SessionID);
            MenuSwitcher.Instance.CloseAllPanel();
            _isJoiningProcess = false;
        }
        #endregion
    }
}
