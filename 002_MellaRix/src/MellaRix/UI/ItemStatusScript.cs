/*
 * Displays one peer in a status list. ItemStatus ties a Peer to its row's status display and
 * buttons, and UpdateStatus stores a new Peer and pushes it to ItemStatusScript. ItemStatusScript
 * shows the name or, failing that, the MAC address, plus a short status word, all tinted by
 * connection state.
 */
using MellaRix.Networking.PeerNetwork;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI {
    public class ItemStatus {
        public ItemStatusScript ItemStatusScript;
        public ItemButtons ItemButtons;
        public Peer Peer;

        /// <summary>
        /// The buttons are bound to the peer given here; later UpdateStatus calls change only the
        /// status display, not the buttons' peer.
        /// </summary>
        public ItemStatus(ItemStatusScript itemStatusScript, ItemButtons itemButtons, Peer peer) {
            Peer = peer;
            ItemStatusScript = itemStatusScript;
            ItemButtons = itemButtons;
            ItemButtons.AddPeer(Peer);
        }

        public void UpdateStatus(Peer peer) {
            Peer = peer;
            // Peer is replaced even when the display is skipped because a component is missing.
            if (ItemStatusScript == null || ItemButtons == null) {
                return;
            }
            ItemStatusScript.AddStatus(this);
        }
    }

    [RequireComponent(typeof(ItemButtons))]
    public class ItemStatusScript : MonoBehaviour {
        public Color ConnectedColor = Color.green;
        public Color DiconnectedColor = Color.red;
        public Color DefaultColor = Color.black;

        public TMP_Text PeerName;
        public TMP_Text PeerMacAddress;
        public TMP_Text PeerStatusStatus;

        private ItemStatus _statusItem;

        CustomHorizontalLayout _customLayout;
        public CustomHorizontalLayout UpdateLayout {
            get {
                if (_customLayout == null) {
                    _customLayout = GetComponentInChildren<CustomHorizontalLayout>();
                }
                return _customLayout;
            }
        }

        public void AddStatus(ItemStatus status) {
            _statusItem = status;

            // The name is shown whenever it is non-empty, and the MAC address only when there is
            // no name and it is non-empty, so at most one is visible. Both texts are written even
            // when hidden.
            bool nameExist = _statusItem.Peer.PeerName != "";
            bool macAddressExist = _statusItem.Peer.PeerMacAddress != "";

            PeerName.gameObject.SetActive(nameExist);
            PeerMacAddress.gameObject.SetActive(!nameExist & macAddressExist);

            ChangName(_statusItem.Peer.PeerName);
            ChangMacAddress(_statusItem.Peer.PeerMacAddress);
            ChangStatus(_statusItem.Peer.Status);

            if (UpdateLayout != null) {
                UpdateLayout.UpdateElements();
            }
        }

        private void ChangName(string peerName) {
            PeerName.text = peerName;
        }

        private void ChangStatus(PeerStatus status) {
              ChangColor(status);

            string shortStatus = GetShortStatus(status);
            PeerStatusStatus.text = $"{shortStatus}";
          }

        /// <summary>
        /// Maps a status to a fixed English word; any status other than SleepMode, Diconnected or
        /// Connected shows as Search.
        /// </summary>
        private string GetShortStatus(PeerStatus status) {
            string statusName;
            switch (status) {
                case PeerStatus.SleepMode:
                    statusName = "Sleep";
                    break;
                case PeerStatus.Diconnected:
                    statusName = "Disconnect";
                    break;
                case PeerStatus.Connected:
                    statusName = "Connect";
                    break;
                default:
                    statusName = "Search";
                    break;
            }
            return statusName;
        }

        private void ChangMacAddress(string name) {
            PeerMacAddress.text = name;
        }

        /// <summary>
        /// Only Diconnected and Connected get their own colours; SleepMode and all others use
        /// DefaultColor. Name, MAC address and status text share the colour.
        /// </summary>
        private void ChangColor(PeerStatus status) {
            Color color;

            switch (status) {
                case PeerStatus.Diconnected:
                    color = DiconnectedColor;
                    break;
                case PeerStatus.Connected:
                    color = ConnectedColor;
                    break;
                default:
                    color = DefaultColor;
                    break;
            }

            PeerName.color = color;
            PeerMacAddress.color = color;

            PeerStatusStatus.color = color;
        }

    }
}
