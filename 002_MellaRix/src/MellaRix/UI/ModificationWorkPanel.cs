/*
 * Work panel with three mode buttons (selection, position and rotation) and a finish button. A
 * single highlight object is instantiated from a prefab on first use and is moved under whichever
 * mode button was clicked. A select or deselect from the SelectionManager, enabling the page,
 * finishing, or deactivating the page each simulate a click on the selection button, which returns
 * the highlight to selection mode. That click only happens while the page object is active.
 */
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Localization;
using MellaRix.Selection;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class ModificationWorkPanel : ScreenPage
    {
        #region Editor Setup

        [Header("Localization")]

        [SerializeField]
        private TMPro.TMP_Text _headline;

        [Header("Buttons")]

        [SerializeField]
        public Button _selectionButton;

        [SerializeField]
        private Button _positionButton;

        [SerializeField]
        private Button _rotationButton;

        [SerializeField]
        private Button _finishedButton;

        [Header("Selection Prefab")]

        [SerializeField]
        private GameObject _prefabSelection;

        /// <summary>
        /// This highlight instance is shared by all three mode buttons and stays null until the
        /// first UpdateSelection call.
        /// </summary>
        private GameObject _activeSelection;

        #endregion

        /// <summary>
        /// Override of menu page awake method
        /// </summary>
        private void Awake()
        {
            // Both events ignore the component passed in and only reset the panel to selection
            // mode.
            Singleton<SelectionManager>.Instance.OnSelect += (ComponentScript e) => ActivateSelectionMode();
            Singleton<SelectionManager>.Instance.OnDeselect += (ComponentScript e) => ActivateSelectionMode();

            _selectionButton.onClick.AddListener(delegate {
                UpdateSelection(_selectionButton);
            });
            _positionButton.onClick.AddListener(delegate {
                UpdateSelection(_positionButton);
            });
            _rotationButton.onClick.AddListener(delegate {
                UpdateSelection(_rotationButton);
            });
            _finishedButton.onClick.AddListener(OnFinished);
            
            ActivateSelectionMode();
        }

        /// <summary>
        /// On finished clicking
        /// </summary>
        private void OnFinished()
        {
            DeactiveMenu();
        }

        private void DeactiveMenu()
        {
            ActivateSelectionMode();
        }

        /// <summary>
        /// Desactive page.
        /// </summary>
        public override void DeactivePage()
        {
            base.DeactivePage();
            DeactiveMenu();
        }

        /// <summary>
        /// Activate the selection mode on the modification tool
        /// </summary>
        private void ActivateSelectionMode()
        {
            // Invoking onClick runs the listener added in Awake,
            // UpdateSelection(_selectionButton), together with any other listeners on that button.
            if(gameObject.activeInHierarchy && IsActive)
                _selectionButton.onClick.Invoke();
        }

        /// <summary>
        /// Override of menu page on enable method
        /// </summary>
        private void OnEnable()
        {
            ActivateSelectionMode();
            _headline.text = Singleton<LocalizationManager>.Instance.Messages.CONFIRMATION_TOOLS.Msg;
        }

        /// <summary>
        /// Method to select selection mode and update the active selection's position
        /// </summary>
        /// <param name="caller">The active button</param>
        private void UpdateSelection(Button caller)
        {
            if(_activeSelection == null)
                _activeSelection = Instantiate(_prefabSelection, gameObject.transform, false);
            
            // SetParent keeps the world position by default, so localPosition is zeroed afterwards
            // to centre the highlight on the button. Sibling index 0 places it first among the
            // button's children.
            _activeSelection.transform.SetParent(caller.transform);
            _activeSelection.transform.SetSiblingIndex(0);
            _activeSelection.transform.localPosition = Vector3.zero;
        }
    }
}
