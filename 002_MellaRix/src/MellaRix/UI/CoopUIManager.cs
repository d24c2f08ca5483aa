using System.Collections.Generic;
using MellaRix.Networking;
using MellaRix.Networking.PeerNetwork;
using MellaRix.Selection;
using MellaRix.Tools;
using UnityEngine;

namespace MellaRix.UI
{
    public class CoopUIManager : Singleton<CoopUIManager>
    {
        public static bool IsJoiner
        {
            get
            {
                return _isJoiner;
            }
            set
            {
                _isJoiner = value;
            }
        }

        private static bool _isJoiner = false;

        public static string SessionID { get; set; } = "";

        public static bool IsAllowedToFileCheck { get; set; } = false;
        public void DeactivateBar()
        {
            if (UserPermissions.IsOnline)
            {
                if (UserPermissions.IsOffline || !UserPermissions.InRoom)
                {
                    NetworkManager.Instance.Online = false;
                }
            }

            if (UserPermissions.IsInOfflineRoom && !UserPermissions.IsMaster)
            {
                // If a user is in offline room the networking service will be disable  
                CoopManager.Instance.OffLine();
            }
        }



        private void PreparingSession()
        {
            MenuSwitcher.Instance.StartOfSession();
            // A joiner's objects get new scene ids in the session, so any loaded file is cleared
            // before the room change.
            if (_isJoiner)   //// necessary because it will be an independent join and all objects get new scene id in a session
            {
                if (UserPermissions.IsFileInEnvironment)
                {
                    ApplicationManager.Instance.ClearEnvironment();
                }
            }
            // The second argument is true only when this user is not joining, i.e. is creating the
            // session.
            CoopManager.Instance.CoopRoomChange(SessionID, !_isJoiner);
            // Opens the one-shot gate read by AllowedToFileCheck.
            IsAllowedToFileCheck = true;
        }

        /// <summary>
        /// Is invoked if the the user tries to join a session which is not existing
        /// </summary>
        public void RoomFailed()
        {
            if (!_isJoiner)
            {
                MenuSwitcher.Instance.RoomCreationFailed();
            }
        }

        public void RoomFailed(MainMenu myMainMenu)
        {
            if (!_isJoiner)
            {
                MenuSwitcher.Instance.RoomCreationFailed(myMainMenu);
            }
        }

        /// <summary>
        /// Is called when the entering the session button press
        /// </summary>
        public void GoInSession()
        {
            // Menus stay suppressed for the session from the moment the enter button is pressed.
            UserMenuSuppress.MenuIsSuppressedBy(MenuSuppressType.CoopSession);

            if (UserPermissions.IsInOnlineRoom)
            {
                // Only an online room needs check-out confirmation; PreparingSession runs only if
                // the user confirms.
                MenuSwitcher.Instance.CoopRoomCheckOutConfirmation(_isJoiner, () => { PreparingSession(); }); // if you are in offline room you do not need a check out confirmation
            }
            else
            {
                PreparingSession();
            }
        }

        /// <summary>
        ///NOTE: necessary because in some situations, for example after a session, the file check request two times
        /// </summary>
        /// <returns>Returns whether the user can do a "file check" in the beginning of a Session or not</returns>
        public bool AllowedToFileCheck()
        {
            if (IsAllowedToFileCheck)
            {
                IsAllowedToFileCheck = false;
                return true;
            }
            return false;
        }

        public void JoinSession(MainMenu myMainMenu)
        {
            if (UserPermissions.IsMaster)
            {
                MenuSwitcher.Instance.SessionJoinedSuccessfully(myMainMenu, SessionID);
                SeparationFromHostPeer();
                PlayerPrefsManager.Instance.SetHostSessionID(SessionID);
            }
            else
            {
                PlayerPrefsManager.Instance.SetJoinSessionIDs(SessionID);
            }
        }

        /// <summary>
        /// Marks every connected peer except the local one with PeerUIStatus.None; the peers are
        /// collected first and changed after the loop over the connection dictionary.
        /// </summary>
        private void SeparationFromHostPeer()
        {
            List<Peer> peersToBeDestroyed = new List<Peer>();
            foreach (KeyValuePair<Peer, WebRTCConnection> p in PeerNetworkManager.Instance.RtcPeerConnections)
            {
                if (p.Key != PeerManager.Instance.LocalPeer)
                {
                    peersToBeDestroyed.Add(p.Key);
                }
            }
            peersToBeDestroyed.ForEach(x => x.AddUIStatus(PeerUIStatus.None));
        }
        public void GoOffline()
        {
            // Remote peers' UI status is reset before entering the offline room.
            SeparationFromHostPeer();
            CoopManager.Instance.EnterOfflineRoom();
        }
    }
}
