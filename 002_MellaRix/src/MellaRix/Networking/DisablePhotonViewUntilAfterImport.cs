/*
 * Registers a PhotonView-carrying object with NetworkSuspensionManager when it is
 * network-instantiated or when the local client joins a room, and unregisters it on destroy. On
 * instantiation it also registers every nested instance of this component, inactive ones included,
 * so one callback covers the whole hierarchy.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

namespace MellaRix.Networking
{
    [RequireComponent(typeof(PhotonView))]
    public class DisablePhotonViewUntilAfterImport
        : MonoBehaviour, IPunInstantiateMagicCallback,
        IMatchmakingCallbacks
    {
        /// <summary>
        /// Guards Initialize so PhotonView is fetched once, whichever of Awake or
        /// OnPhotonInstantiate runs first.
        /// </summary>
        private bool _initialized;

        public PhotonView PhotonView { get; private set; }

        private void Awake()
        {
            // IPunInstantiateMagicCallback는 Awake() 전에 들어온다는 보장이 없음
            PhotonNetwork.AddCallbackTarget(this);
            Initialize();
        }

        private void OnDestroy()
        {
            PhotonNetwork.RemoveCallbackTarget(this);

            // Unregister runs only while the manager exists; Instance is not read otherwise.
            if (NetworkSuspensionManager.Exists())
            {
                NetworkSuspensionManager.Instance.Unregister(this);
            }
        }

        private void Initialize()
        {
            if (!_initialized)
            {
                _initialized = true;
                PhotonView = GetComponent<PhotonView>();
            }
        }

        public void OnPhotonInstantiate(PhotonMessageInfo info)
        {
            Register();
            var components
                = GetComponentsInChildren<DisablePhotonViewUntilAfterImport>(includeInactive: true);
            foreach (var component in components)
            {
                // Skips itself because it was registered just above.
                if (component == this) continue;
                component.Register();
            }
        }

        protected void Register()
        {
            Initialize();
            NetworkSuspensionManager.Instance.Register(this);
        }

        #region Methods from IMatchmakingCallbacks interface

        /// <summary>
        /// Registers again on every room join; unlike Register, this path does not call Initialize
        /// first.
        /// </summary>
        public void OnJoinedRoom()
=>                    NetworkSuspensionManager.Instance.Register(this);
public void OnFriendListUpdate(List<FriendInfo> friendList) { }
        public void OnCreatedRoom() { }

        public void OnCreateRoomFailed(short returnCode, string message) { }

        public void OnJoinRoomFailed(short returnCode, string message) { }

        public void OnJoinRandomFailed(short returnCode, string message) { }

        public void OnLeftRoom() { }

        #endregion
    }
}
