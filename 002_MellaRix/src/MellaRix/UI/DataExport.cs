/*
 * Builds the data-export page. It fills a CAD format dropdown with the licensed formats whose
 * names contain "Export", lets the user start an OBJ export of the loaded file, and reports the
 * result. CollectsSuportFormat fills _suportFormat once, and the dropdown index the user picks is
 * used as an index into that same list by CADFileChanged and ConfirmExport. ConfirmExport
 * suppresses the user menu and starts the export. The export manager's failed or succeeded event
 * then lifts the suppression, re-enables the button and shows the outcome. The export-select
 * toggle and ConfigManager.Instance.Export.ExportSelect are kept in step in both directions.
 */
using MellaRix.Configuration;
using MellaRix.Localization;
using MellaRix.Networking.NetworkFile;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MellaRix.UI

{
    public class DataExport : ScreenPage
    {
        public TMP_Text Headline;
        public TMP_Text Message;
        /// <summary>
        /// Child settings panels keyed by their type. CollectsSuportFormat rebuilds this, and
        /// UpdateLocalization forwards to each panel in it.
        /// </summary>
        Dictionary<ExportSettingsMenusType, ExportSettingsPanel> _panels = new Dictionary<ExportSettingsMenusType, ExportSettingsPanel>();
        /// <summary>
        /// Formats offered in the CAD dropdown, in option order, so the dropdown's value is an
        /// index into this list. It is replaced with an empty list in InitializeLocal and then
        /// filled only once.
        /// </summary>
        public List<FileFormat.FormatID> _suportFormat;
        public Button ExportButton;
        public TMP_Text ExportBottonText;
        /// <summary>
        /// Index into _suportFormat of the chosen dropdown option. CADFileChanged sets it and
        /// ConfirmExport reads it.
        /// </summary>
        int _curentFile;
        public TMP_Text ExportSelectLabel;
        public TMP_Text ExportSelectTooltip;
        public Toggle ExportSelectToggle;

        private void Awake()
        {
            PagesType = ScreenPages.DataExport;
        }

        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            LoadSettings();
            // The button stays disabled until OBJExport is selected in the dropdown, and it is
            // disabled again while an export runs.
            ExportButton.interactable = false;
            _suportFormat = new List<FileFormat.FormatID>();
            // Both handlers undo what ConfirmExport sets up: they lift the menu suppression and
            // re-enable the button.
            Singleton<ICADExportManager>.Instance.OnExportFailed.AddListener(ExportFailed);
            Singleton<ICADExportManager>.Instance.OnExportSucceed.AddListener(ExportSucceeded);
            (Singleton<ILicenseManager>.Instance as Licensing.LicenseManager).OnSuccess.AddListener(LicenseSuccess);
            ExportButton.onClick.AddListener(ConfirmExport);
            // The lambda passes the toggle itself, so SettingsChanged can tell which control
            // fired.
            ExportSelectToggle.onValueChanged.AddListener(_ => SettingsChanged(ExportSelectToggle));
            CollectsSuportFormat();
        }

        public void SettingsChanged(Object caller = null)
        {
            if (caller == ExportSelectToggle)
            {
                ConfigManager.Instance.Export.ExportSelect = ExportSelectToggle.isOn;
            }
        }

        protected void OnEnable()
        {
            LoadSettings();
        }

        /// <summary>
        /// Pushes the stored ExportSelect value into the toggle. It runs on init, OnEnable and
        /// PanelEnable, so the toggle reflects config changes made elsewhere.
        /// </summary>
        private void LoadSettings()
        {
            ExportSelectToggle.isOn = ConfigManager.Instance.Export.ExportSelect;
        }

        private void LicenseSuccess()
        {
            CollectsSuportFormat();
        }

        protected override void PanelEnable(bool isEnable)
        {
            base.PanelEnable(isEnable);
            // Runs on every show. Once the formats have been collected, this call returns false
            // right away.
            CollectsSuportFormat();
            LoadSettings();
        }

        /// <summary>
        /// Returns true only on the call that fills _suportFormat. Every later call returns false
        /// without touching the dropdown, so options are added just once. When the license manager
        /// reports no formats, it returns false with nothing done, and a later call retries.
        /// </summary>
        public bool CollectsSuportFormat()
        {
            if (_suportFormat.Count > 0)
            {
                return false;
            }
            var retSupportedFileTypes = new List<string>();
            List<FileFormat.FormatID> list = Singleton<ILicenseManager>.Instance.GetSupportedFileFormats(Singleton<ILicenseManager>.Instance.IsTeldevelLicense);
            if (list.Count == 0)
            {
                return false;
            }
            foreach (var format in list)
            {
                // Keeps a format only when the import config knows it and its enum name contains
                // "Export". For example, FBXExport can pass, but FBX and glTF are skipped whatever
                // the config holds.
                if (ConfigManager.Instance.Import.Format(format) == null || !format.ToString().Contains("Export"))
                {
                    continue;
                }
                retSupportedFileTypes.Add(format.ToString());
                _suportFormat.Add(format);
            }
            if (_suportFormat.Count > 0)
            {
                // Panels are gathered including inactive ones. If two panels share a PanelType,
                // only the first one found is kept.
                _panels = new Dictionary<ExportSettingsMenusType, ExportSettingsPanel>();
                foreach (ExportSettingsPanel panel in GetComponentsInChildren<ExportSettingsPanel>(includeInactive: true))
                {
                    if (!_panels.ContainsKey(panel.PanelType))
                    {
                        _panels.Add(panel.PanelType, panel);
                        if (panel.PanelType == ExportSettingsMenusType.CADFormat)
                        {
                            DropdownCADFormatsExport dropdownCADFormatsExport = panel as DropdownCADFormatsExport;
                            dropdownCADFormatsExport.CADFileList.AddOptions(retSupportedFileTypes);
                            // Applies the dropdown's current index, so the export button is
                            // enabled when OBJExport is already selected.
                            CADFileChanged(dropdownCADFormatsExport.CADFileList.value);
                            dropdownCADFormatsExport.CADFileList.onValueChanged.AddListener(CADFileChanged);
                        }
                    }
                }
                // Each panel starts disabled and is then initialized.
                foreach (KeyValuePair<ExportSettingsMenusType, ExportSettingsPanel> panel2 in _panels)
                {
                    panel2.Value.PanelSetEnabled(false);
                    panel2.Value.InitializePanel();
                }
            }
            return _suportFormat.Count > 0;
        }

        /// <summary>
        /// fileCount is the dropdown option index. Only OBJExport enables the button: with options
        /// [FBXExport, OBJExport], index 1 enables it and index 0 disables it.
        /// </summary>
        private void CADFileChanged(int fileCount)
        {
            _curentFile = fileCount;
            ExportButton.interactable = (_suportFormat[_curentFile] == FileFormat.FormatID.OBJExport);
        }

        private void ConfirmExport()
        {
            // The button stays disabled until ExportFailed or ExportSucceeded runs.
            ExportButton.interactable = false;
            switch (_suportFormat[_curentFile])
            {
                // These formats reach break without starting an export.
                case FileFormat.FormatID.FBX:
                case FileFormat.FormatID.glTF:
                case FileFormat.FormatID.Export_1:
                case FileFormat.FormatID.FBXExport:
                case FileFormat.FormatID.glTFExport:
                    break;
                case FileFormat.FormatID.OBJExport:
                    {
                        UserMenuSuppress.MenuIsSuppressedBy(MenuSuppressType.ExportProcess);
                        // The output path is the CAD directory plus the file name taken from the
                        // currently loaded file's path.
                        string path = Path.Combine(IOUtility.CADDirectory, IOUtility.GetFileName(Singleton<FileManager>.Instance.GetFileData.Path));
                        Singleton<ICADExportManager>.Instance.StartExport(FileFormat.OBJ, path);
                        break;
                    }
            }
        }

        private void ExportFailed(System.Exception ext)
        {
            // Re-allows main menu switching, re-enables the button and releases the export
            // suppression, then shows the failure text under the data headline.
            MyMainMenu.Bar.SwitchAllowed = true;
            ExportButton.interactable = true;
            UserMenuSuppress.MenuIsNotSuppressedBy(MenuSuppressType.ExportProcess);
            Headline.text = Singleton<LocalizationManager>.Instance.Messages.H_DATA.Msg;
            Message.text = Singleton<LocalizationManager>.Instance.Messages.EXPORT_FAILED.Msg;
        }

        private void ExportSucceeded(string path)
        {
            // Mirrors ExportFailed, but shows the success text instead.
            MyMainMenu.Bar.SwitchAllowed = true;
            ExportButton.interactable = true;
            UserMenuSuppress.MenuIsNotSuppressedBy(MenuSuppressType.ExportProcess);
            Headline.text = Singleton<LocalizationManager>.Instance.Messages.H_DATA.Msg;
            Message.text = Singleton<LocalizationManager>.Instance.Messages.EXPORT_SUCCEEDED.Msg;
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            if (_panels.Count > 0)
            {
                foreach (KeyValuePair<ExportSettingsMenusType, ExportSettingsPanel> panel in _panels)
                {
                    panel.Value.UpdateLocalization();
                }
            }
            // Resets the message to the default export text, which replaces any earlier success or
            // failure message.
            Message.text = Singleton<LocalizationManager>.Instance.Messages.EXPORT_DATA.Msg;
            ExportSelectLabel.text = Singleton<LocalizationManager>.Instance.Messages.EXPORT_SELECT.Msg;
            ExportSelectTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_EXPORT_SELECT.Msg;
            ExportBottonText.text = Singleton<LocalizationManager>.Instance.Messages.B_EXPORT_DATA.Msg;
            Headline.text = Singleton<LocalizationManager>.Instance.Messages.H_DATA.Msg;
        }

        /// <summary>
        /// Keys for _panels, matched against each child panel's PanelType. CADFormat marks the
        /// panel whose dropdown lists the formats.
        /// </summary>
        public enum ExportSettingsMenusType
        {
            None,
            CADFormat,
            ScalingFactor
        }
    }
}
