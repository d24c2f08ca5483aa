/*
 * Reports a requested change of the peer's auto-connect state and colors its button to match. A
 * click passes the opposite of whether the peer's current UI status is AutoConnect through
 * OnEnabled. A status change paints the image with ActiveColor for AutoConnect and DefaultColor
 * for any other status.
 */
using System;
using UnityEngine;

namespace MellaRix.UI
{
    public class AutoCOOPButtonScript : PeerUIButtonsBase
    {
        /// <summary>
        /// Receives true to request auto-connect and false to leave it; the empty default lets a
        /// click fire with no listener attached.
        /// </summary>
        public Action<bool> OnEnabled = x => { };

        public Color DefaultColor = new Color(0.66f, 0.66f, 0.66f);

        public Color ActiveColor = new Color(0.5f, 0.85f, 0.25f);

        protected override void OnClick()
        {
            base.OnClick();
            if (_peer == null)
            {
                return;
            }

            bool isEnabled = _peer.UIStatus == MellaRix.Networking.PeerNetwork.PeerUIStatus.AutoConnect;
            // Only the inverted wish is passed on here; the color follows later through
            // OnButtonStatusChange once a new status arrives.
            OnEnabled(!isEnabled);
        }

        protected override void OnButtonStatusChange(MellaRix.Networking.PeerNetwork.PeerUIStatus status)
        {
            base.OnButtonStatusChange(status);
            if (_peer == null)
            {
                return;
            }

            bool isEnabled = status == MellaRix.Networking.PeerNetwork.PeerUIStatus.AutoConnect;
            ChangeColor(isEnabled);
        }

        private void ChangeColor(bool isEnable)
        {
            if (_image == null)
            {
                return;
            }

            // With no image assigned the colors are never applied, and status changes still pass
            // through the base class.
            _image.color = isEnable ? ActiveColor : DefaultColor;
        }
    }
}
