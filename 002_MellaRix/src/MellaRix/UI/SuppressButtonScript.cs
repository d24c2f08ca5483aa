/*
 * Peer button that toggles suppression: a click reports the opposite of the peer's current
 * suppress state through OnEnabled. Status changes color the image with ActiveColor when
 * suppressed and DefaultColor otherwise, and both handlers do nothing without a peer.
 */
using MellaRix.Localization;
using MellaRix.Networking.PeerNetwork;
using System;
using UnityEngine;

namespace MellaRix.UI
{
    public class SuppressButtonScript : PeerUIButtonsBase
    {
        /// <summary>
        /// Starts with an empty handler, so it can be invoked without a null check.
        /// </summary>
        public Action<bool> OnEnabled = (x) => { };

        public Color DefaultColor = new Color(0.66f, 0.66f, 0.66f, 1.0f);
        public Color ActiveColor = new Color(0.82f, 0.33f, 0.33f, 1.0f);

        protected override void OnClick()
        {
            base.OnClick();
            if (_peer == null)
                return;

            var isSuppress = _peer.UIStatus == PeerUIStatus.Suppress;
            // Example: an already suppressed peer gives OnEnabled(false), and any other status
            // gives true.
            OnEnabled(!isSuppress);
        }

        protected override void OnButtonStatusChange(PeerUIStatus status)
        {
            base.OnButtonStatusChange(status);

            if (_peer == null)
                return;

            var isSuppress = status == PeerUIStatus.Suppress;

            ChangeColor(isSuppress);
        }

        private void ChangeColor(bool isSuppress)
        {
            if (_image == null)
                return;

            _image.color = isSuppress ? ActiveColor : DefaultColor;
        }
    }
}
