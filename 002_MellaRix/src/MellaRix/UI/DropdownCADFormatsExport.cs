/*
 * Export settings panel that adds a CAD format dropdown with a label and tooltip. On each
 * localization refresh it runs the base panel's update first, then reads both texts from the
 * localization manager's current messages.
 */
using MellaRix.Localization;
using TMPro;

namespace MellaRix.UI
{
    public class DropdownCADFormatsExport : ExportSettingsPanel
    {
        public TMP_Text CADFileLabel;
        public TMP_Text CADFileTooltip;
        public TMP_Dropdown CADFileList;


        public override void InitializePanel()
        {
            base.InitializePanel();
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();

            CADFileTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_CAD_FORMATS_EXPORT.Msg;
            // The label text comes from the import-settings message key, not from an
            // export-specific one.
            CADFileLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_IMPORT_CAD_FORMATS.Msg;
        }
    }
}
