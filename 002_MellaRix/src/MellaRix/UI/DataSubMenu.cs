/*
 * Runs the data side menu: four buttons that each open a data page (import, save, export, extract)
 * and move the selection marker onto themselves. Instantiate, called once through
 * LeftSubMenu.Initialize, wires the clicks, sets which buttons are visible on each platform and
 * subscribes to the save, import, export, transmission and environment events. Every start event
 * calls BlockButtons, which makes all four buttons non-interactable. Every success or failure
 * calls UpdateButtons, which re-enables them according to platform, loaded file and license.
 */
using UnityEngine;
using UnityEngine.UI;
using MellaRix.Data.Save;
using MellaRix.Data.Import;
using MellaRix.UI;
using MellaRix.Networking.PeerNetwork;
using MellaRix.Audio;
using Photon.Pun;
using TMPro;
using MellaRix.Localization;
using System;

namespace MellaRix.UI
{
    public class DataSubMenu : LeftSubMenu
    {
        [SerializeField] private Button _import;
        [SerializeField] private Button _save;
        [SerializeField] private Button _export;
        [SerializeField] private Button _extract;
        protected override void Instantiate()
        {
            base.Instantiate();
            InstantiateEventButton();

            // The extract button is hidden on every platform here; UpdateButtons can still change
            // its interactable state, but it stays invisible.
            bool showButtonExtract = false;
            _extract.gameObject.SetActive(showButtonExtract);
            // On Android, save and export are hidden entirely; elsewhere they start visible but
            // greyed until UpdateButtons finds a file in the environment.
            if (UserPermissions.IsAndroid)
            {
                _export.gameObject.SetActive(false);
                _save.gameObject.SetActive(false);
            }
            else
            {
                SetInteractible(false, _save);
                SetInteractible(false, _export);
            }

            // Import is the default page: SetSubMenuActive replays a click on _activeButton
            // whenever this menu becomes active, so it must be set before the menu is first shown.
            _activeButton = _import;
            _activeSelection = Instantiate(_selectionPrefab, _activeButton.transform.position, _activeButton.transform.rotation, _activeButton.transform);

            Singleton<LocalizationManager>.Instance.OnLocalizationChanged += UpdateLocalization;
            Singleton<ApplicationManager>.Instance.OnEnvironmentCleared += UpdateButtons;

            // Only on Android does a starting peer transmission block the buttons.
            if (UserPermissions.IsAndroid)
                Singleton<PeerNetworkManager>.Instance.OnTransmissionStarted += BlockButtons;
            
            InstantiateEventFileManager();
            InstantiateEventCADImport();
        }
        private void InstantiateEventCADImport()
        {
            Singleton<ICADExportManager>.Instance.OnExportStarted.AddListener(BlockButtons);
            Singleton<ICADExportManager>.Instance.OnExportSucceed.AddListener((string _) => UpdateButtons());
            Singleton<ICADExportManager>.Instance.OnExportFailed.AddListener((Exception _) => UpdateButtons());
            Singleton<ModelImportBase>.Instance.OnImportStarted += BlockButtons;
            // A successful import also moves the selection marker back to import without opening
            // its page.
            Singleton<ModelImportBase>.Instance.OnImportSucceed += (ISceneScript _) => { UpdateButtons(); SetDefaultButton(); };
            Singleton<ModelImportBase>.Instance.OnImportFailed += (Exception _) => UpdateButtons();
        }

        private void SetDefaultButton()
        {
            SwitchSelection(_import);
        }

        private void InstantiateEventFileManager()
        {
            Singleton<ModelSaveManager>.Instance.OnSaveStarted += () => BlockButtons();
            Singleton<ModelSaveManager>.Instance.OnSaveSucceed += () => UpdateButtons();
            Singleton<ModelSaveManager>.Instance.OnSaveFailed += (Exception x) => UpdateButtons();
        }

        private void InstantiateEventButton()
        {
            _import.onClick.AddListener(() => { MyMainMenu.Screen.OpenPage(ScreenPages.DataImport); SwitchSelection(_import); });
            _save.onClick.AddListener(() => { MyMainMenu.Screen.OpenPage(ScreenPages.DataSave); SwitchSelection(_save); });
            _export.onClick.AddListener(() => { MyMainMenu.Screen.OpenPage(ScreenPages.DataExport); SwitchSelection(_export); });
            _extract.onClick.AddListener(() => { MyMainMenu.Screen.OpenPage(ScreenPages.DataExtract); SwitchSelection(_extract); });
        }

        /// <summary>
        /// An exception while setting the labels stops the remaining assignments and is discarded,
        /// so labels already set keep their new text.
        /// </summary>
        protected override void UpdateLocalization()
        {
            try
            {
                _import.GetComponentInChildren<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.H_DATA_IMPORT.Msg;
                _save.GetComponentInChildren<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.H_DATA_SAVE.Msg;
                _export.GetComponentInChildren<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.H_DATA_EXPORT.Msg;
                _extract.GetComponentInChildren<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.H_DATA_EXTRACT.Msg;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Only toggles interactable and leaves the colors alone, unlike SetInteractible, so
        /// blocked buttons keep whatever tint they last had.
        /// </summary>
        private void BlockButtons()
        {
            _import.interactable = false;
            _save.interactable = false;
            _export.interactable = false;
            _extract.interactable = false;
        }

        /// <summary>
        /// Import is always re-enabled, and extract only on Android builds outside the editor. Save
        /// and export need both a file in the environment and a non-free license; e.g. with a file
        /// loaded on a free license, both stay greyed with InactiveColor.
        /// </summary>
        private void UpdateButtons()
        {
            SetInteractible(true, _import);
            if (UserPermissions.IsAndroid && !UserPermissions.IsEditor)
                SetInteractible(true, _extract);

            if (UserPermissions.IsFileInEnvironment && !Singleton<ILicenseManager>.Instance.IsFreeVersion)
            {
                SetInteractible(true, _save);
                SetInteractible(true, _export);
            }
            else
            {
                SetInteractible(false, _save);
                SetInteractible(false, _export);
            }
        }
    }
}
