/*
 * Runs the tools side menu with buttons for teleport points, graspable selection and the scene
 * toolbar; each click opens its page and moves the selection marker. In a Left-type main menu all
 * three buttons are hidden and no default button is set. Otherwise teleport points is the default,
 * and the scene toolbar shows only with the desktop object movement permission.
 */
using MellaRix.Localization;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace MellaRix.UI
{
    public class ToolsSubMenu : LeftSubMenu
    {
        [SerializeField] private Button _teleportPoints;
        [SerializeField] private Button _graspableSelection;
        [SerializeField] private Button _sceneToolBar;

        private void Start()
        {
            if (MyMainMenu.Type == MenuTypes.Left)
            {
                _teleportPoints.gameObject.SetActive(false);
                _graspableSelection.gameObject.SetActive(false);
                _sceneToolBar.gameObject.SetActive(false);
            }
            else
            {
                _sceneToolBar.gameObject.SetActive(UserPermissions.IsDesktopObjectMovement);
            }
            
            Singleton<LocalizationManager>.Instance.OnLocalizationChanged += UpdateLocalization;
        }

        protected override void Instantiate()
        {
            base.Instantiate();
            _teleportPoints.onClick.AddListener(() => { MyMainMenu.Screen.OpenPage(ScreenPages.TeleportPoints); SwitchSelection(_teleportPoints); });
            _graspableSelection.onClick.AddListener(() => { MyMainMenu.Screen.OpenPage(ScreenPages.GraspableSelection); SwitchSelection(_graspableSelection); });
            _sceneToolBar.onClick.AddListener(() => { MyMainMenu.Screen.OpenPage(ScreenPages.ToolsPanel); SwitchSelection(_sceneToolBar); });

            // Only non-Left menus get a default button and marker; MenuLeft does not register this
            // submenu in a Left-type menu, so it is never activated there.
            if (MyMainMenu.Type != MenuTypes.Left)
            {
                _activeButton = _teleportPoints;
                _activeSelection = Instantiate(_selectionPrefab, _activeButton.transform.position, _activeButton.transform.rotation, _activeButton.transform);
            }

            Singleton<LocalizationManager>.Instance.OnLocalizationChanged += UpdateLocalization;
        }

        protected override void UpdateLocalization()
        {
            // includeInactive is true, so the labels of buttons hidden in Start are still updated.
            _teleportPoints.GetComponentInChildren<TMP_Text>(true).text = Singleton<LocalizationManager>.Instance.Messages.H_TOOLS_SPOTS.Msg;
            _graspableSelection.GetComponentInChildren<TMP_Text>(true).text = Singleton<LocalizationManager>.Instance.Messages.H_TOOLS_GRASP.Msg;
            _sceneToolBar.GetComponentInChildren<TMP_Text>(true).text = Singleton<LocalizationManager>.Instance.Messages.H_TOOLS_TOOLS.Msg;
        }
    }
}
