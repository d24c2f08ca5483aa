/*
 * Settings page that only shows text: the headline and info message are set on each localization
 * update, while initialization and loading just defer to SettingsBase.
 */
using MellaRix.Localization;
using TMPro;

namespace MellaRix.UI
{
    public class SettingsInfo : SettingsBase
    {
        public TMP_Text Headline;
        public TMP_Text InfoSettingsText;

        protected override void InitializeLocal()
        {
            base.InitializeLocal();
        }

        protected override void LoadSettings()
        {
            base.LoadSettings();
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            Headline.text = LocalizationManager.Instance.Messages.H_SETTINGS.Msg;
            InfoSettingsText.text = LocalizationManager.Instance.Messages.SETTINGS_INFO.Msg;
        }
    }
}
