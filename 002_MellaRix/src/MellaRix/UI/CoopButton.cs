/*
 * Toggle bar button for co-op. Activating it passes MyMainMenu to MenuComands.ActivateCOOP, and
 * deactivating it passes MyMainMenu to DeactivateCOOP.
 */
using MellaRix.Localization;
using UnityEngine;

namespace MellaRix.UI
{
    public class CoopButton : BarButton, IStyleToggle
    {
        public TMPro.TMP_Text ToolTip;

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();

            ToolTip.text = LocalizationManager.Instance.Messages.T_COOP.Msg;
        }

        public override void Activate()
        {
            base.Activate();

            // SuppressButton sets Interactable to its argument, so false disables the Mode button
            // while co-op is on. Deactivate passes true to enable it again.
            MyMainMenu.Bar.SuppressButton(MenuBarType.Mode, false);

            MenuComands.Instance.ActivateCOOP(MyMainMenu);
        }

        public override void Deactivate()
        {
            base.Deactivate();

            MyMainMenu.Bar.SuppressButton(MenuBarType.Mode, true);

            MenuComands.Instance.DeactivateCOOP(MyMainMenu);
        }
    }
}
