/*
 * Page that lists the teleport points of TeleportToolManager as rows cloned from a template, or
 * shows a placeholder text when there are none. The list is rebuilt from scratch when the panel is
 * enabled, when the manager reports a changed point, or when RemoveTeleportPoints is called.
 * Disabling the panel destroys the rows. The editor button starts editing, locks the menus and
 * opens TeleportPointsSelection, which restores them when finished.
 */
using MellaRix.Localization;
using MellaRix.Tools.Teleport;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class TeleportPointsUI : ScreenPage
    {
        public TMP_Text Label;
        public TMP_Text Headline;
        public Button EditorButton;

        public GameObject DefaultItem;
        public Transform TeleportPointsContainer;
        public GameObject ScrollView;
        public GameObject TeleportPointsText;
        public TMP_Text LabelText;
        
        /// <summary>
        /// Holds only the cloned rows, never the template, and is replaced with an empty list on
        /// every clear.
        /// </summary>
        public List<TeleportPointDefaultItem> TeleportPointItem = new List<TeleportPointDefaultItem>();

        private void Awake()
        {
            PagesType = ScreenPages.TeleportPoints;
        }

        protected override void InitializeLocal()
        {
            base.InitializeLocal();

            EditorButton.onClick.AddListener(OnEditor);
            // Any change reported by the manager rebuilds the whole list, whatever point id it
            // carries.
            TeleportToolManager.Instance.ChangeTeleportPoint += RefreshTeleportPoints;
        }

        /// <summary>
        /// Rebuilds the whole list from the manager's current points.
        /// </summary>
        public void RemoveTeleportPoints(PointTeleport point)
        {
            ChangeTeleportPoints();
        }

        private void RefreshTeleportPoints(System.Guid pointID)
        {
            ChangeTeleportPoints();
        }

        protected override void PanelEnable(bool isEnable)
        {
            base.PanelEnable(isEnable);
            if (isEnable)
                ChangeTeleportPoints();
            else ClearTeleportPoints();
        }

        private void ClearTeleportPoints()
        {
            foreach (TeleportPointDefaultItem point in TeleportPointItem)
            {
                // Unity's overloaded equality treats rows destroyed elsewhere as null, so they are
                // skipped instead of being destroyed twice.
                if(point != null)
                    DestroyImmediate(point.gameObject);
            }
            
            TeleportPointItem = new List<TeleportPointDefaultItem>();

            // Clearing always switches to the placeholder text. ChangeTeleportPoints switches back
            // to the scroll view when it creates at least one row.
            EnableTeleportPointsText();
        }

        private void EnableScrollView()
        {
            ScrollView.SetActive(true);
            TeleportPointsText.SetActive(false);
        }

        private void EnableTeleportPointsText()
        {
            ScrollView.SetActive(false);
            TeleportPointsText.SetActive(true);
        }

        private void ChangeTeleportPoints()
        {
            ClearTeleportPoints();

            // The template stays inactive so it never appears as a row, and each clone is
            // activated in CreatDefaultItem.
            DefaultItem.SetActive(false);
            foreach (PointTeleport point in TeleportToolManager.Instance.TeleportPoints)
            {
                CreatDefaultItem(point);
            }

            if (TeleportPointItem.Count > 0)
            {
                EnableScrollView();
            }
            else
            {
                EnableTeleportPointsText();
            }
        }

        private void CreatDefaultItem(PointTeleport teleportPoint)
        {
            // The clone goes under the template's parent, so rows and template share one
            // container.
            var point = Instantiate(DefaultItem, DefaultItem.transform.parent);
            point.SetActive(true);
            TeleportPointDefaultItem teleportPointButtons = point.GetComponent<TeleportPointDefaultItem>();
            teleportPointButtons.Initialize(this, teleportPoint);
            TeleportPointItem.Add(teleportPointButtons);
        }

        private void OnEditor()
        {
            // Editing is announced to the manager before the menus are locked and the pages
            // change.
            TeleportToolManager.Instance.OnEditTeleportPoint.Invoke(true);

            ActivateEditing();
            MyMainMenu.Screen.OpenPage(ScreenPages.TeleportPointsSelection);
        }

        private void ActivateEditing()
        {
            // Hides the tools submenu and makes the bar non-interactive;
            // TeleportPointsSelection.DeactiveMenu undoes both.
            MyMainMenu.Left.ToolsSubMenu.SetActive(false);
            MyMainMenu.Bar.Interactible = false;
            MyMainMenu.Screen.OpenPage(ScreenPages.ToolsBar);
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            Headline.text = LocalizationManager.Instance.Messages.H_TOOLS.Msg;
            Label.text = LocalizationManager.Instance.Messages.SPOTS_HEADLINE.Msg;
            // The button label is looked up as the first TextMeshProUGUI child on every update.
            EditorButton.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = LocalizationManager.Instance.Messages.B_EDIT.Msg;

        }
    }
}
