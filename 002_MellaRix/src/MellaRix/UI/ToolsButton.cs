/*
 * Toggle bar button for the tools submenu: activation and deactivation pass this button's
 * ButtonType to ToolsSubMenu.SetPageByButtonActive, which notifies the main menu and shows or
 * hides the submenu.
 */
using TMPro;
using MellaRix.Localization;

namespace MellaRix.UI
{
    public class ToolsButton : BarButton, IStyleToggle
    {
        public TMP_Text ToolTip;

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            ToolTip.text = Singleton<LocalizationManager>.Instance.Messages.T_TOOLS.Msg;
        }

        public override void Activate()
        {
            base.Activate();
            MyMainMenu.Left.ToolsSubMenu.SetPageByButtonActive(ButtonType, true);
        }

        public override void Deactivate()
        {
            base.Deactivate();
            MyMainMenu.Left.ToolsSubMenu.SetPageByButtonActive(ButtonType, false);
        }
    }
}
