/*
 * Network settings page that switches between a co-op panel and a WebRTC peer status panel through
 * a COOPButtonScript found among its children. It also has a reset button that invokes the peer
 * network's ResetP2P. InitializeLocal finds the button script, opens the default panel and
 * subscribes to the script's activate and deactivate events. If no script is found, all of that is
 * skipped. Opening one panel deactivates the panels of every other enum name through
 * ClosingOtherWindows, so at most one of the two panels stays shown.
 */
using System;
using MellaRix.Localization;
using MellaRix.Networking.PeerNetwork;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class SettingsNetwork : SettingsBase
    {
        public NetworkButtonType DefaultButton = NetworkButtonType.WebRTCSettings;
        public TMP_Text Headline;

        public TMP_Text WebRTCButtonText;
        public TMP_Text PhotonButtonText;

        public SettingsCoop SettingsCoop;
        public SettingsPeerStatus SettingsWebRTC;
        /// <summary>
        /// Null when no COOPButtonScript exists under this object, and then no panel events are
        /// hooked.
        /// </summary>
        private COOPButtonScript _coopButtonScript;

        public TMP_Text ButtonResetText;
        public Button ButtonReset;

        private void Awake()
        {
            PagesType = ScreenPages.SettingsNetwork;
        }
        private void Start()
        {
            ButtonReset.onClick.AddListener(ResetClick);
        }

        private void ResetClick()
        {
            PeerNetworkManager.Instance.ResetP2P.Invoke();
        }

        protected override void InitializeLocal()
        {
            base.InitializeLocal();

            _coopButtonScript = GetComponentInChildren<COOPButtonScript>();
            if (_coopButtonScript == null)
                return;

            // The default panel is opened by a direct call before the handlers are subscribed, so
            // opening it does not depend on the button script raising its event.
            _coopButtonScript.InstantiateEvent();
            SetDefaultSettings(DefaultButton);

            _coopButtonScript.OnSettingsActive += OnSettingsActive;
            _coopButtonScript.OnSettingsDeactive += OnSettingsDeactive;
        }

        private void SetDefaultSettings(NetworkButtonType defaultButton)
        {
            _coopButtonScript.SetDefaultButton(DefaultButton);
            OnSettingsActive(defaultButton);
        }

        public override void SettingsChanged(UnityEngine.Object caller = null)
        {
            base.SettingsChanged(caller);
        }

        /// <summary>
        /// None and any value other than the two panel types leave both panels unchanged.
        /// </summary>
        private void OnSettingsDeactive(NetworkButtonType type)
        {
            switch (type)
            {
                default:
                    break;
                case NetworkButtonType.CoopSettings:
                    SetSettingsCoopEnable(false);
                    break;
                case NetworkButtonType.WebRTCSettings:
                    SetSettingsWebRTCEnable(false);
                    break;
                case NetworkButtonType.None:
                    break;
            }
        }

        private void OnSettingsActive(NetworkButtonType type)
        {
            switch (type)
            {
                case NetworkButtonType.CoopSettings:
                    SetSettingsCoopEnable(true);
                    break;
                case NetworkButtonType.WebRTCSettings:
                    SetSettingsWebRTCEnable(true);
                    break;
                case NetworkButtonType.None:
                    break;
            }

            // The switch above only turns on the requested panel, and this call turns off all the
            // others.
            ClosingOtherWindows(type);
        }

        private void ClosingOtherWindows(NetworkButtonType type)
        {
            // Example: for CoopSettings, every other name, such as WebRTCSettings and None, is
            // parsed back to the enum and deactivated. Values are matched by their name strings.
            var arr = Enum.GetNames(typeof(NetworkButtonType));

            for (var i = 0; i < arr.Length; i++)
            {
                if (arr[i] != type.ToString())
                {
                    NetworkButtonType enumType = (NetworkButtonType)Enum.Parse(typeof(NetworkButtonType), arr[i]);
                    OnSettingsDeactive(enumType);
                }
            }
        }

        private void SetSettingsCoopEnable(bool enable)
        {
            SettingsCoop.gameObject.SetActive(enable);
        }
        private void SetSettingsWebRTCEnable(bool enable)
        {
            SettingsWebRTC.gameObject.SetActive(enable);
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            // Only the co-op panel gets a localization refresh from this page; the page's own
            // texts follow.
            SettingsCoop.UpdateLocalization();
            ButtonResetText.text = LocalizationManager.Instance.Messages.B_SETTINGS_P2P_RESET.Msg;
            Headline.text = LocalizationManager.Instance.Messages.H_SETTINGS.Msg;
            WebRTCButtonText.text = LocalizationManager.Instance.Messages.B_SETTINGS_COOP_WEBRTC.Msg;
            PhotonButtonText.text = LocalizationManager.Instance.Messages.B_SETTINGS_COOP_PHOTON.Msg;
        }
    }
}
