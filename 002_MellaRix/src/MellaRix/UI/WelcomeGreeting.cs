/*
 * Runs the welcome page shown at startup and closes it after a delay or when the user picks a
 * start option. When a last session is available, it offers new-session and last-session buttons
 * and waits 15 seconds. Otherwise it offers one start button and waits 2 seconds. Every exit goes
 * through StartExperience, which unlocks the main bar and closes the pages. The session options
 * also enter an offline network room, then load the stored scene or open the data import browser.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MellaRix.Configuration;
using MellaRix.Localization;
using MellaRix.Networking;
using MellaRix.Networking.NetworkFile;
using SimpleFileBrowser;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class WelcomeGreeting : ScreenPage
    {
        [Header("Localization Elements")]
        public TMP_Text Headline;
        public TMP_Text Subline;
        public TMP_Text Version;
        public Button Button;

        [Header("Session")]
        public GameObject Session;
        public TMP_Text NewSession;
        public Button NewSessionButton;
        public TMP_Text LastSession;
        public Button LastSessionButton;
        /// <summary>
        /// Delay before the page closes by itself; Start raises it to 15 seconds when a last
        /// session can be resumed.
        /// </summary>
        private float _showTime = 2f;

        void Awake()
        {
            PagesType = ScreenPages.WelcomeGreeting;
        }

        // Start is called before the first frame update
        void Start()
        {
            // The bar stays locked while the greeting is shown; StartExperience unlocks it.
            MyMainMenu.Bar.Interactible = false;

            if (UserPermissions.IsLastSessionAvalible)
            {
                _showTime = 15.0f;
                Session.SetActive(true);
                Button.gameObject.SetActive(false);
            }
            else
            {
                Session.SetActive(false);
                Button.gameObject.SetActive(true);
            }

            // The coroutine runs up to its first yield here and reads _showTime at once, so the
            // value must be set above first.
            StartCoroutine(ClosePanelAfterTime());


            Button.onClick.AddListener(StartExperience);
            NewSessionButton.onClick.AddListener(StartNewSession);
            LastSessionButton.onClick.AddListener(StartLastSession);

        }

        private void StartLastSession()
        {
            string path = ConfigManager.Instance.General.Scene.ScenePath;
            // An empty or missing scene path falls back to starting a new session.
            if (PathCheck(path))
            {
                StartExperience();
                NetworkManager.Instance.EnterOfflineRoom();

                // The loader gets a one-item list holding the stored path. It receives the PC menu
                // type in PC VR and the VR menu type otherwise.
                if(UserPermissions.IsPCVR)
                {
                    FileManager.Instance.StartLoadProcess(new() { path }, MenuTypes.PC);
                }
                else
                {
                    FileManager.Instance.StartLoadProcess(new() { path }, MenuTypes.VR);
                }
            }
            else
            {
                StartNewSession();
            }
        }

        private bool PathCheck(string path)
        {
            // Checks only that the path is non-empty and names an existing file; it does not
            // inspect the file's contents.
            if (path == "")
                return false;

            if (!File.Exists(path))
                return false;

            return true;
        }

        private void StartNewSession()
        {
            StartExperience();
            NetworkManager.Instance.EnterOfflineRoom();
            MenuComands.Instance.ActivateData(MyMainMenu);
            DataImport import = MyMainMenu.Screen.GetPage(ScreenPages.DataImport) as DataImport;
            // The file browser opens only when the data import page is active after ActivateData.
            if (import.IsActive)
            {
                import.OpenFileBrowser();
            }
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();

            Headline.text = LocalizationManager.Instance.Messages.WELCOME_HEADLINE.Msg;
            Subline.text = LocalizationManager.Instance.Messages.WELCOME_SUBLINE.Msg;
            Version.text  = SetVersionString();
            Button.GetComponentInChildren<TMP_Text>(true).text = LocalizationManager.Instance.Messages.B_START.Msg;

            NewSession.text = LocalizationManager.Instance.Messages.B_NEW_SESSION.Msg;
            LastSession.text = LocalizationManager.Instance.Messages.B_LAST_SESSION.Msg;
        }

        private void OnDisable()
        {
            // Disabling the page by any route unlocks the bar and closes the pages, so the bar is
            // unlocked however the greeting is dismissed.
            StartExperience();
        }

        private void StartExperience()
        {
            MyMainMenu.Bar.Interactible = true;
            MyMainMenu.Screen.ClosePages();
        }

        IEnumerator ClosePanelAfterTime()
        {
            yield return new WaitForSeconds(_showTime);
            // If the page has already been left, the timer does nothing.
            if (IsActive)
            {
                StartExperience();
            }
        }
        /// <summary>
        /// Example: Version 1.1.08 commercial
        /// </summary>
        /// <returns></returns>
        private string SetVersionString()
        {
            return ("Version " + VersionUtility.GetVersion()) + " " + UserPermissions.CurrentLicense.ToString();
        }
    }

}
