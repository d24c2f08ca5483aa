/*
 * Menu page that moves the user from the menu into desktop model editing and back. The edit button
 * turns on the DesktopMovementManager singleton, hides the tools submenu and locks the menu bar.
 * When the page is enabled again while that manager is still active, those three steps are
 * reversed. Otherwise the edit button is interactable only while UserPermissions.IsVRMode is
 * false, and this is rechecked on each XR or desktop mode switch and on enable.
 */
using MellaRix.Localization;
using MellaRix.Tools.DesktopMovement;
using MellaRix.XRMode;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    /// <summary>
    /// Menu screen page for modification activation screen
    /// </summary>
    public class ModificationActivation : ScreenPage
    {
        #region Editor Setup

        [Header("Localization")]

        [SerializeField]
        private TMPro.TMP_Text _headline;

        [SerializeField]
        private TMPro.TMP_Text _label;

        [SerializeField]
        private TMPro.TMP_Text _explanation;

        [SerializeField]
        private TMPro.TMP_Text _backward;

        [SerializeField]
        private TMPro.TMP_Text _forward;

        [Header("Buttons")]

        [SerializeField]
        private Button _edit;

        #endregion

        private void Awake()
        {
            // Both mode events run the same check, so the button follows IsVRMode whichever way
            // the switch goes.
            Singleton<XRManager>.Instance.OnSwitchToXRMode += () => InteractableEditButton();
            Singleton<XRManager>.Instance.OnSwitchToDesktopMode += () => InteractableEditButton();

            _edit.onClick.AddListener(OnEdit);
        }

        /// <summary>
        /// Edit the model
        /// </summary>
        private void OnEdit()
        {
            // OnEnable reads this flag to tell a return from editing apart from a normal opening
            // of the page.
            Singleton<DesktopMovementManager>.Instance.IsActive = true;

            MyMainMenu.Left.ToolsSubMenu.SetActive(false);
            MyMainMenu.Bar.Interactible = false;
        }

        /// <summary>
        /// Interactable or not the edit button
        /// </summary>
        private void InteractableEditButton()
        {
            if(UserPermissions.IsVRMode)
                _edit.interactable = false;
            else
                _edit.interactable = true;
        }

        /// <summary>
        /// On activation reactive menu and active modification
        /// </summary>
        private void OnEnable()
        {
            // An active movement manager means the page is reopening after OnEdit. The edit
            // session ends and the menu comes back, and the button is made interactable here
            // without the VR check.
            if(Singleton<DesktopMovementManager>.Instance.IsActive)
            {
                Singleton<DesktopMovementManager>.Instance.IsActive = false;

                MyMainMenu.Left.ToolsSubMenu.SetActive(true);
                MyMainMenu.Bar.Interactible = true;
                _edit.interactable = true;
            }
            else
            {
                InteractableEditButton();
            }
        }

        /// <summary>
        /// Update the Localization in this page.
        /// Use only localization manger as data source!
        /// </summary>
        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            _headline.text = Singleton<LocalizationManager>.Instance.Messages.H_TOOLS.Msg;
            _label.text = Singleton<LocalizationManager>.Instance.Messages.MODIFY_INSTRUCTION.Msg;
            _explanation.text = Singleton<LocalizationManager>.Instance.Messages.MODIFY_EXPLANATION.Msg;
            _backward.text = Singleton<LocalizationManager>.Instance.Messages.MODIFY_STEP_UNDO.Msg;
            _forward.text = Singleton<LocalizationManager>.Instance.Messages.MODIFY_STEP_REDO.Msg;
            // The label is the first TextMeshProUGUI found on the button itself or on its
            // children.
            _edit.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = Singleton<LocalizationManager>.Instance.Messages.B_EDIT.Msg;
        }
    }
}
