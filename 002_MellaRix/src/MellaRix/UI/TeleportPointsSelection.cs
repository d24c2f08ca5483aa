/*
 * Edit page shown while teleport points are being placed. Initialization refreshes the selection,
 * hooks the finish button and hands this page to the pivot button. Finishing tells
 * TeleportToolManager that editing is off, leaves edit mode, reopens the teleport points page and
 * then restores the menus.
 */
using MellaRix.Localization;
using MellaRix.Tools.SelectionTool;
using MellaRix.Tools.Teleport;
using TMPro;
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class TeleportPointsSelection : ScreenPage
    {
        public TMP_Text Headline;
        [SerializeField]
        private Button _finishedButton;

        public TeleportPointPivot Pivot;

        private void Awake()
        {
            PagesType = ScreenPages.TeleportPointsSelection;
        }

        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            SelectionToolManager.Instance.UpdateSelection();
            _finishedButton.onClick.AddListener(OnFinished);

            Pivot.Instantiate(this);
        }

        private void OnFinished()
        {
            TeleportToolManager.Instance.OnEditTeleportPoint(false);

            // Edit mode ends before the teleport points page opens and before the menus are
            // re-enabled below.
            MenuSwitcher.Instance.DisableEditMode(MyMainMenu, PagesType);

            MyMainMenu.Screen.OpenPage(ScreenPages.TeleportPoints);
            DeactiveMenu();
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            Pivot.UpdateLocalization();

            Headline.text = LocalizationManager.Instance.Messages.CONFIRMATION_VIEWPOINT.Msg;
        }

        /// <summary>
        /// Undoes TeleportPointsUI.ActivateEditing by showing the tools submenu and making the bar
        /// interactable again. It also allows switching and refreshes the selection.
        /// </summary>
        private void DeactiveMenu()
        {
            MyMainMenu.Left.SetActive(true);
            MyMainMenu.Bar.SetActive(true);

            MyMainMenu.Left.ToolsSubMenu.SetActive(true);
            MyMainMenu.Bar.SwitchAllowed = true;
            MyMainMenu.Bar.Interactible = true;

            SelectionToolManager.Instance.UpdateSelection();
        }
    }
}
