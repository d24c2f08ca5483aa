/*
 * Import-settings panel with one toggle for a format's AdditionalColoringTexture flag. The
 * listener is attached once, guarded by _isRegistered. UpdatePanel stores the format and sets the
 * toggle from config, and each toggle change writes the flag back and saves.
 */
using MellaRix.Localization;
using TMPro;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class DropdownTextureSettingsFBX : ImportSettingsPanel
    {
        public TMP_Text TextureSettingsColor;

        public TMP_Text AdditionalColoringTextureLabel;

        public Toggle AdditionalColoringTexture;

        private FileFormat.FormatID _curentFile;
        /// <summary>
        /// Set on first registration, so repeated InitializePanel calls add the listener only once.
        /// </summary>
        private bool _isRegistered;

        public override void InitializePanel()
        {
            base.InitializePanel();
            CollectsAdditionalColoringTexture();
        }

        private void CollectsAdditionalColoringTexture()
        {
            if (_isRegistered)
            {
                return;
            }

            _isRegistered = true;
            AdditionalColoringTexture.onValueChanged.AddListener(AdditionalColoringChanged);
        }

        private void AdditionalColoringChanged(bool isON)
        {
            // No format check here, unlike the dropdown panels; the flag is written for whatever
            // _curentFile holds.
            Configuration.Import.Format(_curentFile).AdditionalColoringTexture = isON;
            SettingsSaveConfig();
        }

        public override void UpdatePanel(FileFormat.FormatID curentFile)
        {
            base.UpdatePanel(curentFile);
            // Set before isOn, because assigning isOn fires onValueChanged when the state changes,
            // and the handler writes to _curentFile.
            _curentFile = curentFile;
            AdditionalColoringTexture.isOn = Configuration.Import.Format(curentFile).AdditionalColoringTexture;
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            TextureSettingsColor.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_TEXTURE_SETTINGS_COLOR
               .Msg;
            AdditionalColoringTextureLabel.text = LocalizationManager.Instance.Messages
               .SETTINGS_IMPORT_ADDITIONAL_COLORING_TEXTURE.Msg;
        }
    }
}
