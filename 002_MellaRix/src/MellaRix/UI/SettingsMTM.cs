/*
 * Settings page with a toggle and an address field with a confirm button, bound to Settings.MTM.
 * The listeners pass their own control as caller, so SettingsChanged can tell which value to
 * write. Every change ends in SettingsSaveConfig, even one that stores nothing.
 */
using MellaRix.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class SettingsMTM : SettingsBase
    {
        public TMP_Text Headline;
        public TMP_Text MTMSettingsText;
        public TMP_Text ByЕmailLabel;
        public TMP_Text ByЕmailTooltip;
        public Toggle ByЕmailToggle;
        public TMP_Text ToЕmailLabel;
        public TMP_Text ToЕmailTooltip;
        public TMP_InputField ToЕmailInputField;
        public Button ToЕmailButton;

        private void Awake()
        {
            PagesType = ScreenPages.SettingsMTM;
        }

        protected override void InitializeLocal()
        {
            base.InitializeLocal();

            ByЕmailToggle.onValueChanged.AddListener((bool _) => { SettingsChanged(ByЕmailToggle); });
            // The address is taken only when the button is clicked, not on each edit of the input
            // field.
            ToЕmailButton.onClick.AddListener(() => { SettingsChanged(ToЕmailButton); });
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            Headline.text = LocalizationManager.Instance.Messages.H_SETTINGS.Msg;
            MTMSettingsText.text = LocalizationManager.Instance.Messages.SETTINGS_MTM.Msg;
            ByЕmailLabel.text = LocalizationManager.Instance.Messages.SETTINGS_MTM_BY_EMAIL.Msg;
            ByЕmailTooltip.text = LocalizationManager.Instance.Messages.T_SETTINGS_MTM_BY_EMAIL.Msg;
            ToЕmailLabel.text = LocalizationManager.Instance.Messages.SETTINGS_MTM_TO_EMAIL.Msg;
            ToЕmailTooltip.text = LocalizationManager.Instance.Messages.T_SETTINGS_MTM_TO_EMAIL.Msg;
        }
        public override void SettingsChanged(Object caller = null)
        {
            base.SettingsChanged(caller);

            if (caller == ByЕmailToggle)
                Settings.MTM.ByЕmail = ByЕmailToggle.isOn;

            // An empty field leaves the stored address unchanged, but the config is still saved
            // below.
            if (caller == ToЕmailButton && ToЕmailInputField.text != "")
                Settings.MTM.ToЕmail = ToЕmailInputField.text;

            SettingsSaveConfig();
        }

        protected override void LoadSettings()
        {
            base.LoadSettings();

            ToЕmailInputField.text = Settings.MTM.ToЕmail;
            // Assigning isOn raises onValueChanged when the value differs, which calls
            // SettingsChanged with the toggle and saves the config again.
            ByЕmailToggle.isOn = Settings.MTM.ByЕmail;        
        }
    }
}
