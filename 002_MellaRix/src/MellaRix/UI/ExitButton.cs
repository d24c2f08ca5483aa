/*
 * Toggle bar button for exiting. Activate and Deactivate pass MyMainMenu to
 * MenuComands.ActivateExit and DeactivateExit, and the tooltip shows the localized T_EXIT message.
 */
using MellaRix.Localization;
using UnityEngine;

namespace MellaRix.UI
{
    public class ExitButton : BarButton, IStyleToggle
    {
        public TMPro.TMP_Text ToolTip;

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();

            ToolTip.text = LocalizationManager.Instance.Messages.T_EXIT.Msg;
        }

        public override void Activate()
        {
            base.Activate();

            MenuComands.Instance.ActivateExit(MyMainMenu);
        }

        public override void Deactivate()
        {
            base.Deactivate();

            MenuComands.Instance.DeactivateExit(MyMainMenu);
        }
    }
}
