/*
 * Import-settings panel for a format's Unit. A dropdown lists every ScaleUnit name, and
 * UpdatePanel selects the stored unit for the given format. Choosing an option writes the matching
 * ScaleUnit into that format's import config and saves it. The null check on _scalingFactor makes
 * InitializePanel fill the options and add the listener only once, while the base call still runs
 * each time.
 */
using System;
using System.Collections.Generic;
using MellaRix.Configuration;
using MellaRix.Localization;
using TMPro;

namespace MellaRix.UI
{
    public class DropdownScalingFactor : ImportSettingsPanel
    {
        public TMP_Text ScalingFactor;

        public TMP_Text ScalingFactorLabel;

        public TMP_Dropdown ScalingFactorList;

        private FileFormat.FormatID _curentFile;
        private List<string> _scalingFactor;

        public override void InitializePanel()
        {
            base.InitializePanel();
            // The list is created only by CollectsScalingFactor, so non-null means the options and
            // listener already exist.
            if (_scalingFactor != null)
            {
                return;
            }

            CollectsScalingFactor();
        }

        private void CollectsScalingFactor()
        {
            int num = Enum.GetValues(typeof(CAD2VR.CADImport.ScaleUnit)).Length;
            _scalingFactor = new List<string>(num);
            foreach (CAD2VR.CADImport.ScaleUnit scaleUnit in Enum.GetValues(
                typeof(CAD2VR.CADImport.ScaleUnit)))
            {
                _scalingFactor.Add(scaleUnit.ToString());
            }

            ScalingFactorList.AddOptions(_scalingFactor);
            ScalingFactorList.onValueChanged.AddListener(ScalingFactorChanged);
        }

        private void ScalingFactorChanged(int scalingFactor)
        {
            if (_curentFile < 0)
            {
                throw new NullReferenceException("No format selected.");
            }

            // Index to name to enum. For example, index 0 gives the first ScaleUnit name by
            // underlying value; an unmatched name maps to Unknown.
            ScalingFactorChangedConfig(_scalingFactor[scalingFactor]);
        }
        private void ScalingFactorChangedConfig(string scalingFactorName)
        {
            Configuration.Import.Format(_curentFile).Unit = GetScalingFactorType(scalingFactorName);
            SettingsSaveConfig();
        }

        public override void UpdatePanel(FileFormat.FormatID curentFile)
        {
            base.UpdatePanel(curentFile);
            // Stored before the dropdown moves, because setting value can fire
            // ScalingFactorChanged, which reads _curentFile.
            _curentFile = curentFile;
            ScalingFactorList.value = _scalingFactor.IndexOf(Configuration.Import.Format(curentFile).Unit.ToString());
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            ScalingFactor.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_SCALING_FACTOR.Msg;
            ScalingFactorLabel.text = LocalizationManager.Instance.Messages.SETTINGS_IMPORT_SCALING_FACTOR_SELECT.Msg;
        }
    }
}
