/*
 * Lets the co-op host pick a local file that has to match a required file's hash before it can be
 * loaded. SetRequiredFile shows the required name and stores its hash. The browse button opens the
 * runtime browser page, whose result returns to FilesSelected; that method reopens this page and
 * starts a coroutine that asks FileManager for the chosen file's hash. The load button is enabled
 * only when that hash equals the required one. Loading hands the single file to FileManager, while
 * leaving clears the environment when the permission flag is set, disconnects, and returns to the
 * import screen.
 */
using System.Collections;
using MellaRix.Localization;
using MellaRix.Networking.NetworkFile;
using SimpleFileBrowser;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class CoopHostSelection : ScreenPage

    {
        [Header("Localization Elements")]
        public TMP_Text Headline;

        [Space(10)]
        public TMP_Text MessageNotAvailable;
        public TMP_Text MessageSelectManually;

        [Space(5)]
        public Button LoadButton;
        public Button LeaveButton;
        public Button SelectFileButton;

        [Space(5)]
        public TMP_Text DisplayRequiredLabel;
        public TMP_InputField DisplayRequiredInputfield;

        [Space(5)]
        public TMP_Text DisplaySelectedLabel;
        public TMP_InputField DisplaySelectedInputfield;

        [Space(5)]
        public TMP_Text WarningSelectIncompatible;

        /// <summary>
        /// Set by ReceiveHash and polled each frame by CheckFileInput, which resets it before and
        /// after waiting.
        /// </summary>
        private bool _hasHashCalculated;
        /// <summary>
        /// Incremented before each hash request and compared inside that request's callback.
        /// </summary>
        private int _hashRequest;
        private string _calculatedHash;
        private string _requiredHash;
        /// <summary>
        /// Full path of the first file from the last browser result; it becomes empty after a
        /// cancel.
        /// </summary>
        private string _selectedFile;

        private void Awake()
        {
            // Registers this page's type and attaches the three button listeners a single time, in
            // Awake.
            PagesType = ScreenPages.CoopHostSelection;
            SelectFileButton.onClick.AddListener(OpenFileBrowser);
            LoadButton.onClick.AddListener(StartLoadProcess);
            LeaveButton.onClick.AddListener(AbortLoadProcess);
        }

        public void SetRequiredFile(FileData file)
        {
            DisplayRequiredInputfield.text = IOUtility.GetFileName(file.Path);
            // Kept for CheckFileInput to compare against; until this runs the field is null.
            _requiredHash = file.Hash;

            Singleton<HandMenuManager>.Instance.BeginSuspension(this);
        }

        private void OnEnable()
        {
            // Each opening clears the displayed selection and the warning, but _selectedFile
            // itself keeps its old value.
            DisplaySelectedInputfield.text = "";
            WarningSelectIncompatible.gameObject.SetActive(false);

            Singleton<HandMenuManager>.Instance.BeginSuspension(this);

            // set load button always false by openning
            LoadButton.interactable = false;
        }

        private void StartLoadProcess()
        {
            // The Data bar toggle is switched only if it is off, so this call never turns it off.
            if (!MyMainMenu.Bar.Data.IsToggled)
            {
                MyMainMenu.Bar.Data.ToggleButtonFunctionality();
            }

            MyMainMenu.Screen.OpenPage(ScreenPages.DataProgress);
            Singleton<HandMenuManager>.Instance.EndSuspension(this);

            // The list holds only the file chosen in the browser, and the load button becomes
            // interactable only after a matching hash.
            Singleton<FileManager>.Instance.StartLoadProcess(new System.Collections.Generic.List<string> { _selectedFile }, MyMainMenu.Type);
        }

        private void AbortLoadProcess()
        {
            // Loaded content is cleared only when the permission flag reports a file in the
            // environment; the disconnect runs in either case.
            if (UserPermissions.IsFileInEnvironment)
            {
                Singleton<ApplicationManager>.Instance.ClearEnvironment();
            }

            Singleton<HandMenuManager>.Instance.EndSuspension(this);
            Singleton<Networking.NetworkManager>.Instance.Disconnect();

            // Get back to import screen
            MyMainMenu.Screen.OpenPage(
                Singleton<LocalizationManager>.Instance.Messages.H_DATA,
                Singleton<LocalizationManager>.Instance.Messages.IMPORT_SELECT_ABORTED,
                PageStyle.Information,
                true,
                () => MyMainMenu.Bar.Coop.ToggleButtonFunctionality()
                );
        }

        private IEnumerator CheckFileInput(string singleFile)
        {
            // Only the latest request may deliver its hash; results of stopped checks are ignored.
            _hasHashCalculated = false;
            // Example: two files picked in quick succession produce requests 1 and 2; if the first
            // hash arrives late, its captured 1 differs from _hashRequest 2, so ReceiveHash is
            // skipped.
            int request = ++_hashRequest;
            Singleton<FileManager>.Instance.GetHash(singleFile, hash => { if (request == _hashRequest) ReceiveHash(hash); });
            // Yields one frame per loop until ReceiveHash sets the flag; if no accepted callback
            // arrives, the coroutine keeps waiting.
            while (!_hasHashCalculated)
            {
                yield return null;
            }
            _hasHashCalculated = false;

            // String equality here is ordinal and case-sensitive; if SetRequiredFile was never
            // called, _requiredHash is null and any non-null hash counts as a mismatch.
            bool hashIsEqual = _calculatedHash == _requiredHash;
            EnableMatchingError(hashIsEqual);
        }

        /// <summary>
        /// Active or deactive User Interface based on matching response
        /// </summary>
        private void EnableMatchingError(bool enable)
        {
            // The parameter means the hashes match: true hides the warning and enables loading,
            // false shows the warning and keeps loading disabled.
            WarningSelectIncompatible.gameObject.SetActive(!enable);

            // Enable or disable load button
            LoadButton.interactable = enable;
        }

        /// <summary>
        /// Fill variable to stop the hash waiting enumerator
        /// </summary>
        private void ReceiveHash(string hash)
        {
            _calculatedHash = hash;
            _hasHashCalculated = true;
        }

        private void OpenFileBrowser()
        {
            Singleton<HandMenuManager>.Instance.BeginSuspension(this);

            // The as-cast yields null if the opened page is not a RuntimeBrowser, and the next
            // line would then throw.
            RuntimeBrowser browser = MyMainMenu.Screen.OpenPage(ScreenPages.RuntimeBrowser) as RuntimeBrowser;
            // FilesSelected is called back with the chosen paths on success, or with a single
            // empty string on cancel.
            browser.OpenRuntimeFileBrowser(FilesSelected);
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();

            Headline.text = Singleton<LocalizationManager>.Instance.Messages.H_COOP.Msg;

            MessageNotAvailable.text = Singleton<LocalizationManager>.Instance.Messages.IMPORT_SELECT_AUTOMATED.Msg;
            MessageSelectManually.text = Singleton<LocalizationManager>.Instance.Messages.IMPORT_SELECT_MANUALLY.Msg;
            WarningSelectIncompatible.text = Singleton<LocalizationManager>.Instance.Messages.IMPORT_SELECT_INCOMPATIBLE.Msg;

            LoadButton.GetComponentInChildren<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.B_LOAD.Msg;
            LeaveButton.GetComponentInChildren<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.B_BACK.Msg;
            SelectFileButton.GetComponentInChildren<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.B_BROWSE.Msg;

            DisplayRequiredLabel.text = Singleton<LocalizationManager>.Instance.Messages.IMPORT_REQUIRED.Msg;
            // The placeholder for the required file name is a fixed string and is not localized.
            DisplayRequiredInputfield.placeholder.GetComponent<TMP_Text>().text = "Tests.xvr";

            DisplaySelectedLabel.text = Singleton<LocalizationManager>.Instance.Messages.IMPORT_SELECTED.Msg;
            DisplaySelectedInputfield.placeholder.GetComponent<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.I_NO_FILE_SELECTED.Msg;
        }

        private void FilesSelected(string[] selectedFiles)
        {
            // Reopen page after FileBrowser closed
            MyMainMenu.Screen.OpenPage(ScreenPages.CoopHostSelection);
            // Suspension is begun again after the page has been reopened on return from the
            // browser.
            Singleton<HandMenuManager>.Instance.BeginSuspension(this);

            // A null or empty array leaves the previous selection, warning and load button state
            // as they were.
            if (selectedFiles == null || selectedFiles.Length == 0)
            {
                return;
            }

            // Only the first path is used, even when several files were selected.
            _selectedFile = selectedFiles[0];

            // browser has been cancelled
            if (_selectedFile == "")
            {
                // The single empty string sent on cancel clears the shown name, hides the warning
                // and disables loading.
                DisplaySelectedInputfield.text = _selectedFile;
                WarningSelectIncompatible.gameObject.SetActive(false);
                LoadButton.interactable = false;
                return;
            }

            DisplaySelectedInputfield.text = IOUtility.GetFileName(_selectedFile);
            // Loading stays disabled, as OnEnable left it, until the coroutine confirms a match.
            StartCoroutine(CheckFileInput(_selectedFile));
        }
    }
}
