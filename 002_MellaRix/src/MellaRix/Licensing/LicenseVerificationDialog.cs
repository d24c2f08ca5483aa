/*
 * Drives the startup dialog that checks for required runtime components and for a license before
 * loading the main scene. Awake shows the checking page with a spinning symbol, starts window
 * sizing, subscribes to the license manager's success and error events, and then looks up two
 * Visual C++ entries in the registry. If either is missing, the software page replaces the
 * checking page and both license callbacks return early, so that page stays up. Otherwise success
 * loads the "main" scene and an error shows the free-use page. The download button opens the
 * needed downloads and the overview website, then quits.
 */
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Localization;
using UnityEngine;
using Microsoft.Win32;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System.Collections.Generic;
using MellaRix.Window;
using TMPro;

namespace MellaRix.Licensing
{
    public class LicenseVerificationDialog : MonoBehaviour
    {
        [Header("License-Check")]
        [SerializeField] private GameObject _checkLicensePage;
        [SerializeField] private TMP_Text _checkLicenseText;
        [SerializeField] private Transform _checkLicenseSymbol;
        [Header("Free-Activation")]
        [SerializeField] private GameObject _selectFreePage;
        [SerializeField] private TMP_Text _selectFreeText;
        [SerializeField] private TMP_Text _selectFreeImprint;
        [SerializeField] private TMP_Text _selectFreeButton;
        [Header("Software-Check")]
        [SerializeField] private GameObject _requiredSoftwarePage;
        [SerializeField] private TMP_Text _requiredSoftwareText;
        [SerializeField] private TMP_Text _requiredSoftwareImprint;
        [SerializeField] private TMP_Text _requiredSoftwareWebsite;
        [SerializeField] private TMP_Text _requiredSoftwareDownload;
        [SerializeField] private TMP_Text _requiredSoftwareLeave;

        /// <summary>
        /// Degrees per second for the spinner, scaled by Time.deltaTime so the speed does not
        /// depend on frame rate.
        /// </summary>
        private float _angle = -300f;
        /// <summary>
        /// Filled in Awake by RequiredSoftwareComponentsCheck; when not empty, it blocks both
        /// license outcomes.
        /// </summary>
        private List<RelevantSoftwareComponents> _missingSoftwareComponents = new List<RelevantSoftwareComponents>();
        /// <summary>
        /// Targets of the website and download buttons, with one download per missing component.
        /// </summary>
        private static string _pathMicrosoftVisualWebsiteAll = "https://www.itechtics.com/microsoft-visual-c-redistributable-versions-direct-download-links/";
        private static string _pathMicrosoftVisualDwnld2013 = "https://aka.ms/highdpimfc2013x64deu";
        private static string _pathMicrosoftVisualDwnld2019 = "https://aka.ms/vs/16/release/VC_redist.x64.exe";
        public enum RelevantSoftwareComponents
        {
            MicrosoftVisualC2013 = 0,
            MicrosoftVisualC2019 = 1,
        }

        private void Awake()
        {
            _checkLicenseText.text = LocalizationManager.Instance.Messages.LICENSE_CHECKING.Msg;
            StartCoroutine(RotateSymbol());
            StartCoroutine(SetWindowResolution());

            // Requires ILicenseManager.Instance to be a LicenseManager; otherwise the as-cast
            // gives null and the next line throws.
            var licenseManager = (ILicenseManager.Instance as LicenseManager);
            licenseManager.OnSuccess.AddListener(LicenseValidated);
            licenseManager.OnLicenseError.AddListener(LicenseError);
            // Runs last in Awake and may swap the checking page for the software page.
            RequiredSoftwareComponentsCheck();
        }

        private IEnumerator RotateSymbol()
        {
            // Loops until the coroutine is stopped or its GameObject is deactivated, turning by
            // one frame's worth of angle each frame.
            while (true)
            {
                _checkLicenseSymbol.Rotate(Vector3.forward, _angle * Time.deltaTime);
                yield return null;
            }
        }

        private IEnumerator SetWindowResolution()
        {
            // Waits for window focus, then sets a 1134x681 windowed size and hides the title bar,
            // doing both twice with one frame between each call.
            yield return new WaitUntil(() => Application.isFocused);

            Screen.SetResolution(1134, 681, false);
            yield return null;
            ApplicationWindow.HideTitleBar();
            yield return null;
            Screen.SetResolution(1134, 681, false);
            yield return null;
            ApplicationWindow.HideTitleBar();
            yield return null;
        }

        private void LicenseError(string text)
        {
            // Keeps the software page in front when runtime components are missing.
            if (_missingSoftwareComponents.Count != 0)
                return;

            _checkLicensePage.SetActive(false);

            // The error text from the license manager gets a blank line and the continue-free hint
            // appended.
            text += "\n \n" + LocalizationManager.Instance.Messages.LICENSE_CONTINUE_FREE.Msg;
            _selectFreeText.text = text;
            _selectFreeImprint.text = LocalizationManager.Instance.Messages.IMPRINT.Msg;
            _selectFreeButton.text = LocalizationManager.Instance.Messages.B_START.Msg;


            _selectFreePage.SetActive(true);
        }

        public void LicenseValidated()
        {
            if (_missingSoftwareComponents.Count != 0)
                return;

            SceneManager.LoadScene("main");
        }

        private bool RequiredSoftwareComponentsCheck()
        {
            string text = "";
            // An absent registry key counts as missing. VisualStudio 12.0 maps to the 2013
            // component and 14.0 to the 2019 one, both read under Wow6432Node.
            if (Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\12.0") == null)
            {
                _missingSoftwareComponents.Add(RelevantSoftwareComponents.MicrosoftVisualC2013);

                text += LocalizationManager.Instance.Messages.LICENSE_MVC2013?.ToString();
                CCLogger.LogError(LocalizationManager.Instance.Messages.LICENSE_MVC2013);
            }

            if (Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\VisualStudio\14.0") == null)
            {
                _missingSoftwareComponents.Add(RelevantSoftwareComponents.MicrosoftVisualC2019);

                // With both missing, the text is the 2013 message, a blank line, the connector, a
                // blank line, then the 2019 message. A null message adds nothing through
                // ?.ToString().
                if (text != "")
                    text += "\n \n" + LocalizationManager.Instance.Messages.LICENSE_CONNECTOR?.ToString() + "\n \n";

                text += LocalizationManager.Instance.Messages.LICENSE_MVC2019?.ToString();
                CCLogger.LogError(LocalizationManager.Instance.Messages.LICENSE_MVC2019);
            }

            // True means nothing is missing and the checking page stays shown.
            if (_missingSoftwareComponents.Count == 0)
                return true;

            _checkLicensePage.SetActive(false);
            _requiredSoftwareText.text = text;
            _requiredSoftwareImprint.text = LocalizationManager.Instance.Messages.IMPRINT.Msg;
            _requiredSoftwareWebsite.text = LocalizationManager.Instance.Messages.B_WEBSITE.Msg;
            _requiredSoftwareDownload.text = LocalizationManager.Instance.Messages.B_DOWNLOAD.Msg;
            _requiredSoftwareLeave.text = LocalizationManager.Instance.Messages.B_LEAVE.Msg;
            _requiredSoftwarePage.SetActive(true);

            return false;
        }

        public void MicrosoftVisualWebsite()
        {
            Application.OpenURL(_pathMicrosoftVisualWebsiteAll);
        }

        private void OnDisable()
        {
            StopCoroutine(RotateSymbol());
        }

        public void DownloadSoftwareComponents()
        {
            // Opens one download per missing component in the order found, then the overview site,
            // then quits the application.
            foreach (var item in _missingSoftwareComponents)
            {
                switch (item)
                {
                    case RelevantSoftwareComponents.MicrosoftVisualC2013:
                        Application.OpenURL(_pathMicrosoftVisualDwnld2013);
                        break;

                    case RelevantSoftwareComponents.MicrosoftVisualC2019:
                        Application.OpenURL(_pathMicrosoftVisualDwnld2019);
                        break;
                }
            }

            // The list only ever holds these two values, so this is true whenever anything was
            // missing.
            if (_missingSoftwareComponents.Contains(RelevantSoftwareComponents.MicrosoftVisualC2013) || 
                _missingSoftwareComponents.Contains(RelevantSoftwareComponents.MicrosoftVisualC2019))
                    MicrosoftVisualWebsite();

            Application.Quit();
        }
    }
}
