/*
 * Singleton that coordinates the hand menu through the sibling components it initializes in Start:
 * button permissions, navigation, commands and localization, plus a HandMenuPermission on the
 * HandMenuModuls child. Sub-menus arrive as a dictionary through OnMenuCreating, which stores it
 * and opens Main. OnOpenMenu keeps _currentMenu in step, so lookups such as GetCurentMenu depend
 * on the dictionary, the tracked type and the initialized flag. DestroyMenu empties the
 * dictionary, and switching to desktop mode resets the menu.
 */
using System;
using System.Collections.Generic;
using MellaRix.Tools.Teleport;
using MellaRix.UI.HandMenu;
using MellaRix.XRMode;
using UnityEngine;

namespace MellaRix.UI
{
    [RequireComponent(typeof(HandMenuButtonPermission))]
    [RequireComponent(typeof(HandMenuNavigation))]
    [RequireComponent(typeof(HandMenuCommand))]
    [RequireComponent(typeof(HandMenuLocalization))]
    public class HandMenuManager : Singleton<HandMenuManager>
    {
        private HandMenuNavigation _handMenuNavigation;
        private HandMenuCommand _handMenuCommand;
        private HandMenuPermission _handMenuPermission;
        private HandMenuModuls _menuContainer;
        private HandMenuButtonPermission _handMenuButtonPermission;
        private bool _isSubMenusInitialize;
        private HandMenuLocalization _handMenuLocalization;

        public Action OnButtonSuppress = () => { };
        public Action OnButtonSuppressReleased = () => { };

        private HandMenuTypes _currentMenu = HandMenuTypes.Main;

        public Action<Dictionary<HandMenuTypes, HandMenuScript>> OnMenuCreating = x => { };
        public Action<HandMenuTypes> OnOpenMenu = x => { };

        private Dictionary<HandMenuTypes, HandMenuScript> _menus = new Dictionary<HandMenuTypes, HandMenuScript>();

        /// <summary>
        /// Reads _menuContainer directly, so it depends on the HandMenuModuls getter having filled
        /// it first, which Start does.
        /// </summary>
        public bool IsVisible
        {
            get { return _menuContainer.gameObject.activeSelf; }
        }

        public HandMenuLocalization HandMenuLocalization
        {
            get { return _handMenuLocalization; }
            protected set { }
        }

        public HandMenuButtonPermission HandMenuButtonPermission
        {
            get { return _handMenuButtonPermission; }
            protected set { }
        }

        /// <summary>
        /// Looks for the container among the children, inactive ones included, on first access and
        /// caches it.
        /// </summary>
        public HandMenuModuls HandMenuModuls
        {
            get
            {
                if (_menuContainer == null)
                    _menuContainer = GetComponentInChildren<HandMenuModuls>(true);
                return _menuContainer;
            }
        }

        public bool IsSubMenusInitialize
        {
            get { return _isSubMenusInitialize; }
            protected set { }
        }

        /// <summary>
        /// Both subscriptions are made before Start, so any OnOpenMenu or OnMenuCreating raised
        /// during Start's initialization is already tracked.
        /// </summary>
        private new void Awake()
        {
            base.Awake();
            _isSubMenusInitialize = false;
            OnOpenMenu += x => _currentMenu = x;
            OnMenuCreating += MenuCreating;
        }

        /// <summary>
        /// The order matters where objects are passed on. HandMenuModuls is resolved for navigation
        /// before HandMenuPermission is read from it, and Initialize runs last, after every
        /// component field is set.
        /// </summary>
        private void Start()
        {
            _handMenuButtonPermission = GetComponent<HandMenuButtonPermission>();
            _handMenuButtonPermission.Initialize(this);
            _handMenuNavigation = GetComponent<HandMenuNavigation>();
            _handMenuNavigation.Initialize(this, HandMenuModuls);
            _handMenuCommand = GetComponent<HandMenuCommand>();
            _handMenuCommand.Initialize(this);
            _handMenuPermission = HandMenuModuls.GetComponent<HandMenuPermission>();
            _handMenuPermission.OnDestroyMenu += DestroyMenu;
            _handMenuLocalization = GetComponent<HandMenuLocalization>();
            XRManager.Instance.OnSwitchToDesktopMode += ResetHandMenu;
            Initialize();
        }

        private void Initialize()
        {
            InitializeSubMenus();
            // Reopens _currentMenu, which is Main unless an OnOpenMenu raised during
            // initialization changed it.
            OnOpenMenu.Invoke(_currentMenu);
        }

        /// <summary>
        /// Turns the teleport tool off before the command component resets the menu.
        /// </summary>
        public void ResetHandMenu()
        {
            if (TeleportToolManager.Instance.Enabled)
                TeleportToolManager.Instance.Enabled = false;

            _handMenuCommand.ResetHandMenu();
        }

        /// <summary>
        /// _menus starts empty here, and only MenuCreating, through OnMenuCreating, replaces it
        /// with a filled dictionary. The flag becomes true only after the permission component's
        /// Initialize returns.
        /// </summary>
        private void InitializeSubMenus()
        {
            _isSubMenusInitialize = false;
            _menus = new Dictionary<HandMenuTypes, HandMenuScript>();
            _handMenuPermission.Initialize(this, _handMenuCommand);
            if (_menus == null)
            {
                Debug.LogError("No menu found");
                return;
            }
            _isSubMenusInitialize = true;
        }

        private void MenuCreating(Dictionary<HandMenuTypes, HandMenuScript> handMenus)
        {
            _menus = handMenus;
            OnOpenMenu.Invoke(HandMenuTypes.Main);
        }

        private void DestroyMenu()
        {
            _menus = new Dictionary<HandMenuTypes, HandMenuScript>();
        }

        /// <summary>
        /// Returns false before sub-menu initialization or when the current type has no entry.
        /// </summary>
        public bool IsCurrentMenu(HandMenuTypes menuType)
        {
            if (GetCurentMenu() == null)
                return false;

            return GetCurentMenu().MenuType == menuType;
        }

        public HandMenuScript GetCurentMenu()
        {
            if (!_isSubMenusInitialize)
                return null;

            return GetSubMenu(_currentMenu);
        }

        public HandMenuScript GetSubMenu(HandMenuTypes subMenuType)
        {
            if (!_menus.ContainsKey(subMenuType))
            {
                Debug.LogError("The current hand menu does not contain a menu of type = " + subMenuType.ToString());
                return null;
            }
            return _menus[subMenuType];
        }

        /// <summary>
        /// Assumes menuType is registered, because GetSubMenu returns null otherwise. switchType
        /// comes from the sub-menu's own lookup.
        /// </summary>
        public HandMenuButtonBase GetButtonBase(HandMenuTypes menuType, HandMenuButtonTypes buttonType, out ButtonType switchType)
        {
            return GetSubMenu(menuType).GetButtonBase(buttonType, out switchType);
        }

        /// <summary>
        /// Unlike GetSubMenu, this returns false without logging when the dictionary is empty or
        /// has no entry for menuType.
        /// </summary>
        public bool IsHandMenuButtonExist(HandMenuTypes menuType, HandMenuButtonTypes buttonType)
        {
            if (_menus.Count == 0)
                return false;

            if (!_menus.ContainsKey(menuType))
                return false;

            return _menus[menuType].IsButtonExist(buttonType);
        }
    }
}
