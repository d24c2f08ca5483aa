using MellaRix.Localization;
using TMPro;
using UnityEngine;

namespace MellaRix.UI
{
    /// <summary>
    /// Press-style bar button that opens the knowledge base through UserPermissions and shows the
    /// localized T_KNOWLEDGEBASE tooltip. Press runs only when Style is Normal.
    /// </summary>
    public class InfoButton : BarButton, IStyleButton, ILocalization
    {
        [Header("Localization Element")]
        public TMP_Text ToolTip_KnowledgeBase;

        protected override void Press()
        {
            base.Press();

            UserPermissions.OpenKnowledgeBase();
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();

            ToolTip_KnowledgeBase.text = LocalizationManager.Instance.Messages.T_KNOWLEDGEBASE.Msg;
        }
    }
}
