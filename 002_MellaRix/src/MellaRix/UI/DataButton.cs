/*
 * Toggle bar button for file data. Activate and Deactivate pass MyMainMenu to
 * MenuComands.ActivateData and DeactivateData, and the tooltip shows the localized T_FILE message.
 */
using MellaRix.Localization;
using UnityEngine;

namespace MellaRix.UI
{
    public class DataButton : BarButton, IStyleToggle
    {
        public TMPro.TMP_Text ToolTip;

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();

            ToolTip.text = LocalizationManager.Instance.Messages.T_FILE.Msg;
        }

        public override void Activate()
        {
            base.Activate();

            MenuComands.Instance.ActivateData(MyMainMenu);
        }

        public override void Deactivate()
        {
            base.Deactivate();

            MenuComands.Instance.DeactivateData(MyMainMenu);
        }
    }
}
