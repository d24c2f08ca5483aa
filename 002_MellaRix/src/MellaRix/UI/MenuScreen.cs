/*
 * Holds the screen pages of one main menu and switches between them. Initialize registers every
 * child ScreenPage by its PagesType. OpenPage records the current page, notifies listeners and the
 * main menu, and sets the background. The messaging overloads pick a message page from a style,
 * fill in default texts for missing ones and prepare the page with texts, callbacks and button
 * names. ClosePages opens None and re-enables the bars of whichever PC or VR main menu is active.
 */
using System.Collections.Generic;
using UnityEngine;
using MellaRix.UI;
using System;
using UnityEngine.Events;
using MellaRix.Localization;
using UnityEngine.UI;

namespace MellaRix.UI {
    public class MenuScreen : MenuComponent {
        /// <summary>
        /// Starts as an empty delegate so Invoke needs no null check; it receives every page value
        /// opened, None included.
        /// </summary>
        public System.Action<ScreenPages> OnPageChanged = (ScreenPages _) => { };
        [HideInInspector]
        public ScreenPages CurrentPage;

        /// <summary>
        /// One page per ScreenPages value, filled once by Initialize; GetPage reads from it.
        /// </summary>
        private Dictionary<ScreenPages, ScreenPage> _screenPages = new Dictionary<ScreenPages, ScreenPage>();
        private ScreenBackground _background;

        public override void Initialize(MainMenu myMainMenu) {
            base.Initialize(myMainMenu);

            // Includes inactive children; without a ScreenBackground child the Initialize call on
            // the next line throws.
            _background = GetComponentInChildren<ScreenBackground>(true);
            _background.Initialize(this);

            // Inactive pages are registered too. Pages still at None are skipped, and two pages
            // with the same type would make Add throw.
            foreach (ScreenPage page in GetComponentsInChildren<ScreenPage>(true)) {
                if (page == null || page.PagesType == ScreenPages.None) {
                    continue;
                }

                _screenPages.Add(page.PagesType, page);
                page.Initialize(myMainMenu, this);
            }
        }

        public ScreenPage OpenPage(ScreenPages screenPage) {
            ScreenPage page = null;
            // None yields no page; any other value goes through GetPage.
            if (screenPage != ScreenPages.None) {
                page = GetPage(screenPage);
            }

            // CurrentPage and OnPageChanged are updated before the main menu is told, even when no
            // page was found.
            CurrentPage = screenPage;
            OnPageChanged.Invoke(CurrentPage);

            // The main menu event gets the found page's type and true, or None and false when
            // there is no page; only a found page updates the background.
            if (page != null) {
                MyMainMenu.OnScreenPageChanged.Invoke(MainMenuType, page.PagesType, page != null);
                SetBackgroundPanel(screenPage);
            }
            else {
                MyMainMenu.OnScreenPageChanged.Invoke(MainMenuType, ScreenPages.None, page != null);
            }

            return page;
        }

        private void SetBackgroundPanel(ScreenPages screenPage) {
            // Looks the page up again through GetPage rather than reusing the one OpenPage found.
            _background.SetBackground(GetPage(screenPage));
        }

        public void ClosePages() {
            // Opening None clears CurrentPage and notifies listeners with None, leaving the
            // background as it was.
            _ = OpenPage(ScreenPages.None);

            // Only menus that exist and are active get their bars re-enabled and bar switching
            // unlocked, PC and VR independently.
            if (Singleton<MainMenuManager>.Instance.MainMenuPC != null && Singleton<MainMenuManager>.Instance.MainMenuPC.IsActive) {
                Singleton<MainMenuManager>.Instance.MainMenuPC.Bar.Interactible = true;
                Singleton<MainMenuManager>.Instance.MainMenuPC.Bar.SwitchAllowed = true;
            }
            if (Singleton<MainMenuManager>.Instance.MainMenuVR != null && Singleton<MainMenuManager>.Instance.MainMenuVR.IsActive) {
                Singleton<MainMenuManager>.Instance.MainMenuVR.Bar.Interactible = true;
                Singleton<MainMenuManager>.Instance.MainMenuVR.Bar.SwitchAllowed = true;
            }
        }

        public ScreenPage GetPage(ScreenPages screenPage) {
            // Each case reads the dictionary directly, so a type that was never registered throws
            // KeyNotFoundException. The as cast gives null when the registered page is not of the
            // expected class, and types not listed log an error and return null.
            switch (screenPage) {
                //Both MainMenu
                case ScreenPages.WelcomeGreeting:
                    return _screenPages[screenPage] as WelcomeGreeting;
                case ScreenPages.PersonConfiguration:
                    return _screenPages[screenPage] as PersonConfiguration;
                case ScreenPages.DataImport:
                    return _screenPages[screenPage] as DataImport;
                case ScreenPages.DataSave:
                    return _screenPages[screenPage] as DataSave;
                case ScreenPages.DataExport:
                    return _screenPages[screenPage] as DataExport;
                case ScreenPages.DataExtract:
                    return _screenPages[screenPage] as DataExtract;
                case ScreenPages.DataProgress:
                    return _screenPages[screenPage] as DataProgress;
                case ScreenPages.CoopSessionStart:
                    return _screenPages[screenPage] as CoopSessionStart;
                case ScreenPages.CoopHostSelection:
                    return _screenPages[screenPage] as CoopHostSelection;
                case ScreenPages.RuntimeBrowser:
                    return _screenPages[screenPage] as RuntimeBrowser;
                case ScreenPages.ErgoCalibration:
                    return _screenPages[screenPage] as ErgoCalibration;
                case ScreenPages.TeleportPoints:
                    return _screenPages[screenPage] as TeleportPointsUI;
                case ScreenPages.GraspableSelection:
                    return _screenPages[screenPage] as GraspableToolSelection;
                case ScreenPages.ModificationActivation:
                    return _screenPages[screenPage] as ModificationActivation;
                //Not VR not Counter MainMenu
                case ScreenPages.ModificationWorkPanel:
                    return _screenPages[screenPage] as ModificationWorkPanel;
                case ScreenPages.GeneralToolsWorkPanel:
                    // GeneralToolsWorkPanel maps to a SmallToolsWorkPanel.
                    return _screenPages[screenPage] as SmallToolsWorkPanel;

                //Settings
                case ScreenPages.SettingsGeneral:
                    return _screenPages[screenPage] as SettingsGeneral;
                case ScreenPages.SettingsAudio:
                    return _screenPages[screenPage] as SettingsAudio;
                case ScreenPages.SettingsImport:
                    return _screenPages[screenPage] as ImportSettingsManager;
                case ScreenPages.SettingsNetwork:
                    return _screenPages[screenPage] as SettingsNetwork;
                case ScreenPages.SettingsControls:
                    return _screenPages[screenPage] as SettingsControls;

                //Messages
                case ScreenPages.MessagingConfirmation:
                    return _screenPages[screenPage] as MessagingConfirmation;
                case ScreenPages.MessagingInformation:
                    return _screenPages[screenPage] as MessagingInformation;
                case ScreenPages.MessagingWarning:
                    return _screenPages[screenPage] as MessagingWarning;
                case ScreenPages.MessagingError:
                    return _screenPages[screenPage] as MessagingError;
                // <-- BETA
                case ScreenPages.ToolsPanel:
                    return _screenPages[screenPage] as ToolsPanel;
                case ScreenPages.ToolsBar:
                    return _screenPages[screenPage] as ToolsBar;
                case ScreenPages.TeleportPointsSelection:
                    return _screenPages[screenPage] as TeleportPointsSelection;
                case ScreenPages.ScalingToolPanel:
                    return _screenPages[screenPage] as ScalingToolPanel;
                // -->
                case ScreenPages.SettingsInfo:
                    return _screenPages[screenPage] as SettingsInfo;
                case ScreenPages.SettingsMTM:
                    return _screenPages[screenPage] as SettingsMTM;

                case ScreenPages.None:
                    return null;
                default:
                    Debug.LogError("The requested page could not be returned");
                    return null;
            }
        }

        /// <summary>
        /// requestedStyle picks the page and may replace a null headline or content with defaults.
        /// Their Msg texts are then passed to PreparePage together with the closing behaviour and
        /// the optional button names.
        /// </summary>
        public MessagingPage OpenPage(Message headline
            , Message content
            , PageStyle requestedStyle
            , bool closeAfterTime
            , Action confirmFunctionality = null
            , Action declineFunctionality = null
            , ClosingFunctionType closingType = ClosingFunctionType.Decline
            , Message nameButton1 = null
            , Message nameButton2 = null) {

            // The page opened for the style is cast to MessagingPage, so each messaging page type
            // must derive from it.
            var messageScreenInstance = (MessagingPage)OpenPage(GetRequestedPage(requestedStyle, ref headline, ref content));

            messageScreenInstance.PreparePage(headline.Msg, content.Msg, closeAfterTime, confirmFunctionality, declineFunctionality, closingType,nameButton1,nameButton2);
            return messageScreenInstance;
        }

        public MessagingPage OpenPage(Message headline                         
                            , Action confirmFunctionality = null
                            , Action declineFunctionality = null
                            , ClosingFunctionType closingType = ClosingFunctionType.Decline) {

            // Opens the GeneralToolsWorkPanel page and prepares it with a headline and callbacks
            // only.
            var messageScreenInstance = (MessagingPage)OpenPage(ScreenPages.GeneralToolsWorkPanel);

            messageScreenInstance.PreparePage(headline.Msg, confirmFunctionality, declineFunctionality, closingType);
            return messageScreenInstance;
        }

        /// <summary>
        /// Maps a style to its page and fills missing texts by ref. Information and Confirmation
        /// share the default message texts, and Warning uses the warning headline with the default
        /// error content. Any other style is handled as an error: it is logged, bar switching is
        /// locked and the error defaults apply.
        /// </summary>
        private ScreenPages GetRequestedPage(PageStyle requestedStyle, ref Message headline, ref Message content) {
            switch (requestedStyle) {
                case PageStyle.Information:
                    headline = headline ?? Singleton<LocalizationManager>.Instance.Messages.H_DEFAULT_MESSAGE;
                    content = content ?? Singleton<LocalizationManager>.Instance.Messages.DEFAULT_MESSAGE;
                    return ScreenPages.MessagingInformation;
                case PageStyle.Confirmation:
                    headline = headline ?? Singleton<LocalizationManager>.Instance.Messages.H_DEFAULT_MESSAGE;
                    content = content ?? Singleton<LocalizationManager>.Instance.Messages.DEFAULT_MESSAGE;
                    return ScreenPages.MessagingConfirmation;
                case PageStyle.Warning:
                    headline = headline ?? Singleton<LocalizationManager>.Instance.Messages.H_DEFAULT_WARNING;
                    content = content ?? Singleton<LocalizationManager>.Instance.Messages.DEFAULT_ERROR;
                    return ScreenPages.MessagingWarning;
                default:
                    // Logged before the defaults are filled, so a null content logs only the
                    // prefix.
                    CCLogger.LogError("Error: " + content?.Msg);
                    MyMainMenu.Bar.SwitchAllowed = false;
                    headline = headline ?? Singleton<LocalizationManager>.Instance.Messages.H_DEFAULT_ERROR;
                    content = content ?? Singleton<LocalizationManager>.Instance.Messages.DEFAULT_ERROR;
                    return ScreenPages.MessagingError;
            }
        }
    }
}
