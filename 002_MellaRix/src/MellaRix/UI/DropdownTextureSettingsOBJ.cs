/*
 * Import-settings panel for a format's texture tiling on X and Y, where each dropdown offers the
 * fixed options -1, 0 and 1. Choosing an option turns its text into an int through GetTilingType,
 * writes it to TilingX or TilingY of the current format, and saves. UpdatePanel selects the option
 * whose text equals the stored value.
 */
using System;
using System.Collections.Generic;
using MellaRix.Localization;
using TMPro;

namespace MellaRix.UI
{
    public class DropdownTextureSettingsOBJ : ImportSettingsPanel
    {
        public TMP_Text TextureSettingsTiling;

        public TMP_Text TilingXLabel;

        public TMP_Text TilingYLabel;

        public TMP_Dropdown TilingX;

        public TMP_Dropdown TilingY;


        private List<string> _tilingX;
        private List<string> _tilingY;
        private FileFormat.FormatID _curentFile;

        /// <summary>
        /// No guard against a repeated call: each call rebuilds both lists and appends options and
        /// listeners again.
        /// </summary>
        public override void InitializePanel()

        {
            base.InitializePanel();
            CollectsTiling();
        }

        private void CollectsTiling()
        {
            // The option text doubles as the value. Index 0 is "-1", 1 is "0" and 2 is "1",
            // matching the cases in GetTilingType.
            _tilingX = new List<string>(3) {"-1", "0", "1"};
            _tilingY = new List<string>(3) {"-1", "0", "1"};

            TilingX.AddOptions(_tilingX);
            TilingX.onValueChanged.AddListener(TilingXChanged);
            TilingY.AddOptions(_tilingY);
            TilingY.onValueChanged.AddListener(TilingYChanged);
        }

        private void TilingXChanged(int tilingX)
        {
            if (_curentFile < 0)
            {
                throw new NullReferenceException("No format selected.");
            }

            // For example, index 0 reads "-1", so TilingX becomes -1.
            TilingXChangedConfig(_tilingX[tilingX]);
        }

        private void TilingYChanged(int tilingY)
        {
            if (_curentFile < 0)
            {
                throw new NullReferenceException("No format selected.");
            }

            TilingYChangedConfig(_tilingY[tilingY]);
        }

        private void TilingXChangedConfig(string tilingX)
        {
            Configuration.Import.Format(_curentFile).TilingX = GetTilingType(tilingX);
            SettingsSaveConfig();
        }

        private void TilingYChangedConfig(string tilingY)
        {
            Configuration.Import.Format(_curentFile).TilingY = GetTilingType(tilingY);
            SettingsSaveConfig();
        }

        public override void UpdatePanel(FileFormat.FormatID curentFile)
        {
            base.UpdatePanel(curentFile);
            // Set before the dropdowns move, since each value assignment can fire a handler that
            // writes to _curentFile.
            _curentFile = curentFile;
            // The stored value's ToString is looked up among the three strings. For example, a
            // stored 1 selects index 2, while a value with no matching text gives -1.
            TilingX.value = _tilingX.IndexOf(Configuration.Import.Format(curentFile).TilingX.ToString());
            TilingY.value = _tilingY.IndexOf(Configuration.Import.Format(curentFile).TilingY.ToString());
        }


        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            TextureSettingsTiling.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_TEXTURE_SETTINGS_TILING
               .Msg;
            TilingXLabel.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_TILING_X.Msg;
            TilingYLabel.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_TILING_Y.Msg;
        }
    }
}
