/*
 * Fills a dropdown with the CAD import formats the license allows, and keeps the selected index in
 * step with a parallel list of FormatID values. InitializePanel collects the formats. Picking an
 * entry stores its index and raises CADFileChangedEvent, and GetSuportCADFormat maps that index
 * back to a format. SetSuportCADFormat selects a format from code.
 */
using System.Collections.Generic;
using MellaRix.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using static MellaRix.FileFormat;

namespace MellaRix.UI
{
    public class DropdownCADFormats : ImportSettingsPanel
    {
        public TMP_Text CADFileLabel;
        public TMP_Dropdown CADFileList;
        public UnityEvent CADFileChangedEvent = new UnityEvent();
        private List<FormatID> _suportFormat;
        private int _curentFile;

        public override void InitializePanel()
        {
            base.InitializePanel();
            if (!CollectsSuportFormat()) Debug.LogError("Suport Format Panel is not Initialize");
        }

        public bool CollectsSuportFormat()
        {
            List<string> nameFormat = new List<string>();
            List<FormatID> suportedFormat = Singleton<ILicenseManager>.Instance.GetSupportedFileFormats(Singleton<ILicenseManager>.Instance.IsTeldevelLicense);
            _suportFormat = new List<FormatID>();
            foreach (var item in suportedFormat)
            {
                // A format is skipped if the import configuration has no entry for it or its name
                // contains Export. Names and IDs are added together, so dropdown option i and
                // _suportFormat[i] refer to the same format.
                if (Configuration.Import.Format(item) == null ||
                    item.ToString().Contains("Export")) continue;
                nameFormat.Add(item.ToString());
                _suportFormat.Add(item);
            }
            CADFileList.AddOptions(nameFormat);
            _curentFile = CADFileList.value;
            CADFileList.onValueChanged.AddListener(CADFileChanged);
            // Returns false when no format survives filtering, which InitializePanel reports as an
            // error.
            return _suportFormat.Count > 0;
        }

        private void CADFileChanged(int fileCount)
        {
            _curentFile = fileCount;
            CADFileChangedEvent.Invoke();
        }

        public FormatID GetSuportCADFormat()
        {
            // With no supported formats the list is empty, and this index throws.
            return _suportFormat[_curentFile];
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            CADFileLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_IMPORT_CAD_FORMATS.Msg;
        }

        public bool SetSuportCADFormat(FormatID format)
        {
            if (_suportFormat == null) return false;
            if (_suportFormat.IndexOf(format) < 0) return false;
            // Returns false when the format is unknown or already selected, so the caller can tell
            // whether the selection changed.
            if (_curentFile == _suportFormat.IndexOf(format)) return false;
            _curentFile = _suportFormat.IndexOf(format);
            // Assigning the dropdown value fires onValueChanged, which runs CADFileChanged and
            // raises CADFileChangedEvent.
            CADFileList.value = _curentFile;
            return true;
        }

    }
}
