/*
 * Shows the microphone state as a sprite and toggles mute on press. InitializeBarButton sets the
 * tooltip text and the initial sprite. Press asks the voice devices to mute or unmute based on the
 * configured microphone state, then re-reads that state to choose the sprite.
 */
using MellaRix.Configuration;
using MellaRix.Audio;
using UnityEngine;
using UnityEngine.UI;
using MellaRix.UI;
using TMPro;
using MellaRix.Localization;

namespace MellaRix.UI
{
    [ExecuteInEditMode]
    public class MuteButton : BarButton, IStyleButton
    {
        [Header("Image")]
        public Image Image;

        [Header("Sprites")]
        public Sprite SpriteOn;
        public Sprite SpriteOff;

        public TMP_Text ToolTip;

        protected override void InitializeBarButton()
        {
            base.InitializeBarButton();
            UpdateLocalization();
            MuteState();
        }

        private void MuteState()
        {
            // A true MicrophoneState shows SpriteOn; a missing sprite leaves the current image
            // unchanged.
            if (ConfigManager.Instance.Audio.MicrophoneState == true)
            {
                if (SpriteOn != null)
                    Image.sprite = SpriteOn;
            }
            else
            {
                if (SpriteOff != null)
                    Image.sprite = SpriteOff;
            }
        }

        protected override void Press()
        {
            Singleton<VoicePUNDevices>.Instance.SetMute(!ConfigManager.Instance.Audio.MicrophoneState);
            MuteState();
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            ToolTip.text = Singleton<LocalizationManager>.Instance.Messages.T_MUTE.Msg;
        }
    }
}
