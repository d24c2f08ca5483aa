/*
 * Holds the desktop menu bar's buttons, keyed by MenuBarType, and keeps at most one toggle-style
 * button active. Initialize registers the child BarButtons. A toggle button's click reaches
 * SwitchContent, which untoggles the previous button and places a highlight instance of
 * _prefabSelection under the new one. UpdateMenuBar, run on admin and XR-mode changes, shows each
 * button according to UserPermissions and resizes the bar to fit the visible buttons. Enabling or
 * disabling the bar reactivates or deactivates the active button's content without changing its
 * toggle state.
 */
using MellaRix.Tools;
using MellaRix.XRMode;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.UI
{
    public class MenuBar : MenuComponent
    {
        public GameObject _prefabSelection;
        private GameObject _activeSelection;

        /// <summary>
        /// Setting this pushes the value to every registered button. Exit buttons stay interactable
        /// anyway, through BarButton.Interactable.
        /// </summary>
        public bool Interactible
        {
            get
            {
                return _interactible;
            }
            set
            {
                foreach (BarButton button in _buttonListComplete)
                {
                    button.Interactable = value;
                }
                _interactible = value;
            }
        }
         private bool _interactible = true;

        /// <summary>
        /// Affects only toggle-style buttons; normal buttons keep their interactable state.
        /// </summary>
        public bool SwitchAllowed
        {
            get
            {
                return _switchAllowed;
            }
            set
            {
                foreach (BarButton button in _buttonListSwitch)
                {
                    button.Interactable = value;
                }
                _switchAllowed = value;
            }
        }
        private List<BarButton> _buttonListSwitch = new List<BarButton>();
        private List<BarButton> _buttonListComplete = new List<BarButton>();

        private Dictionary<MenuBarType, BarButton> _menuBarButtons = new Dictionary<MenuBarType, BarButton>();

        private BarButton _activeButton = null;

        private bool _switchAllowed = true;

        public BarButton ActiveButton
        {
            get { return _activeButton; }
        }

        public DataButton Data
        {
            get { return GetButton(MenuBarType.Data) as DataButton; }
        }

        public WorkButton Work
        {
            get { return GetButton(MenuBarType.Work) as WorkButton; }
        }

        public CoopButton Coop
        {
            get { return GetButton(MenuBarType.Coop) as CoopButton; }
        }

        public ToolsButton Tool
        {
            get { return GetButton(MenuBarType.Tools) as ToolsButton; }
        }

        public MuteButton Mute
        {
            get { return GetButton(MenuBarType.Mute) as MuteButton; }
        }

        public ModeButton Mode
        {
            get { return GetButton(MenuBarType.Mode) as ModeButton; }
        }

        public InfoButton Info
        {
            get { return GetButton(MenuBarType.Info) as InfoButton; }
        }

        public SettingsButton Settings
        {
            get { return GetButton(MenuBarType.Settings) as SettingsButton; }
        }

        public ExitButton Exit
        {
            get { return GetButton(MenuBarType.Exit) as ExitButton; }
        }

        /// <summary>
        /// The active button stays recorded while the bar is disabled, so enabling the bar again
        /// restores its content.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            if (_activeButton != null)
                _activeButton.Activate();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if (_activeButton != null)
                _activeButton.Deactivate();
        }

        public override void Initialize(MainMenu myMainMenu)
        {
            base.Initialize(myMainMenu);

            WorkPermissionManager.Instance.OnAdminChanged += UpdateMenuBar;
            XRManager.Instance.OnSwitchToDesktopMode += UpdateMenuBar;
            XRManager.Instance.OnSwitchToXRMode += UpdateMenuBar;

            // Inactive children are included. The first button found for each MenuBarType is kept,
            // and later duplicates are neither registered nor initialized.
            foreach (var barButton in this.GetComponentsInChildren<BarButton>(true))//Holt sich die Knöpfe aller ChildObjects
            {
                if (!_menuBarButtons.ContainsKey(barButton.ButtonType))
                {
                    _menuBarButtons.Add(barButton.ButtonType, barButton);
                    barButton.Initialize(myMainMenu);
                    _buttonListComplete.Add(barButton);
                    if (barButton.Style == ButtonStyles.Toggle)
                        _buttonListSwitch.Add(barButton);
                }
            }
            // XR menus still register their buttons but hide the bar.
            if (MyMainMenu.Type == MenuTypes.XR)
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Interactable takes the suppress value as it is given, so false disables the button. The
        /// type must be registered, because GetButton returns null otherwise.
        /// </summary>
        public void SuppressButton(MenuBarType buttonType, bool suppress)
        {
            GetButton(buttonType).Interactable = suppress;
        }

        private BarButton GetButton(MenuBarType buttonType)
        {
            if (_menuBarButtons.ContainsKey(buttonType))
            {
                return _menuBarButtons[buttonType];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// With no argument, untoggles whichever button is active; with an argument, does so only
        /// if that button is the active one. Toggling the active button makes SwitchContent see
        /// caller == old and only remove the highlight.
        /// </summary>
        public void DeactivateActiveButton(BarButton specialButton = null)
        {
            if (_activeButton != null)
            {
                if (specialButton == null)
                {
                    _activeButton.ToggleButtonFunctionality();
                }
                else if (specialButton == _activeButton)
                {
                    specialButton.ToggleButtonFunctionality();
                }
            }
        }

        /// <summary>
        /// Called from ToggleButtonFunctionality before the caller flips its own toggle. Example:
        /// with Data active, clicking Work destroys the highlight, calls DeactivatedByOtherToggle
        /// on Data and places a new highlight on Work. Clicking Data again while it is active only
        /// destroys the highlight and clears _activeButton.
        /// </summary>
        public void SwitchContent(BarButton caller)
        {
            bool closeContent = false;
            if (_activeButton != null)
            {
                BarButton old = _activeButton;
                Destroy(_activeSelection);
                _activeSelection = null;
                _activeButton = null;

                if (caller == old)
                {
                    closeContent = true;
                }
                else
                {
                    old.DeactivatedByOtherToggle();
                }
            }

            if (!closeContent)
            {
                // The highlight is reparented under the caller at sibling index 0, so it draws
                // behind the button's other children, centred at the button's origin.
                _activeSelection = Instantiate(_prefabSelection, gameObject.transform, false);
                _activeSelection.transform.SetParent(caller.transform);
                _activeSelection.transform.SetSiblingIndex(0);
                _activeSelection.transform.localPosition = Vector3.zero;
                _activeButton = caller;

                //set material to none to remove desktop mask
                if (MyMainMenu.Type == MenuTypes.PC)
                {
                    foreach (var img in _activeSelection.GetComponentsInChildren<UnityEngine.UI.Image>(true))
                    {
                        img.material = null;
                    }
                }
            }
        }
        public void UpdateMenuBar()
        {
            // Skipped while the bar is inactive or disabled, which includes XR menus that hid it
            // in Initialize.
            if (!isActiveAndEnabled)
                return;

            foreach (var barButton in _menuBarButtons)
            {
                bool buttonLock = UserPermissions.MenuBarButtonPermissions(MyMainMenu, barButton.Key);
                barButton.Value.SetActive(buttonLock);
            }

            ResizeMenuBar();
        }

        /// <summary>
        /// Width is 80 plus 75 for each active button; with five visible buttons, 80 + 5 × 75 =
        /// 455. The height is kept.
        /// </summary>
        private void ResizeMenuBar()
        {
            float buttonSize = 75;
            float spacingRight = 80;
            float toolbarWidth = 0;

            foreach (BarButton button in _buttonListComplete)
            {
                if (button.gameObject.activeSelf == true)
                    toolbarWidth += buttonSize;
            }

            var rectTransform = (RectTransform)transform;
            rectTransform.sizeDelta = new Vector2(spacingRight + toolbarWidth, rectTransform.rect.height);
        }
    }
}
