using UnityEngine;

namespace MellaRix.UI
{
    /// <summary>
    /// Class representing a screen page, a part of a main menu
    /// </summary>
    public abstract class ScreenPage : MonoBehaviour, IScreenPage, ILocalization
    {
        #region Public Variables

        /// <summary>
        /// The Page Type of this object
        /// </summary>
        public ScreenPages PagesType;

        #endregion

        #region Private Variables

        private MainMenu _myMainMenu;
        protected MainMenu MyMainMenu {
            get {
                // Falls back to searching the parents when the property is used before Initialize.
                if(_myMainMenu == null) {
                    _myMainMenu = GetComponentInParent<MainMenu>();
                }
                return _myMainMenu;
            }
        }

        public bool IsActive {
            get {
                return gameObject.activeSelf;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the MenuPage and subscribes to main menu events
        /// </summary>
        public void Initialize(MainMenu myMainMenu, MenuScreen menuScreen)
        {
            _myMainMenu = myMainMenu;
            _myMainMenu.OnUpdataUIElement += UpdataUIElement;
            // Every page listens to page changes and shows itself only when its own type is
            // chosen. So PagesType must be unique and set before any page change.
            menuScreen.OnPageChanged += (ScreenPages x) => SetPageActive(x);

            // Subclass setup runs while the page is still in its scene state; the page is hidden
            // afterwards.
            InitializeLocal();

            SetActive(false);
        }

        protected virtual void InitializeLocal()
        {
        }

        /// <summary>
        /// Set the active state to the MenuPage. On activating the 
        /// Localisation will be updated.
        /// </summary>
        /// <param name="value">Sets the gameObject active or not</param>
        private void SetActive(bool value)
        {
            if(value) {
                // Localization is refreshed on every activation request, even when the page is
                // already visible.
                UpdateLocalization();
            }

            // PanelEnable fires only on a real change of state, never for a repeated request.
            if(gameObject.activeSelf != value) {
                gameObject.SetActive(value);
                PanelEnable(value);
            }
        }

        /// <summary>
        /// Action will trigger when panel enable / desable
        /// </summary>
        /// <param name="isEnable"></param>
        protected virtual void PanelEnable(bool isEnable)
        {
        }

        /// <summary>
        /// Opens the page if PageType matches with PageType
        /// </summary>
        /// <param name="screenPages">PageType which should be opened</param>
        private void SetPageActive(ScreenPages screenPage)
        {
            SetActive(screenPage == PagesType);
        }

        /// <summary>
        /// Update the Localization in this page.
        /// Use only localization manger as data source!
        /// </summary>
        public virtual void UpdateLocalization()
        {
        }

        /// <summary>
        /// Update the panel ui
        /// </summary>
        public virtual void UpdataUIElement()
        {
        }

        /// <summary>
        /// Desactive page.
        /// </summary>
        public virtual void DeactivePage()
        {
            MyMainMenu.Screen.OpenPage(ScreenPages.None);
        }

        #endregion
    }
}
