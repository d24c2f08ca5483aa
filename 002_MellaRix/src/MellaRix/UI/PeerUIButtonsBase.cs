using UnityEngine;
using UnityEngine.UI;
using MellaRix.Networking.PeerNetwork;

namespace MellaRix.UI
{
    /// <summary>
    /// Extend this class to create UI buttons you need.
    /// </summary>
    [RequireComponent(typeof(Button))]
    [RequireComponent(typeof(Image))]
    public class PeerUIButtonsBase : MonoBehaviour
    {
        /// <summary>
        /// Button for user interatcion.
        /// </summary>
        protected Button _button;

        /// <summary>
        /// Image on button.
        /// </summary>
        protected Image _image;

        /// <summary>
        /// Peer for this UI element.
        /// </summary>
        protected Peer _peer;
        private void Instantiate()
        {
            // This guard lets AddPeer be called repeatedly without adding the click listener
            // again.
            if(_button == null || _image == null) {
                _button = GetComponent<Button>();
                _image = GetComponent<Image>();

                _button.onClick.AddListener(OnClick);
            }
        }

        protected virtual void OnClick()
        {
        }

        /// <summary>
        /// Add peer.
        /// </summary>
        /// <param name="peer">peer to add.</param>
        public void AddPeer(Peer peer)
        {
            Instantiate();
            _peer = peer;
            // The button is updated right away from the peer's current status; later changes
            // arrive through OnStatusChange.
            OnButtonStatusChange(_peer.UIStatus);
        }

        /// <summary>
        /// Update the peer status to change the UI elements.
        /// </summary>
        /// <param name="status">Status of the peer.</param>
        public void OnStatusChange(PeerUIStatus status)
        {
            OnButtonStatusChange(status);
        }

        protected virtual void OnButtonStatusChange(PeerUIStatus status)
        {
        }
    }
}
