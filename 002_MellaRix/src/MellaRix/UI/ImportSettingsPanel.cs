/*
 * Base for import-settings panels; it adds only the import menu type the panel belongs to.
 */
using MellaRix.UI;
using UnityEngine;

namespace MellaRix.UI
{
    public class ImportSettingsPanel : SettingsPanelUtility
    {
        public ImportSettingsMenusType PanelType;
    }
}
