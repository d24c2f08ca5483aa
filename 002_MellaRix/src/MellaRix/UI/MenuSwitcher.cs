using System;
using MellaRix.Localization;
using MellaRix.Networking.NetworkFile;
using MellaRix.Networking.PeerNetwork;
using Message = MellaRix.Localization.Message;

namespace MellaRix.UI
{
    /// <summary>
    /// Switches the main menus (desktop and VR, as far as the current mode uses them) to the pages
    /// and messages of the app's flows: edit modes, loading, saving, co-op sessions and requests.
    /// </summary>
    public class MenuSwitcher : Singleton<MenuSwitcher>
    {
        private static Messages Texts => Singleton<LocalizationManager>.Instance.Messages;

        /// <summary>
        /// Runs the action on every main menu the current mode uses.
        /// </summary>
        private static void ForEachMenu(Action<MainMenu> action)
        {
            foreach (MainMenu menu in Singleton<MainMenuManager>.Instance.GetPossibleMenus())
            {
                if (menu != null)
                {
                    action(menu);
                }
            }
        }

        /// <summary>
        /// Closes the pages of every menu and ends a pending edit mode.
        /// </summary>
        public void CloseAllPanel()
        {
            Singleton<MainMenuManager>.Instance.FunctionalitysBlockedByDuality = false;
            ForEachMenu(menu => menu.Screen.ClosePages());
        }

        /// <summary>
        /// Shows the edit prompt (headline with a finish button) on the editing menu and blocks the
        /// other menus until the edit ends.
        /// </summary>
        public void EnableEditMode(MainMenu editingMenu, ScreenPages page, Message headline, Action finishEditing)
        {
            Singleton<MainMenuManager>.Instance.FunctionalitysBlockedByDuality = true;
            ForEachMenu(menu =>
            {
                menu.Bar.Interactible = false;
                if (menu != editingMenu)
                {
                    menu.Screen.ClosePages();
                }
            });
            editingMenu.Screen.OpenPage(headline, finishEditing, null, ClosingFunctionType.Confirm);
        }

        /// <summary>
        /// Ends the edit mode: unblocks all menus and returns the editing menu to the page that
        /// started the edit.
        /// </summary>
        public void DisableEditMode(MainMenu editingMenu, ScreenPages page)
        {
            Singleton<MainMenuManager>.Instance.FunctionalitysBlockedByDuality = false;
            ForEachMenu(menu =>
            {
                menu.Bar.Interactible = true;
                menu.Bar.SwitchAllowed = true;
            });
            if (editingMenu.Screen.CurrentPage == ScreenPages.GeneralToolsWorkPanel)
            {
                editingMenu.Screen.OpenPage(page);
            }
        }

        /// <summary>
        /// Asks whether the loaded model may be closed before another is loaded.
        /// </summary>
        public void ClearLoading(MainMenu menu, Action confirm)
        {
            menu.Screen.OpenPage(null, Texts.IMPORT_CLOSE_BEFORE, PageStyle.Confirmation, false, confirm,
                () => menu.Screen.OpenPage(ScreenPages.DataImport), ClosingFunctionType.Decline);
        }

        /// <summary>
        /// Asks whether the co-op session may be left before a model is loaded.
        /// </summary>
        public void LeaveNetwork(MainMenu menu, Action confirm)
        {
            menu.Screen.OpenPage(null, Texts.IMPORT_LEAVE_BEFORE, PageStyle.Confirmation, false, confirm,
                () => menu.Screen.OpenPage(ScreenPages.DataImport), ClosingFunctionType.Decline);
        }

        /// <summary>
        /// The network save failed; the save page tells that it goes to the local path instead.
        /// </summary>
        public static void SaveFaledNetwork(MainMenu menu, string localPath)
        {
            SetSaveText(menu, Texts.SAVE_FAILED_NETWORK.Msg, localPath);
        }

        /// <summary>
        /// The save page shows the success and the network path.
        /// </summary>
        public static void SaveSucceededNetwork(MainMenu menu, string path)
        {
            SetSaveText(menu, Texts.SAVE_SUCCEEDED_NETWORK.Msg, path);
        }

        /// <summary>
        /// Shows the local save failure; confirming returns to the save request.
        /// </summary>
        public static void SaveFailedLocal(MainMenu menu, string path, Action retry)
        {
            menu.Screen.OpenPage(null, Texts.SAVE_FAILED_LOCAL.Format(path), PageStyle.Warning, false,
                () =>
                {
                    menu.Screen.OpenPage(ScreenPages.DataSave);
                    retry?.Invoke();
                }, null, ClosingFunctionType.Confirm);
        }

        private static void SetSaveText(MainMenu menu, string text, string path)
        {
            if (menu.Screen.GetPage(ScreenPages.DataSave) is DataSave page)
            {
                page.Message.text = text + "\r\n\r\n" + path;
            }
        }

        /// <summary>
        /// The import was cancelled: the menus close and say so briefly.
        /// </summary>
        public void MenuImportCancel()
        {
            ForEachMenu(menu => menu.Screen.OpenPage(null, Texts.PROGRESS_GENERAL_ABORT, PageStyle.Information, true));
        }

        /// <summary>
        /// Shows the progress page on every menu.
        /// </summary>
        public void DataProgres()
        {
            ForEachMenu(menu => menu.Screen.OpenPage(ScreenPages.DataProgress));
        }

        /// <summary>
        /// Shows the progress page on the menus of the given kind while a file is transferred and
        /// loaded.
        /// </summary>
        public void FileTransferMenu(MenuTypes displayType)
        {
            ForEachMenu(menu =>
            {
                if (displayType == MenuTypes.Both || menu.Type == displayType)
                {
                    menu.Screen.OpenPage(ScreenPages.DataProgress);
                }
            });
        }

        /// <summary>
        /// Lets the joiner pick the host's file by hand.
        /// </summary>
        public void CoopHostSelection(FileData requiredFile)
        {
            ForEachMenu(menu =>
            {
                if (menu.Screen.OpenPage(ScreenPages.CoopHostSelection) is CoopHostSelection page)
                {
                    page.SetRequiredFile(requiredFile);
                }
            });
        }

        /// <summary>
        /// Shows that the session is being built or joined.
        /// </summary>
        public void StartOfSession()
        {
            Message text = CoopUIManager.IsJoiner ? Texts.COOP_PROCESS_JOIN : Texts.COOP_PROCESS_HOST;
            ForEachMenu(menu => menu.Screen.OpenPage(null, text, PageStyle.Information, false));
        }

        /// <summary>
        /// The room could not be created: every menu shows the failure.
        /// </summary>
        public void RoomCreationFailed()
        {
            ForEachMenu(RoomCreationFailed);
        }

        /// <summary>
        /// The room could not be created: the given menu shows the failure.
        /// </summary>
        public void RoomCreationFailed(MainMenu menu)
        {
            menu.Screen.OpenPage(null, Texts.COOP_FAILED_HOST, PageStyle.Warning, false,
                null, () => menu.Screen.ClosePages(), ClosingFunctionType.Decline);
        }

        /// <summary>
        /// Asks before the current session is left for another one.
        /// </summary>
        public void CoopRoomCheckOutConfirmation(bool isJoiner, Action confirm)
        {
            Message text = isJoiner ? Texts.COOP_LEAVE_BEFORE_JOIN : Texts.COOP_LEAVE_BEFORE_HOST;
            ForEachMenu(menu => menu.Screen.OpenPage(null, text, PageStyle.Confirmation, false, () =>
            {
                CloseAllPanel();
                confirm?.Invoke();
            }, () => menu.Screen.ClosePages(), ClosingFunctionType.Decline));
        }

        /// <summary>
        /// The host's session is open; the menu shows its ID.
        /// </summary>
        public void SessionJoinedSuccessfully(MainMenu menu, string sessionId)
        {
            menu.Screen.OpenPage(null, Texts.COOP_SUCCEEDED_HOST.Format(sessionId), PageStyle.Information, true);
        }

        /// <summary>
        /// Joining failed; every menu shows the reason.
        /// </summary>
        public void JoinFailedMenu(short errorCode, string message)
        {
            CCLogger.LogError("Join failed (" + errorCode + "): " + message);
            ForEachMenu(menu => menu.Screen.OpenPage(null, Texts.COOP_FAILED_JOIN.Format(message), PageStyle.Warning, false,
                null, () => menu.Screen.ClosePages(), ClosingFunctionType.Decline));
        }

        /// <summary>
        /// Joining a session succeeded; every menu says so briefly (entering the offline room is no session).
        /// </summary>
        public void SessionJoinedMenu()
        {
            if (!UserPermissions.IsInOnlineRoom) return;
            ForEachMenu(menu => menu.Screen.OpenPage(null, Texts.COOP_SUCCEEDED_JOIN, PageStyle.Information, true));
        }

        /// <summary>
        /// Tells the joiner whether the host's file was found here (it is then loaded) or must be
        /// chosen by hand.
        /// </summary>
        public void FileResponseMenu(bool fileAvailable)
        {
            Message text = fileAvailable ? Texts.IMPORT_SELECT_AUTOMATED : Texts.IMPORT_REQUIRED;
            ForEachMenu(menu => menu.Screen.OpenPage(null, text, fileAvailable ? PageStyle.Information : PageStyle.Warning, fileAvailable));
        }

        /// <summary>
        /// A peer offers its session: confirming joins it, declining suppresses the offer.
        /// </summary>
        public void MenuRequestJoiningCOOPSession(CoopSession session, Action<string> okCallback, Action<Peer> cancelCallback)
        {
            Message text = Texts.COOP_JOIN_REQUEST.Format(session.HostName, session.SessionID);
            ForEachMenu(menu => menu.Screen.OpenPage(null, text, PageStyle.Confirmation, false, () =>
            {
                CloseAllPanel();
                okCallback?.Invoke(session.SessionID);
            }, () =>
            {
                menu.Screen.ClosePages();
                cancelCallback?.Invoke(session.Peer);
            }, ClosingFunctionType.Decline));
        }

        /// <summary>
        /// Shows that the offered session is being joined; closing the page cancels.
        /// </summary>
        public void MenuJoinCOOPSession(Action cancel)
        {
            ForEachMenu(menu => menu.Screen.OpenPage(null, Texts.COOP_PROCESS_JOIN, PageStyle.Information, false,
                null, cancel, ClosingFunctionType.Decline));
        }

        /// <summary>
        /// The offered session was not found; confirming ends the joining.
        /// </summary>
        public void MenuJoinCOOPFailed(Action confirm)
        {
            ForEachMenu(menu => menu.Screen.OpenPage(null, Texts.COOP_ID_NOTFOUND, PageStyle.Warning, false,
                confirm, null, ClosingFunctionType.Confirm));
        }

        /// <summary>
        /// A user asks for the work permission: confirming grants it, declining refuses it.
        /// </summary>
        public void PermissionRequestEnable(string userName, Action confirm, Action<MainMenu> decline)
        {
            ForEachMenu(menu => menu.Screen.OpenPage(Texts.H_PERMISSION_REQUEST, Texts.PERMISSION_REQUEST.Format(userName),
                PageStyle.Confirmation, false, () =>
                {
                    CloseAllPanel();
                    confirm?.Invoke();
                }, () => decline?.Invoke(menu), ClosingFunctionType.Decline));
        }
    }
}
