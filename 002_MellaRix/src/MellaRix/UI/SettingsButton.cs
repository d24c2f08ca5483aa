/*
 * Toggle bar button for the settings menu: after the base handling, activating or deactivating it
 * hands this button's main menu to the shared MenuComands instance, and its tooltip text follows
 * the localization.
 */
using TMPro;
using MellaRix.Localization;

namespace MellaRix.UI
{
    public class SettingsButton : BarButton, IStyleToggle
    {
        public TMP_Text ToolTip;

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            ToolTip.text = Singleton<LocalizationManager>.Instance.Messages.T_SETTINGS.Msg;
        }

        public override void Activate()
        {
            base.Activate();
            Singleton<MenuComands>.Instance.ActivateSettings(MyMainMenu);
        }

        public override void Deactivate()
        {
            base.Deactivate();
            Singleton<MenuComands>.Instance.DeactivateSettings(MyMainMenu);
        }
    }
}
