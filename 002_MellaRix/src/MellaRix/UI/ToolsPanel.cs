/*
 * Shows the tools panel and its Edit button, which opens the ToolsBar page. The button is
 * interactable only outside VR mode. That check runs when the page is enabled and again whenever
 * XRManager switches between XR and desktop mode.
 */
using MellaRix.Localization;
using MellaRix.XRMode;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class ToolsPanel : ScreenPage
    {
        public TMP_Text Headline;

        public TMP_Text Label;
        public Button EditButton;

        public GameObject ToolsPanelText;
        public TMP_Text LabelText;

        void Awake()
        {
            PagesType = ScreenPages.ToolsPanel;
            XRManager.Instance.OnSwitchToXRMode += () => InteractableEditButton();
            XRManager.Instance.OnSwitchToDesktopMode += () => InteractableEditButton();

            EditButton.onClick.AddListener(ActivateEditing);
        }

        private void OnEnable()
        {
            InteractableEditButton();
        }

        private void InteractableEditButton()
        {
            if (UserPermissions.IsVRMode)
            {
                EditButton.interactable = false;
            }
            else
            {
                EditButton.interactable = true;
            }
        }

        private void ActivateEditing()
        {
            // Hides the left tools submenu and locks the main bar before opening the ToolsBar
            // page. ToolsBar.DeactiveMenu undoes both when that page is deactivated.
            MyMainMenu.Left.ToolsSubMenu.SetActive(false);
            MyMainMenu.Bar.Interactible = false;
            MyMainMenu.Screen.OpenPage(ScreenPages.ToolsBar);
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            Headline.text = LocalizationManager.Instance.Messages.H_TOOLS.Msg;

            Label.text = LocalizationManager.Instance.Messages.TOOLS_HEADLINE.Msg;
            LabelText.text = LocalizationManager.Instance.Messages.ToolsPanelText.Msg;
            // The button label is the first TextMeshProUGUI found among its children.
            EditButton.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.Instance.Messages.B_EDIT.Msg;
        }
    }
}
