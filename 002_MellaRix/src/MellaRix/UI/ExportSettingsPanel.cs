/*
 * Base for export-settings panels; it adds the export menu type and an empty SelectFormat hook
 * that subclasses may override.
 */
using MellaRix.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class ExportSettingsPanel : SettingsPanelUtility
    {
        public DataExport.ExportSettingsMenusType PanelType;

        public virtual void SelectFormat(FileFormat.FormatID formatID) { }
    }
}
