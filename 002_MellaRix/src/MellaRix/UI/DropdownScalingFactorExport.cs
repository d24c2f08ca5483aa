/*
 * Export-settings panel for the single export Unit, which has no per-format entry, unlike the
 * import panels. InitializePanel fills the dropdown with ScaleUnit names once and selects the
 * stored unit. A change maps the picked name back to ScaleUnit, stores it in
 * Configuration.Export.Unit and saves.
 */
using System;
using System.Collections.Generic;
using CAD2VR.CADImport;
using MellaRix.Localization;
using TMPro;

namespace MellaRix.UI
{
    public class DropdownScalingFactorExport : ExportSettingsPanel
    {
        public TMP_Text ScalingFactorLabel;

        public TMP_Text ScalingFactorTooltip;

        public TMP_Dropdown ScalingFactorList;

        private List<string> _scalingFactor;

        public override void InitializePanel()
        {
            base.InitializePanel();
            if (_scalingFactor != null)
            {
                return;
            }

            CollectsScalingFactor();
        }

        private void CollectsScalingFactor()
        {
            int num = Enum.GetValues(typeof(ScaleUnit)).Length;
            _scalingFactor = new List<string>(num);
            foreach (ScaleUnit scaleUnit in Enum.GetValues(
                typeof(ScaleUnit)))
            {
                _scalingFactor.Add(scaleUnit.ToString());
            }

            ScalingFactorList.AddOptions(_scalingFactor);
            ScalingFactorList.onValueChanged.AddListener(ScalingFactorChanged);
            // The listener is already attached at this point. If this assignment changes the
            // index, it fires ScalingFactorChanged, which writes the same unit back and saves.
            ScalingFactorList.value = _scalingFactor.IndexOf(Configuration.Export.Unit.ToString());
        }

        private void ScalingFactorChanged(int scalingFactor)
        {
            // No format check, because the export unit is one value for all formats.
            ScalingFactorChangedConfig(_scalingFactor[scalingFactor]);
        }
        private void ScalingFactorChangedConfig(string scalingFactorName)
        {
            Configuration.Export.Unit = GetScalingFactorType(scalingFactorName);
            SettingsSaveConfig();
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            ScalingFactorTooltip.text = LocalizationManager.Instance.Messages.T_SCALING_FACTOR_EXPORT.Msg;
            ScalingFactorLabel.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_SCALING_FACTOR_SELECT.Msg;
        }
    }
}
