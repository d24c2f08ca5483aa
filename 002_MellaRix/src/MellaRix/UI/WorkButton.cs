/*
 * Bar button that, after the base press handling, sends a work request through the shared
 * MenuComands instance; its tooltip text follows the localization.
 */
using MellaRix.UI;
using MellaRix.Moduls;
using MellaRix.Configuration;
using TMPro;
using MellaRix.Localization;

namespace MellaRix.UI
{
    public class WorkButton : BarButton, IStyleToggle
    {
        public TMP_Text ToolTip;

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            ToolTip.text = Singleton<LocalizationManager>.Instance.Messages.T_WORK.Msg;
        }

        protected override void Press()
        {
            base.Press();
            Singleton<MenuComands>.Instance.WorkRequest();
        }
    }
}
