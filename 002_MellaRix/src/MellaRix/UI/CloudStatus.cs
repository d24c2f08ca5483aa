/*
 * Shows whether the user is in an online room by recolouring two cloud images, enabling a
 * room-code tooltip and, on PC menus, making the button clickable. SetCloudStatus reads
 * UserPermissions.IsInOnlineRoom and applies JoinedRoom or LeftRoom. It runs at Start, on every
 * subscribed NetworkManager event and from a delayed check. _isActive records the last state
 * applied.
 */
using MellaRix.Networking;
using Photon.Realtime;
using System;
using System.Collections;
using TMPro;
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    [RequireComponent(typeof(Button))]
    public class CloudStatus : MonoBehaviour
    {
        public Image Cloud_Back;
        public Image Cloud_Fore;

        public Tooltip Tooltip;

        private Button _button = null;

        private MenuTypes _menuType;

        private bool _isActive = false;

        public Color Online_Color_Back = new Color(169, 218, 248);
        public Color Online_Color_Fore = new Color(169, 218, 248);

        public Color Offline_Color_Back = new Color(217, 217, 217);
        public Color Offline_Color_Fore = new Color(65, 60, 56);

        void Awake()
        {
            NetworkManager.Instance.OnJoinSuccessful += OnNetworkEvent;
            NetworkManager.Instance.OnDisconnect += OnNetworkEvent;
            NetworkManager.Instance.OnRoomLeft += OnNetworkEvent;
            NetworkManager.Instance.OnJoinFailed += OnNetworkEvent;
            NetworkManager.Instance.OnConnect += OnNetworkEvent;
            NetworkManager.Instance.OnRoomCreationFailed += OnNetworkEvent;
            NetworkManager.Instance.OnRoomCreationSuccessful += OnNetworkEvent;

            // Needs a MainMenu on this object or a parent, because its Type decides whether the
            // online cloud is clickable.
            _menuType = GetComponentInParent<MainMenu>().Type;
            _button = GetComponent<Button>();
        }

        void Start()
        {
            SetCloudStatus();

            StartCoroutine(RefreshStatus());
        }

        void OnDestroy()
        {
            // Skips unsubscribing when NetworkManager.Exists() reports no instance.
            if (!NetworkManager.Exists()) return;
            NetworkManager.Instance.OnJoinSuccessful -= OnNetworkEvent;
            NetworkManager.Instance.OnDisconnect -= OnNetworkEvent;
            NetworkManager.Instance.OnRoomLeft -= OnNetworkEvent;
            NetworkManager.Instance.OnJoinFailed -= OnNetworkEvent;
            NetworkManager.Instance.OnConnect -= OnNetworkEvent;
            NetworkManager.Instance.OnRoomCreationFailed -= OnNetworkEvent;
            NetworkManager.Instance.OnRoomCreationSuccessful -= OnNetworkEvent;
        }

        private void OnNetworkEvent()
        {
            SetCloudStatus();
        }

        /// <summary>
        /// These overloads let one handler subscribe to events that carry one or two arguments. The
        /// arguments are ignored.
        /// </summary>
        private void OnNetworkEvent<T>(T x)
        {
            SetCloudStatus();
        }

        private void OnNetworkEvent<T1, T2>(T1 x, T2 y)
        {
            SetCloudStatus();
        }

        /// <summary>
        /// After a five-second real-time wait, which timeScale does not affect, it reapplies the
        /// status only if _isActive disagrees with the current room state.
        /// </summary>
        private IEnumerator RefreshStatus()
        {
            yield return new WaitForSecondsRealtime(5f);

            if (_isActive && !UserPermissions.IsInOnlineRoom)
                SetCloudStatus();
            else if (!_isActive && UserPermissions.IsInOnlineRoom)
                SetCloudStatus();
        }

        private void SetCloudStatus()
        {
            if (UserPermissions.IsInOnlineRoom)
                JoinedRoom();
            else
                LeftRoom();
        }

        private void JoinedRoom()//User ist aktuell in einem Netzwerkraum
        {
            _isActive = true;

            // A code that is not exactly five characters long, including an empty one, is handled
            // as not being in a room.
            if (NetworkManager.Instance.RoomCode == "" || NetworkManager.Instance.RoomCode.Length != 5)
            {
                LeftRoom();
                return;
            }

            // Only PC menus can click the cloud; every other menu type shows it as
            // non-interactable.
            _button.interactable = _menuType == MenuTypes.PC ? true : false;

            Tooltip.GetComponentInChildren<TMP_Text>(true).text = NetworkManager.Instance.RoomCode;
            Tooltip.enabled = true;

            this.Cloud_Back.color = Online_Color_Back;
            this.Cloud_Fore.color = Online_Color_Fore;
        }

        private void LeftRoom()//User ist aktuell in keinen Netzwerkraum
        {
            _isActive = false;

            // The offline state is never clickable, whatever the menu type.
            _button.interactable = false;

            Tooltip.enabled = false;

            this.Cloud_Back.color = Offline_Color_Back;
            this.Cloud_Fore.color = Offline_Color_Fore;
        }
    }
}
