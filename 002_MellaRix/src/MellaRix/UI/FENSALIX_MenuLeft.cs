/*
 * Provides the left menu and its switchable submenus. MenuLeft.Initialize gathers every
 * LeftSubMenu below it, registers one per type and chains each into its OnActive broadcast before
 * initializing it. A submenu asks to open or close through SetActive, which goes to
 * MenuLeft.LeftSubMenuActive. That method broadcasts the chosen type, or None when closing, to all
 * registered submenus, and each one shows itself only if the type matches its own. Becoming
 * visible replays a click on the submenu's remembered button, which reopens its last page.
 */
using MellaRix.UI;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.UI
{
    public abstract class LeftSubMenu : MonoBehaviour
    {
        /// <summary>
        /// Starts as an empty lambda so Invoke works before any handler is added.
        /// </summary>
        public System.Action<LeftSubMenuType> OnActive = (LeftSubMenuType x) => { };
        public LeftSubMenuType LeftSubMenuType;
        private MainMenu _myMainMenu;

        /// <summary>
        /// Both colors share the same RGB; the inactive one only lowers alpha to fade disabled
        /// buttons.
        /// </summary>
        public Color ActiveColor = new Color(0.254902f, 0.2352941f, 0.2196078f, 1f);
        public Color InactiveColor = new Color(0.254902f, 0.2352941f, 0.2196078f, 0.3058824f);

        [SerializeField] protected GameObject _selectionPrefab;
        [SerializeField] protected GameObject _activeSelection;

        protected UnityEngine.UI.Button _activeButton;

        protected MainMenu MyMainMenu
        {
            get
            {
                // Looked up once from the parents and cached; Unity's null check also repeats the
                // lookup if the cached object was destroyed.
                if (_myMainMenu == null)
                    _myMainMenu = GetComponentInParent<MainMenu>();
                return _myMainMenu;
            }
        }
    
        private MenuLeft _menuLeft;

        public void Initialize(MenuLeft menuLeft)
        {
            _menuLeft = menuLeft;
            // Subclasses set _activeButton in Instantiate, and it must exist before the first
            // activation broadcast because SetSubMenuActive clicks it.
            OnActive += SetSubMenuActive;
            Instantiate();
        }

        private void SetSubMenuActive(LeftSubMenuType type)
        {
            bool isActive = type == LeftSubMenuType;
            // Acts only on a real change, so repeated broadcasts of the same type do not re-click
            // the active button.
            if (gameObject.activeSelf != isActive)
            {
                gameObject.SetActive(isActive);

                if (isActive)
                    _activeButton.onClick.Invoke();

                UpdateLocalization();
            }
        }
    
        protected virtual void Instantiate()
        {
        
        }
    
        protected void SwitchSelection(UnityEngine.UI.Button button)
        {
            _activeSelection.transform.SetParent(button.transform);
            _activeSelection.transform.SetPositionAndRotation(button.transform.position, button.transform.rotation);
            _activeButton = button;
        }

        public void SetPageByButtonActive(MenuBarType typeButton, bool value)
        {
            SetBarButtonActive(typeButton, value);
        }

        public void SetPageActive(ScreenPages typePage, bool value)
        {
            MyMainMenu.OnScreenPageChanged.Invoke(MainMenuType.Left,typePage, value);
            SetActive(value);
        }
    
        public void SetBarButtonActive(MenuBarType type, bool value)
        {
            MyMainMenu.OnScreenPageByButtonChanged.Invoke(MainMenuType.Left, type, value);
            SetActive(value);
        }

        public void SetActive(bool value)
        {
            // Does nothing when already in the requested state; otherwise the request goes through
            // MenuLeft, so every other submenu is hidden in the same broadcast.
            if (gameObject.activeSelf == value)
                return;

            _menuLeft.LeftSubMenuActive(LeftSubMenuType, value);
        }

        protected virtual void SetInteractible(bool value, UnityEngine.UI.Button button)
        {
            button.interactable = value;

            if (value)
            {
                // Takes the second Image in the button hierarchy (the search covers the button's
                // own object first, plus inactive children), so each button needs at least two
                // Images.
                button.GetComponentsInChildren<UnityEngine.UI.Image>(true)[1].color = ActiveColor;
                button.GetComponentInChildren<TMPro.TMP_Text>(true).color = ActiveColor;
            }
            else
            {
                button.GetComponentsInChildren<UnityEngine.UI.Image>(true)[1].color = InactiveColor;
                button.GetComponentInChildren<TMPro.TMP_Text>(true).color = InactiveColor;
            }
        }

        protected abstract void UpdateLocalization();
    }


    public class MenuLeft : MenuComponent
    {
        public System.Action<LeftSubMenuType> OnActive = (LeftSubMenuType x) => { };
        public SettingsSubMenu SettingsSubMenu => GetLeftSubMenu(LeftSubMenuType.SettingsSubMenu) as SettingsSubMenu;
        public ToolsSubMenu ToolsSubMenu => GetLeftSubMenu(LeftSubMenuType.ToolsSubMenu) as ToolsSubMenu;
        public DataSubMenu DataSubMenu => GetLeftSubMenu(LeftSubMenuType.DataSubMenu) as DataSubMenu;

        private Dictionary<LeftSubMenuType, LeftSubMenu> _leftSubMenus = new Dictionary<LeftSubMenuType, LeftSubMenu>();
    
        public override void Initialize(MainMenu myMainMenu)
        {
            base.Initialize(myMainMenu);

            LeftSubMenu[] subMenus = GetComponentsInChildren<LeftSubMenu>(true);

            for (int i = 0; i < subMenus.Length; i++)
            {
                LeftSubMenu menu = subMenus[i];

                // The tools submenu is left unregistered in a Left-type main menu, so the
                // ToolsSubMenu property returns null there.
                if (menu.LeftSubMenuType == LeftSubMenuType.ToolsSubMenu && myMainMenu.Type == MenuTypes.Left)
                    continue;

                // The first submenu found for a type wins; later duplicates are logged and
                // skipped.
                if (_leftSubMenus.ContainsKey(menu.LeftSubMenuType))
                {
                    CCLogger.LogError("A menu of the same type already exists.");
                    continue;
                }

                // menu is declared inside the loop, so each lambda forwards to its own submenu.
                OnActive += (LeftSubMenuType x) => { menu.OnActive.Invoke(x); };

                _leftSubMenus.Add(menu.LeftSubMenuType, menu);
                menu.Initialize(this);
            }
        }

        public LeftSubMenu GetLeftSubMenu(LeftSubMenuType menuType)
        {
            if(_leftSubMenus.ContainsKey(menuType))
                return _leftSubMenus[menuType];

            return null;
        }

        protected override void DisableActiveTools()
        {
            base.DisableActiveTools();

            // Only the visible submenu gets past SetActive's early return; its false request
            // broadcasts None, closing the pages and hiding all submenus.
            foreach (var menu in _leftSubMenus)
            {
                menu.Value.SetActive(false);
            }
        }
        
        public void LeftSubMenuActive(LeftSubMenuType leftSubMenuType, bool value)
        {
            // Closing maps to None, which no submenu matches, so all of them hide; e.g. closing
            // Data closes the screen pages and then broadcasts None.
            if(!value)
            {
                leftSubMenuType = LeftSubMenuType.None;
                MyMainMenu.Screen.ClosePages();
            }
            OnActive.Invoke(leftSubMenuType);
        }
    }
}
