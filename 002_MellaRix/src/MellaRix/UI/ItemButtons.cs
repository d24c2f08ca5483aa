/*
 * Row of per-peer buttons that links the AutoCOOP and Suppress toggles to one Peer. Toggle changes
 * are written to the peer's UI status, and the peer's status changes are pushed back to both
 * buttons and stored in PeerStatus. AddPeer must be called before toggles have any effect, and
 * each change refreshes the custom horizontal layout when one exists.
 */
using MellaRix.Networking.PeerNetwork;
using UnityEngine;

namespace MellaRix.UI
{
    public class ItemButtons : MonoBehaviour
    {
        public AutoCOOPButtonScript AutoCOOP;
        public SuppressButtonScript Suppress;
        public PeerUIStatus PeerStatus;

        CustomHorizontalLayout _customLayout;
        /// <summary>
        /// Looked up lazily and retried on each access while no CustomHorizontalLayout child is
        /// found.
        /// </summary>
        public CustomHorizontalLayout UpdateLayout {
            get {
                if (_customLayout == null) {
                    _customLayout = GetComponentInChildren<CustomHorizontalLayout>();
                }
                return _customLayout;
            }
        }

        private Peer _peer;

        private void Awake() {
            AutoCOOP.OnEnabled += OnAutoCOOP;
            Suppress.OnEnabled += OnSuppress;
        }

        private void OnDestroy() {
            if (_peer == null) {
                return;
            }
            _peer.OnUIStatusChange -= LocalStatusChange;
        }

        private void OnSuppress(bool suppres) {
            if (_peer == null) {
                return;
            }

            if (suppres) {
                _peer.AddUIStatus(PeerUIStatus.Suppress);
                UpdateLayoutElement();
            }
            else {
                // Turning either toggle off sets the status to None, whichever status was set
                // before.
                _peer.AddUIStatus(PeerUIStatus.None);
                UpdateLayoutElement();
            }
        }

        private void OnAutoCOOP(bool isEnable) {
            if (_peer == null) {
                return;
            }

            if (isEnable) {
                _peer.AddUIStatus(PeerUIStatus.AutoConnect);
                UpdateLayoutElement();
            }
            else {
                _peer.AddUIStatus(PeerUIStatus.None);
                UpdateLayoutElement();
            }
        }

        public void AddPeer(Peer peer) {
            _peer = peer;
            _peer.OnUIStatusChange += LocalStatusChange;
            AutoCOOP.AddPeer(peer);
            Suppress.AddPeer(peer);
            // Applies the peer's current status at once, so the buttons match it without waiting
            // for a change event.
            LocalStatusChange(peer.UIStatus);
            UpdateLayoutElement();
        }

        private void LocalStatusChange(PeerUIStatus status) {
            AutoCOOP.OnStatusChange(status);
            Suppress.OnStatusChange(status);
            PeerStatus = status;
            UpdateLayoutElement();
        }

        private void UpdateLayoutElement() {
            if (UpdateLayout != null) {
                UpdateLayout.UpdateElements();
            }        
        }
    }
}
