/*
 * Runs the settings side menu with one button per settings page; each click opens its page and
 * moves the selection marker, with General as the default. Which buttons are visible is recomputed
 * on Start and on every module change, and the label texts follow localization changes. OnDestroy
 * removes both subscriptions made in Instantiate.
 */
using MellaRix.Moduls;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using MellaRix.Localization;

namespace MellaRix.UI
{
    public class SettingsSubMenu : LeftSubMenu
    {
        [Header("Buttons")]
        public Button General;
        public Button Audio;
        public Button Import;
        public Button Coop;
        public Button Controls;
        public Button MTM;
        public Button Info;

        protected override void Instantiate()
        {
            base.Instantiate();

            General.onClick.AddListener(() => { MyMainMenu.Screen.OpenPage(ScreenPages.SettingsGeneral); SwitchSelection(General); });
            Audio.onClick.AddListener(() => { MyMainMenu.Screen.OpenPage(ScreenPages.SettingsAudio); SwitchSelection(Audio); });
            Import.onClick.AddListener(() => { MyMainMenu.Screen.OpenPage(ScreenPages.SettingsImport); SwitchSelection(Import); });
            Coop.onClick.AddListener(() => { MyMainMenu.Screen.OpenPage(ScreenPages.SettingsNetwork); SwitchSelection(Coop); });
            Controls.onClick.AddListener(() => { MyMainMenu.Screen.OpenPage(ScreenPages.SettingsControls); SwitchSelection(Controls); });
            MTM.onClick.AddListener(() => { MyMainMenu.Screen.OpenPage(ScreenPages.SettingsMTM); SwitchSelection(MTM); });
            Info.onClick.AddListener(() => { MyMainMenu.Screen.OpenPage(ScreenPages.SettingsInfo); SwitchSelection(Info); });
        
            // General is the page reopened when this submenu is first shown, since
            // SetSubMenuActive clicks _activeButton.
            _activeButton = General;
            _activeSelection = Instantiate(_selectionPrefab, General.transform.position, General.transform.rotation, General.transform);

            Singleton<LocalizationManager>.Instance.OnLocalizationChanged += UpdateLocalization;
            Singleton<ModulManager>.Instance.OnModuleChanged += HandleModuleChanged;
        }

        private void Start()
        {
            UpdateModulConfiguration();
        }

        /// <summary>
        /// The changed element is ignored; the whole visibility set is recomputed.
        /// </summary>
        private void HandleModuleChanged(ModuleElement _)
        {
            UpdateModulConfiguration();
        }

        /// <summary>
        /// Unsubscribes from the singletons so they keep no handlers pointing at this destroyed
        /// menu.
        /// </summary>
        private void OnDestroy()
        {
            Singleton<LocalizationManager>.Instance.OnLocalizationChanged -= UpdateLocalization;
            Singleton<ModulManager>.Instance.OnModuleChanged -= HandleModuleChanged;
        }

        /// <summary>
        /// Each button needs an active TMP_Text child, because GetComponentInChildren here skips
        /// inactive objects.
        /// </summary>
        protected override void UpdateLocalization()
        {
            General.GetComponentInChildren<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.H_SETTINGS_GENERAL.Msg;
            Audio.GetComponentInChildren<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.H_SETTINGS_AUDIO.Msg;
            Import.GetComponentInChildren<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.H_SETTINGS_IMPORT.Msg;
            Coop.GetComponentInChildren<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.H_SETTINGS_COOP.Msg;
            Controls.GetComponentInChildren<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.H_SETTINGS_CONTROLS.Msg;
            Info.GetComponentInChildren<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.H_SETTINGS_INFO.Msg;
            MTM.GetComponentInChildren<TMP_Text>().text = Singleton<LocalizationManager>.Instance.Messages.H_SETTINGS_MTM.Msg;
        }

        private void UpdateModulConfiguration()
        {
            // Info is hidden on every platform.
            Info.gameObject.SetActive(false);

            // Android hides Audio, Import, MTM and Controls and returns, so the module check below
            // never runs there.
            if (UserPermissions.IsAndroid)
            {
                Audio.gameObject.SetActive(false);
                Import.gameObject.SetActive(false);
                MTM.gameObject.SetActive(false);
                Controls.gameObject.SetActive(false);
                return;
            }
            
            // Elsewhere, MTM follows the module permission and is re-evaluated on each module
            // change; the other buttons keep their scene visibility.
            MTM.gameObject.SetActive(UserPermissions.IsMTMModule());
        }
    }
}
