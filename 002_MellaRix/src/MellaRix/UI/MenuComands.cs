/*
 * Singleton command handlers called by menu buttons: exit confirmation, entering and leaving a
 * co-op session, and the settings and data bar buttons. Most commands take the MainMenu they act
 * on, so one handler serves both the PC and the VR menu. The SA variants always target the VR menu
 * held by MainMenuManager. Start subscribes to network and file events and forwards join results
 * and file answers to MenuSwitcher. A failed room creation resets the co-op UI and, on Android,
 * leaves co-op. The selected file list is kept here so other code can read and replace it.
 */
using System;
using System.Collections.Generic;
using MellaRix.Networking;
using MellaRix.Localization;
using MellaRix.Networking.NetworkFile;
using MellaRix.Tools.Teleport;
using MellaRix.UI.HandMenu;
using MellaRix.Tools;

namespace MellaRix.UI
{
    public class MenuComands : Singleton<MenuComands>
    {
        #region Initialization
        public void Initialize()
        { }
        //microphone mute button
        public void MicrophoneState(bool micEnable)
        {
        }
        #endregion

        #region WorkRequestManipulation
        public void DenyWorkRequest()
        {
        }

        public void WorkRequest()
        {
            // Only the master sends a work request; for anyone else the call does nothing.
            if (UserPermissions.IsMaster)
            {
                Singleton<WorkPermissionManager>.Instance.SendWorkRequest();
            }
        }
        #endregion


        #region Exit
        public void ActivateExit(MainMenu myMainMenu)
        {
            // Opens a confirmation page whose confirm callback runs ConfirmExit and whose decline
            // callback runs DeclineExit, both bound to the same menu.
            myMainMenu.Screen.OpenPage(Singleton<LocalizationManager>.Instance.Messages.H_EXIT, Singleton<LocalizationManager>.Instance.Messages.EXIT_MELLARIX, PageStyle.Confirmation, false, () => ConfirmExit(myMainMenu), () => DeclineExit(myMainMenu), ClosingFunctionType.Decline);
        }

        public void DeactivateExit(MainMenu myMainMenu)
        {
            DeclineExit(myMainMenu);
        }

        private void DeclineExit(MainMenu myMainMenu)
        {
            myMainMenu.Screen.ClosePages();
        }

        private void ConfirmExit(MainMenu myMainMenu)
        {
            // On non-Android builds a goodbye information page is opened before the exit request;
            // on Android the exit is requested directly.
            if (!UserPermissions.IsAndroid)
            {
                myMainMenu.Screen.OpenPage(Singleton<LocalizationManager>.Instance.Messages.H_EXIT, Singleton<LocalizationManager>.Instance.Messages.EXIT_GOODBYE, PageStyle.Information, false, null, null, ClosingFunctionType.Decline);
            }
            Singleton<ApplicationManager>.Instance.ExitMellaRix();
        }
        #endregion

        #region Cooperation

        public void Start()
        {
            // Subscribes in Start, so the network and file managers must already exist by then.
            Singleton<NetworkManager>.Instance.OnRoomCreationFailed += OnRoomCreationFailed;
            Singleton<NetworkManager>.Instance.OnJoinFailed += SessionJoinFailed;
            Singleton<NetworkManager>.Instance.OnJoinSuccessful += SessionJoinedSuccessfully;
            Singleton<FileManager>.Instance.OnFileReceived += ReactToFileResponse;
        }

        public void ActivateCOOPSA()
        {
            // For callers with no menu reference; they always act on the VR menu.
            ActivateCOOP(Singleton<MainMenuManager>.Instance.MainMenuVR);
        }

        public void DeactivateCOOPSA()
        {
            DeactivateCOOP(Singleton<MainMenuManager>.Instance.MainMenuVR);
        }

        public void ActivateCOOP(MainMenu myMainMenu)
        {
            // Returns early when the co-op start page is already open, so networking is not
            // enabled a second time.
            if (myMainMenu.Screen.CurrentPage == ScreenPages.CoopSessionStart) return;

            //holt sich die raumfindung oder raumerstellung ins RAM
            Singleton<CoopManager>.Instance.EnableNetworkConnecting();
            myMainMenu.Screen.OpenPage(ScreenPages.CoopSessionStart);
        }

        public void DeactivateCOOP(MainMenu myMainMenu)
        {
            //setzt room failed button falls es gerade aus ist
            if (myMainMenu.Screen.CurrentPage == ScreenPages.CoopSessionStart)
            {
                // Resets the co-op bar only while its start page is the current page.
                Singleton<CoopUIManager>.Instance.DeactivateBar();
            }

            //verlaesst den raum wenns einen aktuellen raums
            if (UserPermissions.EnterOfflineRoom())
                Singleton<CoopManager>.Instance.EnterOfflineRoom();
            //schliesst die seiten
            myMainMenu.Screen.ClosePages();


            UserMenuSuppress.MenuIsNotSuppressedBy(MenuSuppressType.CoopSession);
        }

        //displayed dass der raum aufbauen fehlgeschlagen ist
        private void OnRoomCreationFailed(short arg1, string arg2)
        {
            UnityEngine.Debug.Log("OnRoomCreationFailed");
            // Every failure resets the co-op UI; only Android additionally closes co-op through
            // the VR menu.
            Singleton<CoopUIManager>.Instance.RoomFailed();

            if (UserPermissions.IsAndroid)
            {
                DeactivateCOOPSA();
            }

        }

        //alert dass ich nicht connecten kann
        private void SessionJoinFailed(short errorCode, string message)
        {
            Singleton<MenuSwitcher>.Instance.JoinFailedMenu(errorCode, message);
        }

        //wenn man sich erfolgreich join
        private void SessionJoinedSuccessfully()
        {
            Singleton<MenuSwitcher>.Instance.SessionJoinedMenu();
        }

        //alert ob das file vorhanden ist oder nicht
        private void ReactToFileResponse(bool fileAvailable)
        {
            Singleton<MenuSwitcher>.Instance.FileResponseMenu(fileAvailable);
        }

        //enabled coop button falls man sich erfolgreich joined
        private void EnableHandMenuCOOPButton(bool enable)
        {
            // Acts only on toggle buttons: enabling calls OnToggle(true) only when the button is
            // already toggled, and disabling calls OnToggle(false) only when it is not toggled.
            var handMenuButton = Singleton<HandMenuManager>.Instance.GetButtonBase(HandMenuTypes.Session, HandMenuButtonTypes.COOP, out ButtonType t);
            if (t == ButtonType.Toggle)
            {
                if (enable)
                {
                    if (handMenuButton.IsToggled) handMenuButton.OnToggle(true);
                }
                else
                {
                    if (!handMenuButton.IsToggled) handMenuButton.OnToggle(false);
                }
            }
        }

        public void ActivateSettings(MainMenu myMainMenu)
        {
            // Settings are switched through the Settings button of the left part's settings
            // submenu.
            myMainMenu.Left.SettingsSubMenu.SetBarButtonActive(MenuBarType.Settings, true);
        }
        public void DeactivateSettings(MainMenu myMainMenu)
        {
            myMainMenu.Left.SettingsSubMenu.SetBarButtonActive(MenuBarType.Settings, false);
        }
        #endregion

        #region FocusHand

        #endregion

        #region Data

        /// <summary>
        /// Returns the stored list itself, so every caller shares and mutates one instance; the
        /// setter replaces it outright.
        /// </summary>
        public List<string> SelectedFiles
        {
            get => _selectedFiles;
            set => _selectedFiles = value;
        }

        List<String> _selectedFiles = new List<String>();
        public void ActivateData(MainMenu myMainMenu)
        {
            myMainMenu.Left.DataSubMenu.SetBarButtonActive(MenuBarType.Data, true);
        }
        public void DeactivateData(MainMenu myMainMenu)
        {
            // While the data submenu is active and enabled, only its Data button is switched off;
            // otherwise all screen pages are closed.
            if (myMainMenu.Left.DataSubMenu.isActiveAndEnabled) myMainMenu.Left.DataSubMenu.SetBarButtonActive(MenuBarType.Data, false);
            else myMainMenu.Screen.ClosePages();
        }
        public void FocusHand(bool focusHand)
        {

        }

        #endregion
    }
}
