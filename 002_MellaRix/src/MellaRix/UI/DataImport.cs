/*
 * Runs the data-import page. The user picks files through the runtime browser, each chosen path
 * gets a row in the selected-files list and is appended to MenuComands.SelectedFiles, and the Load
 * or Add button hands that list to FileManager. Before loading, ProcessCheck may first have to
 * leave an online session or clear the scene; in those cases it returns false and the load is
 * resumed later, either from a callback or from the network disconnect event. _staySelection marks
 * a selection that should survive and is cleared once a load starts or the page is re-enabled.
 * Button and toggle states come from UserPermissions and are refreshed by UpdateButtons.
 */
using MellaRix.Configuration;
using MellaRix.Data.Import;
using MellaRix.Localization;
using MellaRix.Networking;
using MellaRix.Networking.PeerNetwork;
using Photon.Realtime;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static MellaRix.Networking.NetworkFile.FileManager;

namespace MellaRix.UI
{
    public class DataImport : ScreenPage
    {
        [Header("Localization")]
        [SerializeField] TMP_Text _headline;

        [Header("Selected Files")]
        [SerializeField] TMP_Text _selectedFilesLabel;
        [SerializeField] RectTransform _selectedFilesContainer;
        public GameObject DefaultItem;
        public Button ImportButton;
        public Button AddButton;

        /// <summary>
        /// The browse button label is reset to this color in UpdateButtons.
        /// </summary>
        [SerializeField] Color defaultColor = new Color(0.25490198f, 0.23529412f, 0.21960784f, 0.3137255f);
        /// <summary>
        /// TextActiveColor and TextDeactiveColor color the in-front-of-camera label, depending on
        /// whether that option is available.
        /// </summary>
        public Color TextActiveColor = new Color(0.25490198f, 0.23529412f, 0.21960784f, 0.3137255f);
        public Color TextDeactiveColor = new Color(0.25490198f, 0.23529412f, 0.21960784f, 0.3137255f);
        public Button BrowseButton;
        /// <summary>
        /// Rows shown in the selected-files list, kept in the same order as the entries appended to
        /// MenuComands.SelectedFiles.
        /// </summary>
        public List<MenuRowObject> rowObject = new List<MenuRowObject>();
        /// <summary>
        /// True while a selection should survive and a resumed load may follow. OnDisconnectNetwork
        /// checks it.
        /// </summary>
        private bool _staySelection = false;
        public TMP_Text ImportInFrontOfCameraLabel;
        public TMP_Text ImportInFrontOfCameraTooltip;
        public Toggle ImportInFrontOfCameraToggle;
        public SlideToggle ImportInFrontOfCameraSlide;

        private void Awake()
        {
            PagesType = ScreenPages.DataImport;
        }

        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            DefaultItem.SetActive(false);
            BrowseButton.onClick.AddListener(OpenFileBrowser);
            ImportButton.onClick.AddListener(LoadProcessCheck);
            AddButton.onClick.AddListener(AddProcessCheck);
            ImportInFrontOfCameraToggle.onValueChanged.AddListener(_ => SettingsChanged(ImportInFrontOfCameraToggle));
        }

        private void SettingsChanged(Object caller = null)
        {
            if (caller == ImportInFrontOfCameraToggle)
            {
                // Every change is saved at once, including the change that fires when
                // UpdateButtons sets isOn.
                ConfigManager.Instance.General.OffsetImport.ImportInFrontOfCamera = ImportInFrontOfCameraToggle.isOn;
            }
            ConfigManager.SaveConfig();
        }

        void Start()
        {
            // The in-front-of-camera row is shown only in VR mode. Outside VR the setting is
            // forced off, so imports don't use it.
            ImportInFrontOfCameraLabel.transform.parent.gameObject.SetActive(UserPermissions.IsVRMode);
            if (!UserPermissions.IsVRMode)
            {
                ConfigManager.Instance.General.OffsetImport.ImportInFrontOfCamera = false;
            }
            // Clears the selected rows after a successful import, and also after joining a session
            // that already has a file in its environment.
            Singleton<ModelImportBase>.Instance.OnImportSucceed += (ISceneScript x) =>
            {
                RemoveAllFils();
            };

            // A disconnect while _staySelection is set restarts the load through LoadProcessCheck.
            Singleton<NetworkManager>.Instance.OnDisconnect += (DisconnectCause x) => OnDisconnectNetwork(x);
            Singleton<NetworkManager>.Instance.OnJoinSuccessful += () =>
            {
                if (UserPermissions.IsFileInEnvironment)
                {
                    RemoveAllFils();
                }
            };
        }

        private void OnEnable()
        {
            // Re-enabling the page drops the pending-selection flag, so a later disconnect doesn't
            // trigger a load.
            if (_staySelection)
            {
                _staySelection = false;
            }
            UpdateButtons();
        }        

        private void UpdateButtons()
        {
            ImportInFrontOfCameraLabel.transform.parent.gameObject.SetActive(UserPermissions.IsVRMode);
            if (!UserPermissions.IsVRMode)
            {
                ConfigManager.Instance.General.OffsetImport.ImportInFrontOfCamera = false;
                ConfigManager.SaveConfig();
            }

            // Each button's interactable state comes straight from UserPermissions, and it is
            // re-read on every call.
            ImportButton.interactable = UserPermissions.IsImportButtonActive;
            AddButton.interactable = UserPermissions.IsAddFileButtonActive;
            BrowseButton.interactable = UserPermissions.IsBrowseButtonActive;
            BrowseButton.GetComponentInChildren<TMP_Text>().color = defaultColor;

            // When the option isn't available, the toggle is turned off before being made
            // non-interactable, and the config value is forced to false and saved, so a stored
            // true doesn't survive.
            if (UserPermissions.IsImportInFrontOfCameraActive)
            {
                ImportInFrontOfCameraLabel.color = TextActiveColor;
                ImportInFrontOfCameraToggle.interactable = true;
                ImportInFrontOfCameraToggle.isOn = ConfigManager.Instance.General.OffsetImport.ImportInFrontOfCamera;
            }
            else
            {
                ImportInFrontOfCameraLabel.color = TextDeactiveColor;
                ImportInFrontOfCameraToggle.isOn = false;
                ConfigManager.Instance.General.OffsetImport.ImportInFrontOfCamera = false;
                ConfigManager.SaveConfig();
                ImportInFrontOfCameraToggle.interactable = false;
            }
        }

        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            _headline.text = Singleton<LocalizationManager>.Instance.Messages.H_DATA.Msg;
            _selectedFilesLabel.text = Singleton<LocalizationManager>.Instance.Messages.IMPORT_SELECTED.Msg;
            ImportButton.GetComponentInChildren<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.B_LOAD.Msg;
            AddButton.GetComponentInChildren<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.B_ADD.Msg;
            ImportInFrontOfCameraLabel.text = Singleton<LocalizationManager>.Instance.Messages.IMPORT_ZERO_OFFSET.Msg;
            ImportInFrontOfCameraTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_ZERO_OFFSET.Msg;

            // Iterates over a copy of the list. Every row label gets the same localized text.
            if (rowObject.Count > 0)
            {
                foreach (MenuRowObject mro in new List<MenuRowObject>(rowObject))
                {
                    mro.Label = Singleton<LocalizationManager>.Instance.Messages.SPOTS_NAME.Msg;
                }
            }
        }

        public void OpenFileBrowser()
        {
            // The data page entry is deactivated while the runtime browser is open, and
            // FilesSelected reactivates it.
            MyMainMenu.Left.DataSubMenu.SetPageActive(PagesType, false);
            ((RuntimeBrowser)MyMainMenu.Screen.OpenPage(ScreenPages.RuntimeBrowser)).OpenRuntimeFileBrowser(FilesSelected);
        }

        private void FilesSelected(string[] selectedFiles)
        {
            // Set even when nothing was picked, so a cancelled browse still counts as a kept
            // selection.
            _staySelection = true;
            MyMainMenu.Left.DataSubMenu.SetPageActive(PagesType, true);
            if (selectedFiles == null || selectedFiles.Length == 0)
            {
                return;
            }
            foreach (string uri in selectedFiles)
            {
                // Empty strings are skipped. Every other URI gets both a row and an entry in
                // SelectedFiles, in the same order.
                if (uri != "")
                {
                    GameObject row = Instantiate(DefaultItem, _selectedFilesContainer);
                    row.SetActive(true);
                    MenuRowObject mro = row.GetComponent<MenuRowObject>();
                    mro.Changeable = false;
                    mro.Label = Singleton<LocalizationManager>.Instance.Messages.SPOTS_NAME.Msg;
                    mro.Text = IOUtility.GetFileName(uri);
                    rowObject.Add(mro);
                    // The row index passed to OnDelete is treated as one-based: x = 1 removes
                    // SelectedFiles[0]. The row is also dropped from rowObject, and the buttons
                    // are refreshed.
                    mro.OnDelete = (int x) =>
                    {
                        Singleton<MenuComands>.Instance.SelectedFiles.RemoveAt(x - 1);
                        UpdateButtons();
                        rowObject.Remove(mro);
                    };
                    Singleton<MenuComands>.Instance.SelectedFiles.Add(uri);
                }
            }
            UpdateButtons();
        }

        private void RemoveAllFils()
        {
            // Iterates over a copy so that rowObject may change while rows are being removed.
            foreach (MenuRowObject mro in new List<MenuRowObject>(rowObject))
            {
                mro.RemoveRowElement();
            }
            UpdateButtons();
        }

        /// <summary>
        /// Returns true only when the load may start now. The offline room is entered first if
        /// permissions require it. Leaving the network is checked before clearing the scene, and
        /// either one defers the load and returns false.
        /// </summary>
        private bool ProcessCheck()
        {
            if (UserPermissions.EnterOfflineRoom())
            {
                Singleton<CoopManager>.Instance.EnterOfflineRoom();
            }

            if (CheckLeaveNetwork())
            {
                return false;
            }

            if (CheckClearScene())
            {
                return false;
            }

            return true;
        }
        private bool CheckClearScene()
        {
            if (UserPermissions.CheckBeforeClosing())
            {
                _staySelection = true;
                // After the user confirms, ClearLoading clears the environment and calls
                // LoadProcessCheck again, which then passes this check. That retry always takes
                // the load path, even when the request came from Add.
                Singleton<MenuSwitcher>.Instance.ClearLoading(MyMainMenu, () => ClearLoading());
                return true;
            }
            return false;
        }
        private bool CheckLeaveNetwork()
        {
            if (UserPermissions.IsOnlineJoiner)
            {
                _staySelection = true;
                // The callback switches AutoConnect peers to Suppress, clears the environment and
                // enters the offline room. The load isn't restarted here; with _staySelection set,
                // OnDisconnectNetwork restarts it when the network reports a disconnect.
                Singleton<MenuSwitcher>.Instance.LeaveNetwork(MyMainMenu, () =>
                {
                    Singleton<PeerManager>.Instance.SwitchPeersLocalStatus(PeerUIStatus.AutoConnect, PeerUIStatus.Suppress);
                    LeaveNetwork();
                });
                return true;
            }
            return false;
        }

        private void LeaveNetwork()
        {
            Singleton<ApplicationManager>.Instance.ClearEnvironment();
            Singleton<CoopManager>.Instance.EnterOfflineRoom();
        }

        private void ClearLoading()
        {
            Singleton<ApplicationManager>.Instance.ClearEnvironment();
            LoadProcessCheck();
        }

        private void OnDisconnectNetwork(DisconnectCause cause)
        {
            if (_staySelection)
            {
                LoadProcessCheck();
            }
        }

        private void LoadProcessCheck()
        {
            // The file list is read before ProcessCheck runs, because ProcessCheck may defer the
            // load instead of starting it.
            List<string> files = Singleton<MenuComands>.Instance.SelectedFiles;
            if (ProcessCheck())
            {
                Singleton<Networking.NetworkFile.FileManager>.Instance.StartLoadProcess(files, MyMainMenu.Type);
                // _staySelection is cleared only after a load has started, so a deferred load
                // stays pending.
                _staySelection = false;
            }
        }

        private void AddProcessCheck()
        {
            List<string> files = Singleton<MenuComands>.Instance.SelectedFiles;
            if (ProcessCheck())
            {
                // Works like LoadProcessCheck, but appends the files through StartAddLoadProcess.
                Singleton<Networking.NetworkFile.FileManager>.Instance.StartAddLoadProcess(files, MyMainMenu.Type);
                _staySelection = false;
            }
        }
    }
}
