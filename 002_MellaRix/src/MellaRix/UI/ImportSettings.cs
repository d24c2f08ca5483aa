/*
 * Runs the import settings page. It collects the ImportSettingsPanel children, keeps only those
 * the license makes relevant and links them to the CAD format dropdown. Whenever the CAD format
 * changes, whether from the dropdown or through SyncFormat, every kept panel is updated for it,
 * and dropdown changes are also broadcast through SyncFormatEvent. The panel set is rebuilt on
 * initialization and again on each license success.
 */
using MellaRix.Licensing;
using MellaRix.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix.UI {

    /// <summary>
    /// ICAD Import Settings.
    /// </summary>
    public class ImportSettingsManager : SettingsBase {
        public TMP_Text Headline;
        public TMP_Text InfoImportSettingsText;

        /// <summary>
        /// Raised with the format chosen in the CAD dropdown, including once when the dropdown is
        /// first linked; SyncFormat does not raise it.
        /// </summary>
        public SyncFormatEvent SyncFormatEvent = new SyncFormatEvent();
        
        /// <summary>
        /// Panels kept for the current license, keyed by type; UpdatePanel and UpdateLocalization
        /// iterate only these.
        /// </summary>
        private Dictionary<ImportSettingsMenusType, ImportSettingsPanel> _panels;

        private DropdownCADFormats _dropdownCADFormats;

        private void Awake() {
            PagesType = ScreenPages.SettingsImport;
        }

        protected override void InitializeLocal() {
            base.InitializeLocal();

            (Singleton<ILicenseManager>.Instance as LicenseManager).OnSuccess.AddListener(LicenseSuccess);

            LicenseCheck();
        }

        private void LicenseSuccess() {
            LicenseCheck();
        }

        /// <summary>
        /// Disables Buttons (from the License).
        /// </summary>
        private void LicenseCheck() {

            // Formats the current license supports; only their count is used below.
            List<FileFormat.FormatID> list = Singleton<ILicenseManager>.Instance.GetSupportedFileFormats(Singleton<ILicenseManager>.Instance.IsTeldevelLicense);

            // Rebuilt from scratch on every check, so panels kept under an earlier license state
            // do not remain.
            _panels = new Dictionary<ImportSettingsMenusType, ImportSettingsPanel>();

            Dictionary<ImportSettingsMenusType, ImportSettingsPanel> panelDic = new Dictionary<ImportSettingsMenusType, ImportSettingsPanel>();
            // All panels, inactive ones included, are disabled first; two children with the same
            // PanelType would make Add throw.
            foreach (ImportSettingsPanel panel in GetComponentsInChildren<ImportSettingsPanel>(true)) {
                panel.PanelSetEnabled(false);
                panelDic.Add(panel.PanelType, panel);
            }

            // Add only Panels with more than 1 possibility!
            foreach (KeyValuePair<ImportSettingsMenusType, ImportSettingsPanel> panel in panelDic) {
                switch (panel.Key) {
                    case ImportSettingsMenusType.CADFormat:
                    case ImportSettingsMenusType.CAXOption:
                    case ImportSettingsMenusType.NXOption:
                    case ImportSettingsMenusType.SmartElecteDesign:
                    case ImportSettingsMenusType.SmartElecteDraft:
                    case ImportSettingsMenusType.SmartElecteSchematic:
                    case ImportSettingsMenusType.SmartElectricSchematicLine:
                    case ImportSettingsMenusType.SmartElectricSchematicConnection:
                        // Every listed type uses the same test: a panel is kept and initialized
                        // only when the license supports more than one format. For example, a
                        // license with a single format leaves all panels disabled and out of
                        // _panels. Types not listed are never kept.
                        if (list.Count > 1) {
                            _panels.Add(panel.Key, panel.Value);
                            panel.Value.InitializePanel();
                        }
                        break;
                }
            }

            PanelCheck();
        }

        private void PanelCheck() {       
            if (_panels.ContainsKey(ImportSettingsMenusType.CADFormat)) {
                // The CAD format panel is expected to be a DropdownCADFormats. The initial
                // CADFormatsChanged call pushes the current format to listeners and panels
                // straight away.
                _dropdownCADFormats = _panels[ImportSettingsMenusType.CADFormat] as DropdownCADFormats;
                _dropdownCADFormats.CADFileChangedEvent.AddListener(CADFormatsChanged);
                CADFormatsChanged();
            }
        }

        private void CADFormatsChanged() {
            FileFormat.FormatID formatID = _dropdownCADFormats.GetSuportCADFormat();
            SyncFormatEvent.Invoke(formatID);
            UpdatePanel(formatID);
        }

        private void UpdatePanel(FileFormat.FormatID format) {
            foreach (KeyValuePair<ImportSettingsMenusType, ImportSettingsPanel> panel in _panels) {
                panel.Value.UpdatePanel(format);
            }
        }

        public override void UpdateLocalization() {
            base.UpdateLocalization();
            foreach (KeyValuePair<ImportSettingsMenusType, ImportSettingsPanel> panel in _panels) {
                panel.Value.UpdateLocalization();
            }

            Headline.text = Singleton<LocalizationManager>.Instance.Messages.H_SETTINGS.Msg;
            InfoImportSettingsText.text = Singleton<LocalizationManager>.Instance.Messages.I_SETTINGS_IMPORT.Msg;
        }

        public override void SettingsChanged(UnityEngine.Object caller = null) {
            base.SettingsChanged(caller);
        }

        /// <summary>
        /// Applies a format chosen elsewhere. It is ignored until the CAD dropdown is linked, and
        /// panels are updated only when the dropdown accepts the format.
        /// </summary>
        public void SyncFormat(FileFormat.FormatID format) {
            if (_dropdownCADFormats == null) {
                return;
            }

            if (_dropdownCADFormats.SetSuportCADFormat(format)) {
                UpdatePanel(format);
            }
        }
    }

    public class SyncFormatEvent : UnityEvent<FileFormat.FormatID> {
    }
}
