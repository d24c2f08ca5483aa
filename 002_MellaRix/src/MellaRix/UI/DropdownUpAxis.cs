/*
 * Import-settings panel for a format's up axis. The options are the display names GetAxisName
 * gives each FormatConfig.Axis member, such as "-Z" for NegZ. A change runs the name back through
 * GetAxisType before it is stored in the format's UpAxis and saved. UpdatePanel selects the option
 * for the stored axis through the same GetAxisName, so both directions use one naming.
 */
using System;
using System.Collections.Generic;
using MellaRix.Configuration;
using MellaRix.Localization;
using TMPro;

namespace MellaRix.UI
{
    public class DropdownUpAxis : ImportSettingsPanel
    {
        public TMP_Text UpAxis;

        public TMP_Text UpAxisLabel;

        public TMP_Dropdown UpAxisList;

        private List<string> _upAxis;
        private FileFormat.FormatID _curentFile;

        public override void InitializePanel()
        {
            base.InitializePanel();
            // Non-null means CollectsUpAxis already ran, so options and listener are added only
            // once.
            if (_upAxis != null)
            {
                return;
            }

            CollectsUpAxis();
        }

        private void CollectsUpAxis()
        {
            int num = Enum.GetValues(typeof(FormatConfig.Axis)).Length;
            _upAxis = new List<string>(num);
            foreach (FormatConfig.Axis axis in Enum.GetValues(typeof(FormatConfig.Axis)))
            {
                // Any member not in GetAxisName's switch comes out as "0", and GetAxisType turns
                // "0" into Y.
                _upAxis.Add(GetAxisName(axis));
            }

            UpAxisList.AddOptions(_upAxis);
            UpAxisList.onValueChanged.AddListener(UpAxisChanged);
        }

        private void UpAxisChanged(int upAxis)
        {
            // No format check here. The index picks the name, for example "-X" at NegX's position,
            // which is written to the current format.
            UpAxisChangedConfig(_curentFile,_upAxis[upAxis]);
        }

        private void UpAxisChangedConfig(FileFormat.FormatID fileCount, string axisName)
        {
            Configuration.Import.Format(fileCount).UpAxis = GetAxisType(axisName);
            SettingsSaveConfig();
        }

        public override void UpdatePanel(FileFormat.FormatID format)
        {
            base.UpdatePanel(format);
            UpAxisChangedPanel(format);
        }


        private void UpAxisChangedPanel(FileFormat.FormatID curentFile)
        {
            // Set before the dropdown moves, because the value assignment can fire UpAxisChanged,
            // which reads _curentFile.
            _curentFile = curentFile;
            UpAxisList.value = _upAxis.IndexOf(GetAxisName(Configuration.Import.Format(curentFile).UpAxis));
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            UpAxis.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_UP_AXIS_ORIENTATION.Msg;
            UpAxisLabel.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_UP_AXIS.Msg;
        }
    }
}
