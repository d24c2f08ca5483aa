/*
 * Toggles between desktop and XR mode and shows the matching sprite. Press requests the opposite
 * of the current mode. The XR manager's switch events then call ModeState with the new mode, which
 * only refreshes the sprite because the mode checks prevent a second request.
 */
using MellaRix.XRMode;
using MellaRix.UI;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using MellaRix.Localization;

namespace MellaRix.UI
{
    public class ModeButton : BarButton, IStyleToggle
    {
        [Header("Image")]
        public Image Image;

        [Header("Sprites")]
        public Sprite SpriteOn;
        public Sprite SpriteOff;
        public TMP_Text ToolTip;
        private bool _isVRMode => Singleton<XRManager>.Instance.CurrentMode == XRManager.Mode.XR;

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            ToolTip.text = Singleton<LocalizationManager>.Instance.Messages.T_VRTOGGLE.Msg;
        }

        protected override void InitializeBarButton()
        {
            base.InitializeBarButton();
            Singleton<XRManager>.Instance.OnSwitchToXRMode += () => ModeState(_isVRMode);
            Singleton<XRManager>.Instance.OnSwitchToDesktopMode += () => ModeState(_isVRMode);
        }

        /// <summary>
        /// e.g. from Desktop, Press passes true: SpriteOn is shown and TryVRMode is called; the
        /// later XR switch event passes true again, but the mode is now XR, so nothing more is
        /// requested.
        /// </summary>
        private void ModeState(bool value)
        {
            if (value)
            {
                if (SpriteOn != null)
                    Image.sprite = SpriteOn;

                if (Singleton<XRManager>.Instance.CurrentMode == XRManager.Mode.Desktop)
                    Singleton<XRManager>.Instance.TryVRMode();
            }
            else
            {
                if (SpriteOff != null)
                    Image.sprite = SpriteOff;

                if (Singleton<XRManager>.Instance.CurrentMode == XRManager.Mode.XR)
                    Singleton<XRManager>.Instance.TryDesktopMode();
            }
        }

        protected override void Press()
        {
            ModeState(!_isVRMode);
        }
    }
}
