/*
 * Import-settings panel for a format's SplitMode. One dropdown lists the SplitMode member names,
 * and UpdatePanel selects the stored mode. A change writes the chosen mode into the current
 * format's import config and saves.
 */
using System;
using System.Collections.Generic;
using CAD2VR.OBJImport;
using MellaRix.Localization;
using TMPro;

namespace MellaRix.UI
{
    public class DropdownSplitMode : ImportSettingsPanel
    {
        public TMP_Text SplitModeLabel;

        public TMP_Dropdown SplitModeList;

        private List<string> _splitMode;

        private FileFormat.FormatID _curentFile;


        /// <summary>
        /// The options are built on every call with no check for an earlier one, so a second call
        /// appends them again and adds a second listener.
        /// </summary>
        public override void InitializePanel()
        {
            base.InitializePanel();

            int num = Enum.GetValues(typeof(SplitMode)).Length;
            _splitMode = new List<string>(num);
            foreach (SplitMode splitMode in Enum.GetValues(
                typeof(SplitMode)))
            {
                _splitMode.Add(splitMode.ToString());
            }

            SplitModeList.AddOptions(_splitMode);
            SplitModeList.onValueChanged.AddListener(SplitModeChanged);
        }

        private void SplitModeChanged(int splitMode)
        {
            if (_curentFile < 0)
            {
                throw new NullReferenceException("No format selected.");
            }

            // GetSplitModeType recognises only "Object" and "Material"; any other member name
            // comes back as SplitMode.None.
            SplitModeChangedConfig(_splitMode[splitMode]);
        }

        private void SplitModeChangedConfig(string splitMode)
        {
            var type = GetSplitModeType(splitMode);
            Configuration.Import.Format(_curentFile).SplitMode = type;
            SettingsSaveConfig();
        }

        public override void UpdatePanel(FileFormat.FormatID curentFile)
        {
            base.UpdatePanel(curentFile);
            // Set before the dropdown value, since that assignment can fire SplitModeChanged,
            // which writes to _curentFile.
            _curentFile = curentFile;
            SplitModeList.value = _splitMode.IndexOf(Configuration.Import.Format(curentFile).SplitMode.ToString());
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            SplitModeLabel.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_SPLIT_MODE.Msg;
        }
    }
}
