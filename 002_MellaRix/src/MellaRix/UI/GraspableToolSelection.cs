/*
 * Shows one list entry for each object held by the graspable manager, and offers a button that
 * enters an edit mode. Whenever the panel opens or the manager raises its change event, the whole
 * list is torn down and rebuilt from the template item. When there are no entries, a placeholder
 * text replaces the scroll view. The edit button follows the VR-mode flag and is refreshed on
 * enable and on every switch between XR and desktop mode. Entering edit mode turns the manager's
 * editor on, and the confirmation callback given to the menu switcher turns it off again.
 */
using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Localization;
using MellaRix.Tools.Graspable;
using MellaRix.Tools.SelectionTool;
using MellaRix.XRMode;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class GraspableToolSelection : ScreenPage
    {
        public List<GraspableDefaultItem> GraspableComponents = new List<GraspableDefaultItem>();
        public TMP_Text Label;
        public TMP_Text Headline;
        public Button EditorButton;
        public GameObject DefaultItem;
        public Transform GraspableContainer;
        public GameObject ScrollView;
        public GameObject GraspableToolSelectionText;
        public TMP_Text LabelText;

        private void Awake()
        {
            // PagesType is later passed to the menu switcher when edit mode is entered and left.
            PagesType = ScreenPages.GraspableSelection;

            // The edit button is non-interactable in VR mode, and these handlers refresh that
            // whenever the mode switches while the page exists.
            XRManager.Instance.OnSwitchToXRMode += () => { InteractableEditButton(); };
            XRManager.Instance.OnSwitchToDesktopMode += () => { InteractableEditButton(); };
            EditorButton.onClick.AddListener(OnEditor);
            GraspableManager.Instance.ChangeGraspableElement += RefreshGraspableElement;
        }
        private void OnEnable()
        {
            InteractableEditButton();
        }
        private void InteractableEditButton()
        {
            if (UserPermissions.IsVRMode)
            {
                EditorButton.interactable = false;
            }
            else
            {
                EditorButton.interactable = true;
            }
        }
        protected override void InitializeLocal()
        {
            base.InitializeLocal();
        }

        /// <summary>
        /// The component argument is not used; any removal triggers a full rebuild from the
        /// manager's current list.
        /// </summary>
        public void RemoveGraspable(ComponentScript component)
        {
            ChangeGraspableElement();
        }

        void RefreshGraspableElement(ComponentScript component)
        {
            ChangeGraspableElement();
        }
        /// <summary>
        /// Opening rebuilds the list from current data, and closing destroys all items so no old
        /// entries remain while the page is hidden.
        /// </summary>
        protected override void PanelEnable(bool isEnable)
        {
            base.PanelEnable(isEnable);

            if (isEnable)
            {
                ChangeGraspableElement();
            }
            else
            {
                ClearGraspableElement();
            }
        }

        /// <summary>
        /// To clean the stack of GraspableComponents down to the first element
        /// </summary>
        void ClearGraspableElement()
        {
            foreach (GraspableDefaultItem f in GraspableComponents)
            {
                // Items that were already destroyed compare equal to null in Unity and are
                // skipped.
                if (f == null)
                {
                    continue;
                }

                // DestroyImmediate removes the objects at once rather than at the end of the
                // frame, so the old items are gone before the rebuild that follows in the same
                // call.
                DestroyImmediate(f.gameObject);
            }

            // A fresh list replaces the old one, and the placeholder text stays visible until
            // ChangeGraspableElement finds at least one entry.
            GraspableComponents = new List<GraspableDefaultItem>();
            EnableGraspableToolSelectionText();
        }

        private void EnableScrollView()
        {
            ScrollView.SetActive(true);
            GraspableToolSelectionText.SetActive(false);
        }
        private void EnableGraspableToolSelectionText()
        {
            ScrollView.SetActive(false);
            GraspableToolSelectionText.SetActive(true);
        }

        void ChangeGraspableElement()
        {
            ClearGraspableElement();
            // DefaultItem is only a template and stays hidden; each clone made from it is
            // activated.
            DefaultItem.SetActive(false);

            foreach (ComponentScript componentScript in GraspableManager.Instance.GraspableObjects)
            {
                // Null entries in the manager's list produce no item, so the count checked below
                // can be smaller than the manager's count.
                if (componentScript == null)
                {
                    continue;
                }

                CreatDefaultItem(componentScript);
            }

            if (GraspableComponents.Count > 0)
            {
                EnableScrollView();
            }
            else
            {
                EnableGraspableToolSelectionText(); ;
            }
        }
        void CreatDefaultItem(ComponentScript component)
        {
            // Each clone goes under the template's parent, so it becomes a sibling in the same
            // container.
            GameObject componentPanelGameObject = Instantiate(DefaultItem, DefaultItem.transform.parent);
            componentPanelGameObject.SetActive(true);

            GraspableDefaultItem componentPanel = componentPanelGameObject.GetComponent<GraspableDefaultItem>();
            componentPanel.Initialize(this, component);

            GraspableComponents.Add(componentPanel);
        }
        private void OnEditor()
        {
            GraspableManager.Instance.OnEnableEditor(true);
            SelectionToolManager.Instance.UpdateSelection();
            // Selection is refreshed both on entering and on leaving edit mode; FinishEditing runs
            // only through the confirmation callback handed to the menu switcher.
            MenuSwitcher.Instance.EnableEditMode(MyMainMenu, PagesType, LocalizationManager.Instance.Messages.CONFIRMATION_GRASPABLE, () => { FinishEditing(); });

        }
        private void FinishEditing()
        {
            SelectionToolManager.Instance.UpdateSelection();
            MenuSwitcher.Instance.DisableEditMode(MyMainMenu, PagesType);
            GraspableManager.Instance.OnEnableEditor(false);
        }
        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            Headline.text = LocalizationManager.Instance.Messages.H_TOOLS.Msg;
            Label.text = LocalizationManager.Instance.Messages.GRASP_HEADLINE.Msg;
            EditorButton.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.Instance.Messages.B_EDIT.Msg;
        }
    }
}
