/*
 * Coordinates over Photon RPCs which player holds work permission, the admin. A client asks with
 * SendWorkRequest. The master client checks licenses and permissions, then grants at once, denies,
 * or shows a confirmation panel, keeping one pending requester at a time. A grant goes to all
 * clients, and each updates the admin ID and license and raises ResetPermission and
 * OnAdminChanged; a denial goes only to the requester, which resets its request button. On an
 * admin client a pending request expires after 10 seconds, and the master takes back admin rights
 * when the admin leaves.
 */
using Photon.Pun;
using Photon.Realtime;
using MellaRix.Licensing;
using MellaRix.Localization;
using MellaRix.Notification;
using MellaRix.Networking;
using System;
using MellaRix.UI;
using UnityEngine;
using MellaRix.Moduls;
using MellaRix.Tools.SelectionTool;

namespace MellaRix.Tools {
    [RequireComponent(typeof(PhotonView))]
    public class WorkPermissionManager : Singleton<WorkPermissionManager> {
        /// <summary>
        /// -1 means no admin is known. It is set to the master when joining as master client, and
        /// it is also set by grants and by synchronization.
        /// </summary>
        [SerializeField]
        private int _adminID = -1;
        private PhotonView _photonView;
        /// <summary>
        /// Player ID of the single pending requester, or -1. Only the master sets it to a player,
        /// and a new request first denies the previous one.
        /// </summary>
        private int _waitingRequest = -1;
        private float _requestTime = 0;
        [SerializeField]
        private LicenseType _masterLicense = LicenseType.None;
        public LicenseType MasterLicense {
            get { return _masterLicense; }
        }

        public Action OnRequestDenied = () => { };
        public Action OnAdminChanged = () => { };
        public Action ResetPermission = () => { };
        public int AdminID { get { return _adminID; } }
        public bool WaitingRequest { get { return _waitingRequest != -1; } }

        private void Start() {
            PhotonNetwork.AddCallbackTarget(this);
            NetworkUserManager.Instance.UserLeft += AdminCheck;
            _photonView = GetComponent<PhotonView>();
            NetworkManager.Instance.OnJoinSuccessful += OnJoinSuccessful;
        }

        /// <summary>
        /// When any user leaves, the master checks whether the admin is still present. If not, it
        /// takes admin rights locally with the current module's license and tells the other
        /// clients, sending only its own ID.
        /// </summary>
        private void AdminCheck(int playerID) {
            if (!UserPermissions.IsMaster) 
                return;
            if (UserPermissions.PlayerExist(_adminID))
                return;

            GrantingWorkRequestToIDLocal(UserPermissions.MasterUserID, ModulManager.Instance.GetCurrentModus.LicenseType);
            SelectionToolManager.Instance.UpdateSelection();
            _photonView.RPC(nameof(GrantingWorkRequestToID), RpcTarget.Others, UserPermissions.MasterUserID);         
        }

        private void Update() {
            TimeOutRequests();
        }

        private void TimeOutRequests() {
            if (!UserPermissions.IsAdmin) {
                return;
            }
            if (_waitingRequest < 0) {
                return;
            }
            // Example: a request stored at Time.time 100 is denied on the first frame after 110.
            if (Time.time - _requestTime > 10) {
                DenyRequest();
            }
        }

        private void OnJoinSuccessful() {
            if (!PhotonNetwork.IsMasterClient) {
                return;
            }
            _adminID = UserPermissions.MasterUserID;
        }

        public void SendWorkRequest() {
            if (UserPermissions.IsAdmin) {
                return;
            }

            var master = UserPermissions.GetMasterPlayer();
            if (master == null) {
                return;
            }
            // Sent only to the master player, carrying the local ID and the name shown on the
            // confirmation panel.
            _photonView.RPC(nameof(WorkReques), master, UserPermissions.LocalUserID, UserPermissions.LocalUserName);
        }

        [PunRPC]
        private void WorkReques(int playerID, string name) {
            if (!UserPermissions.IsMaster) {
                return;
            }
            // Clears any earlier pending request, notifying that requester, before recording the
            // new one.
            DenyRequest();

            // Recorded before the checks, so the denials below reach this requester through
            // DenyRequest.
            _waitingRequest = playerID;

            if (IsStudioLicense()) {
                return;
            }
            if (!HasAdminWorkPermission()) {
                return;
            }

            _requestTime = Time.time;

            StopAllCoroutines();
            // If the requester is the master player itself and the active license allows work,
            // permission is granted without a panel.
            if (IfIsMasterCanWork(playerID)) {
                return;
            }
            // While IsAdminWork holds, the request is denied.
            if (IsMasterWork()) {
                return;
            }
            ResetPermission();

            RequestPanel(name);
        }

        private bool IsStudioLicense() {
            if (UserPermissions.IsCurentLicense(LicenseType.Studio)) {
                DenyRequest();
                return true;
            }
            return false;
        }

        private bool HasAdminWorkPermission() {
            if (UserPermissions.IsAdmin) {
                // When admin is viewerlicense or if hassPermiossion Work is denied
                if (UserPermissions.IsViewerLicense || !UserPermissions.IsDesktopObjectMovement) {
                    DenyRequest();
                    return false;
                }
            }
            return true;
        }

        private bool IfIsMasterCanWork(int playerID) {
            if (!UserPermissions.IsMasterPlayer(playerID)) {
                return false;
            }

            if (!UserPermissions.WorkLicense(LicenseModuleManager.Instance.GetActiveLicense())) {
                return false;
            }

            ConfirmRequest();

            return true;
        }

        private bool IsMasterWork() {
            if (UserPermissions.IsAdminWork) {
                DenyRequest();
                return true;
            }
            return false;
        }

        private void RequestPanel(string name) {
            MenuSwitcher.Instance.PermissionRequestEnable(name, () =>
            {
                ConfirmRequest();
            },
            x =>
            {
                DenyRequest();
                x.Screen.ClosePages();
            });
        }

        private void ConfirmRequest() {
            // The requester may have left while the panel was open; in that case a notice is shown
            // and the request is cleared.
            if (!CheckingPlayerExists(out int playerID)) {
                NotificationManager.Instance.ShowNotification("Requester left in the meantime");
                DenyRequest();
                return;
            }

            GrantingWorkPermission(playerID);
        }

        private bool CheckingPlayerExists(out int playerID) {
            playerID = -1;
            if (!WaitingRequest) {
                return false;
            }

            if (!UserPermissions.PlayerExist(_waitingRequest)) {
                return false;
            }
            playerID = _waitingRequest;
            return true;
        }

        /// <summary>
        /// Only the master goes further: it stores its active license and broadcasts it, with the
        /// new admin ID, to all clients including itself.
        /// </summary>
        private void GrantingWorkPermission(int waitingRequest) {
            if (UserPermissions.IsMaster) {
                _masterLicense = LicenseModuleManager.Instance.GetActiveLicense();
            } else {
                return;
            }
            SelectionToolManager.Instance.UpdateSelection();
            _photonView.RPC(nameof(GrantingWorkRequestToID), RpcTarget.All, waitingRequest, _masterLicense);
        }

        /// <summary>
        /// masterData defaults to None when the caller sends only the ID, as AdminCheck does.
        /// </summary>
        [PunRPC]
        private void GrantingWorkRequestToID(int requestID, LicenseType masterData = LicenseType.None) {
            GrantingWorkRequestToIDLocal(requestID, masterData);
        }

        private void GrantingWorkRequestToIDLocal(int requestID, LicenseType masterData) {
            _masterLicense = masterData;
            _adminID = requestID;
            ResetPermission();
            OnAdminChanged();
            SelectionToolManager.Instance.UpdateSelection();
            // The control-granted message shows when IsAdminNotAloneInRoom holds. Otherwise the
            // transfer message with the requester's name shows, but only when a file is in the
            // environment.
            if (UserPermissions.IsAdminNotAloneInRoom) {
                NotificationManager.Instance.ShowNotification(LocalizationManager.Instance.Messages.I_CONTROL_GRANTED.Msg);
            } else {
                string name = NetworkUserManager.Instance.GetNetworkUser(requestID).Name;
                if (UserPermissions.IsFileInEnvironment) { 
                    NotificationManager.Instance.ShowNotification(LocalizationManager.Instance.Messages.I_TRANSFER_WORK_TO.Msg + " "  + name);
                }
            }
            // Clearing the pending request on every client ends the timeout check for it.
            _waitingRequest = -1;
        }

        /// <summary>
        /// Does nothing on non-master clients. On the master, it notifies the requester if that
        /// player is still present and always clears the pending slot.
        /// </summary>
        private void DenyRequest() {
            if (!UserPermissions.IsMaster) {
                return;
            }

            if (WaitingRequest) {
                if (UserPermissions.PlayerExist(_waitingRequest)) {
                    _photonView.RPC(nameof(DenyWorkRequest), UserPermissions.GetPlayer(_waitingRequest));
                }
            }
            _waitingRequest = -1;
        }

        /// <summary>
        /// Runs on the requester: it untoggles the work request button, on desktop or VR, and drops
        /// the stored license.
        /// </summary>
        [PunRPC]
        private void DenyWorkRequest() {
            NotificationManager.Instance.ShowNotification("Control denied");
            StopRequestButton();
            _masterLicense = LicenseType.None;
            OnRequestDenied();
        }

        private void StopRequestButton() {
            if (UserPermissions.IsDesktopMode) {
                StopBarRequestButton();
            } else {
                StopHandRequestButton();
            }
        }

        private void StopHandRequestButton() {
            MellaRix.UI.HandMenu.HandMenuButtonBase button = null;
            if (HandMenuManager.Instance.IsSubMenusInitialize) {
                var temp = HandMenuManager.Instance.GetButtonBase(MellaRix.UI.HandMenu.HandMenuTypes.Main, MellaRix.UI.HandMenu.HandMenuButtonTypes.WorkVR, out _);
                button = temp;
            }
            if (button == null) {
                return;
            }

            // The button must be toggled to reach this call, so the call always turns it off.
            if (button.IsToggled) {
                button.SetToggleEnable(!button.IsToggled);
            }
        }

        private void StopBarRequestButton() {
            MenuBar bar = MainMenuManager.Instance.MainMenuPC.Bar;
            if (!bar.IsActive) {
                return;
            }

            if (bar.Work.IsToggled) {
                bar.Work.DeactivatedByOtherToggle();
            }
        }

        /// <summary>
        /// For a newly joined actor with this number, the owning master client sends the current
        /// admin ID if one is set.
        /// </summary>
        public void Synchronize(int actorNumber) {
            if (_photonView.IsMine && UserPermissions.IsMasterClient && _adminID != -1) {
                _photonView.RPC(nameof(SynchronizeAdminID), UserPermissions.GetPlayer(actorNumber), _adminID);
            }
        }

        [PunRPC]
        private void SynchronizeAdminID(int adminID) {
            _adminID = adminID;
            OnAdminChanged();
        }
    }
}
