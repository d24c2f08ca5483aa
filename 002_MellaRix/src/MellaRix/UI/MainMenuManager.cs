using MellaRix.XRMode;
using Photon.Realtime;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MellaRix.Networking;
using MellaRix.Data.Import;
using MellaRix.Tools.Teleport;
using MellaRix.Tools;
using MellaRix.Moduls;
using MellaRix.UI.HandMenu;
using System.Linq;

namespace MellaRix.UI
{
    /// <summary>
    /// Chooses which MainMenu (desktop and/or VR) applies to the current platform and mode, and
    /// makes the VR menu follow the headset.
    /// </summary>
    public class MainMenuManager : Singleton<MainMenuManager>
    {
        #region Vars

        #region Public/Inspector Vars
        [Header("Menus")]
        public MainMenu MainMenuVR;
        public MainMenu MainMenuPC;

        //called when Start() method in MainMenuManager instance was called
        public Action OnSyncMessages = () => { };

        [HideInInspector]
        public bool FunctionalitysBlockedByDuality;
        #endregion

        #region Private/Internal Variables

        //coroutine needed to refresh menu position
        private Coroutine _coroutine;
        //limit that the viewing angle deviates from the menu in order to trigger a menu update
        private float _limit_Angular = 55f;
        //Limit between viewing angle and menu from which value the refresh stops
        private float _break_Angular = .5f;
        //value for interpolation in rotation calculation
        private float _rotation_Speed = 0.025f;
        //limit that the player's position deviates from the menu in order to trigger a menu update
        private float _limit_Position = 0.2f;
        //Limit between current player position and menu from which value the refresh stops  
        private float _break_Position = 0.05f;
        //value for interpolation in position calculation
        private float _movement_Speed = 0.01f;
        //reference for camera so camera rotation is readable
        private Transform _cameraTransform;

        #endregion


        #endregion

        /// <summary>
        /// Returns None when the desktop menu is not in use, for example on Android or when only
        /// the VR menu applies.
        /// </summary>
        private ScreenPages CurrentPage()
        {
            ScreenPages currentPage = GetPCCurrentPage(out MainMenu menuPC);
            if (menuPC == null) return ScreenPages.None;
            return currentPage;
        }

        public bool IsCurrentPage(ScreenPages type)
        {
            return CurrentPage() == type;
        }

        /// <summary>
        /// Indicates whether the teleport tool is active
        /// </summary>
        public bool IsTeleportPointActive
        {
            get
            {
                switch (CurrentPage())
                {
                    case ScreenPages.None:
                        return false;
                    case ScreenPages.TeleportPoints:
                    case ScreenPages.TeleportPointsSelection:
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Indicates whether a work tool is active.
        /// </summary>
        public bool IsWorkActive
        {
            get
            {
                switch (CurrentPage())
                {
                    case ScreenPages.None:
                        return false;
                    case ScreenPages.GeneralToolsWorkPanel:
                    case ScreenPages.ToolsBar:
                        return true;
                }
                return false;
            }
        }

        protected override void Awake()
        {
            base.Awake();

            ///initializes the menus
            MainMenuVR.Initialize();
            // On Android only the VR menu exists, so MainMenuPC is never initialized and must not
            // be touched there.
            if (!UserPermissions.IsAndroid)
                MainMenuPC.Initialize();



            #region subscriptions
            // Every session, permission, import and module change rebuilds the bar so that the
            // buttons match the new state.
            Singleton<WorkPermissionManager>.Instance.OnAdminChanged += () => UpdateMainMenu();
            Singleton<NetworkManager>.Instance.OnJoinSuccessful += () => UpdateMainMenu();
            Singleton<NetworkManager>.Instance.OnJoinFailed += (short x, string y) => UpdateMainMenu();
            Singleton<NetworkManager>.Instance.OnRoomLeft += () => UpdateMainMenu();
            //sets the menu to inactive if the player is not in a session
            Singleton<NetworkManager>.Instance.OnDisconnect += (DisconnectCause x) => UpdateMainMenu();

            //Sets active/deactive after successful import
            Singleton<ModelImportBase>.Instance.OnImportSucceed += (ISceneScript _) => UpdateMainMenu();

            if (!UserPermissions.IsAndroid)
            {
                //switches the position of the menu whe the mode changes
                Singleton<XRManager>.Instance.OnSwitchToXRMode += () => UpdateMainMenu();
                Singleton<XRManager>.Instance.OnSwitchToDesktopMode += () => DeactivateMainMenu();
            }
            //Repositions the menu when a player teleports via the teleport racer
            Singleton<TeleportToolManager>.Instance.OnTeleport += (Vector3 _) => RepositionAfterTeleport();
            Singleton<ModulManager>.Instance.OnModuleChanged += (ModuleElement _) => UpdateMainMenu();
            // Method group rather than a lambda, so this handler can be removed again with -=.
            Singleton<WorkPermissionManager>.Instance.ResetPermission += ResetPCMenu;
            #endregion
        }
        private void Start()
        {
            UpdateMainMenu();
            if (UserPermissions.IsAndroid)
            {
                MainMenuVR.Screen.OpenPage(ScreenPages.WelcomeGreeting);
            }
            else
            {
                // A command-line import replaces the welcome page on desktop.
                bool commandImportFromCommandLine = Singleton<CommandLineManager>.Instance.CheckForCommandLineImport();
                if (!commandImportFromCommandLine) MainMenuPC.Screen.OpenPage(ScreenPages.WelcomeGreeting);
            }

        }

        /// <summary>
        /// Order matters to GetPCCurrentPage: on Android only VR is returned, in Desktop mode only
        /// PC, otherwise both.
        /// </summary>
        public List<MainMenu> GetPossibleMenus()
        {
            var menus = new List<MainMenu>();
            MenuTypes type;

            if (UserPermissions.IsAndroid)
                type = MenuTypes.VR;
            else
            {
                if (Singleton<XRManager>.Instance.CurrentMode == XRManager.Mode.Desktop)
                    type = MenuTypes.PC;
                else
                    type = MenuTypes.Both;
            }

            switch (type)
            {
                case MenuTypes.Both:
                default:

                    menus.Add(MainMenuPC);
                    menus.Add(MainMenuVR);
                    break;

                case MenuTypes.VR:
                    menus.Add(MainMenuVR);
                    break;

                case MenuTypes.PC:
                    menus.Add(MainMenuPC);
                    break;
            }

            return menus;
        }

        //helping method to determine the difference between two angles
        private float DiffAngleY(float yCam, float yMenu)
        {
            float ret = yCam - yMenu;
            if (ret < -180f)
            {
                ret += 360f;
            }
            else if (ret > 180)
            {
                ret -= 360f;
            }
            return ret;
        }

        //checks if the menu has to be repositioned
        private void FixedUpdate()
        {
            if (XRManager.Instance.CurrentMode == XRManager.Mode.XR)
            {
                if (!gameObject.activeSelf) return;

                // Only one follow coroutine runs at a time. The field is reset to null when the
                // menu has caught up.
                if (_coroutine != null) return;

                if (_cameraTransform == null)
                    _cameraTransform = Singleton<MainCamera<VRCamera>>.Instance.transform;

                // The trigger limits (55 degrees, 0.2 m) are wider than the stop limits (0.5
                // degrees, 0.05 m). This hysteresis keeps the menu from jittering around the
                // threshold.
                if (Mathf.Abs(DiffAngleY(_cameraTransform.eulerAngles.y, MainMenuVR.transform.eulerAngles.y)) > _limit_Angular
                    || Mathf.Abs(Vector3.Distance(_cameraTransform.position, MainMenuVR.transform.position)) > _limit_Position)
                {
                    // Started by name, so renaming MoveToNewPosition breaks this silently.
                    _coroutine = StartCoroutine("MoveToNewPosition");
                }
            }
        }

        private void RepositionAfterTeleport()
        {
            if (_cameraTransform == null)
                _cameraTransform = Singleton<MainCamera<VRCamera>>.Instance.transform;

            // A teleport snaps the menu without easing. Only yaw is copied so the menu stays
            // upright.
            MainMenuVR.transform.SetPositionAndRotation(_cameraTransform.position, Quaternion.Euler(0, _cameraTransform.eulerAngles.y, 0));
        }

        //repositions the menu via interpolation of the menu start position to the calculated end position
        private IEnumerator MoveToNewPosition()
        {
            Quaternion from = new Quaternion();
            Quaternion to = new Quaternion();

            // Each frame moves 1% of the remaining distance and turns 2.5% of the remaining yaw,
            // which gives an ease-out. The loop ends only after both stop limits are met.
            while (Vector3.Distance(MainMenuVR.transform.position, _cameraTransform.position) >= _break_Position
                || Mathf.Abs(DiffAngleY(_cameraTransform.eulerAngles.y, MainMenuVR.transform.eulerAngles.y)) >= _break_Angular)
            {
                // Below a camera height of 0.6 the position is not followed, but rotation still
                // is. If the camera stays that low and far away, the loop keeps running.
                if (_cameraTransform.position.y >= .6)
                {
                    MainMenuVR.transform.position = Vector3.Lerp(MainMenuVR.transform.position, _cameraTransform.position, _movement_Speed);
                }

                from.eulerAngles = new Vector3(0f, MainMenuVR.transform.eulerAngles.y, 0f);
                to.eulerAngles = new Vector3(0f, _cameraTransform.eulerAngles.y, 0f);
                MainMenuVR.transform.rotation = Quaternion.Lerp(from, to, _rotation_Speed);

                yield return null;
            }

            _coroutine = null;
        }

        //controls how the main menu will be opened
        public void UpdateMainMenu()
        {
            if (XRManager.Instance.CurrentMode == XRManager.Mode.XR)
            {
                if (HandMenuManager.Instance.IsSubMenusInitialize)
                {
                    var handMenuButton = HandMenuManager.Instance.GetButtonBase(HandMenuTypes.Main, HandMenuButtonTypes.World, out ButtonType t);
                    // The world toggle is re-sent with true only when it is already toggled on, so
                    // that its menu is shown again for the new state.
                    if (t == ButtonType.Toggle && handMenuButton.IsToggled) handMenuButton.OnToggle(true);
                    MainMenuVR.Bar.UpdateMenuBar();
                }
            }
            SetActiveBar();
        }

        private ScreenPages GetPCCurrentPage(out MainMenu menuPC)
        {
            //sets the data for the menu that is active on the pc (if nothing is active, returns none)
            menuPC = null;
            // The last menu whose Type is PC wins. None is returned if no such menu is among the
            // possible ones.
            foreach (var item in GetPossibleMenus())
            {
                if (item.Type == MenuTypes.PC)
                {
                    menuPC = item;
                }
            }

            if (menuPC == null) return ScreenPages.None;
            return menuPC.Screen.CurrentPage;
        }

        //resets the pc menu when the user is no longer permitted to use it
        public void ResetPCMenu()
        {
            ScreenPages currentPage = GetPCCurrentPage(out MainMenu menuPC);
            if (currentPage == ScreenPages.None) return;

            //specifically closes tools pages
            menuPC.Screen.GetPage(currentPage).DeactivePage();

            //to close tool selections that are in the RAM
            foreach (var item in GetPossibleMenus()) item.Screen.ClosePages();
        }

        //controls how the menu bar will open
        private void SetActiveBar()
        {
            // The Android editor case always shows the VR menu object, but with the bar hidden.
            // Without editor rights this requires MenuBarVRPermissions.
            if (UserPermissions.IsAndroid && UserPermissions.IsEditor)
            {
                if (!MainMenuVR.IsActive)
                {
                    MainMenuVR.gameObject.SetActive(true);
                    MainMenuVR.Bar.SetActive(false);
                }
                MainMenuVR.Bar.UpdateMenuBar();
                return;
            }
            if (UserPermissions.IsAndroid)
            {
                if (UserPermissions.MenuBarVRPermissions && !MainMenuVR.IsActive)
                {
                    MainMenuVR.gameObject.SetActive(true);
                    MainMenuVR.Bar.SetActive(false);
                }
                MainMenuVR.Bar.UpdateMenuBar();
                return;
            }
            // On desktop the PC bar is always forced visible, also in VR mode.
            if (!MainMenuPC.Bar.IsActive)
            {
                MainMenuPC.gameObject.SetActive(true);
                MainMenuPC.Bar.SetActive(true);
            }
            MainMenuPC.Bar.UpdateMenuBar();
        }

        //deactivates the hand menu option of the main menu
        public void DeactivateMainMenu()
        {
            if (!HandMenuManager.Instance.IsSubMenusInitialize) return;

            var handMenuButton = HandMenuManager.Instance.GetButtonBase(HandMenuTypes.Main, HandMenuButtonTypes.World, out ButtonType t);
            if (t == ButtonType.Toggle && handMenuButton.IsToggled) handMenuButton.OnToggle(false);
        }

        //active the main menu
        public void ShowMainMenuVR()
        {
            MainMenuVR.Bar.SetActive(true);
            MainMenuVR.Bar.UpdateMenuBar();
        }

        //hides the main menu
        public void HideMainMenuVR()
        {
            MainMenuVR.Bar.SetActive(false);
        }

    }
}
