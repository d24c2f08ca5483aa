/*
 * Base for menu-bar buttons. A MenuBar calls Initialize, which wires the Button click to
 * ToggleButtonFunctionality. Normal-style buttons send clicks to Press. Toggle-style buttons first
 * let MyMainMenu.Bar.SwitchContent untoggle any other active button, then flip IsToggled and call
 * Activate or Deactivate. Subclasses fill in these hooks and UpdateLocalization, which reruns on
 * enable, on Start and on each localization change.
 */
using MellaRix.Localization;
using TMPro;
using UIWidgets;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MellaRix.UI
{
    [RequireComponent(typeof(Button))]
    public abstract class BarButton : MonoBehaviour
    {
        public MenuBarType ButtonType;
        [SerializeField] 
        private ButtonStyles _style = ButtonStyles.Normal;

        public MainMenu MyMainMenu { get; protected set; }
        public Button Button { get; protected set; }

        public ButtonStyles Style
        {
            get { return _style; }
        }

        private bool _isToggled = false;
        public bool IsToggled
        {
            get { return _isToggled; }
            protected set { _isToggled = value; }
        }

        /// <summary>
        /// Initialize must have run first, since Button is only assigned there. Exit-type buttons
        /// ignore the value and stay interactable, so disabling the whole bar never locks Exit.
        /// </summary>
        public bool Interactable
        {
            get { return Button.interactable; }
            set {
                if (ButtonType != MenuBarType.Exit)
                    Button.interactable = value;
                else
                    Button.interactable = true;
            }
        }

        public int ValueChanged { get; private set; } = 0;

        void Start()
        {
            LocalizationManager.Instance.OnLocalizationChanged += UpdateLocalization;
            UpdateLocalization();
        }

        void OnEnable()
        {
            UpdateLocalization();
        }

        public virtual void Initialize(MainMenu myMainMenu)
        {
            MyMainMenu = myMainMenu;
            Button = GetComponent<Button>();
            Button.onClick.AddListener(() => ToggleButtonFunctionality());
            InitializeBarButton();
        }
        public virtual void UpdateLocalization() { }
        protected virtual void InitializeBarButton() { }

        public void SetActive(bool value)
        {
            if (gameObject == null)
            {
                Debug.LogError(" Mode==null ");
            }
            gameObject.SetActive(value);
        }

        public void ToggleButtonFunctionality()
        {
            if (Style == ButtonStyles.Normal)
            {
                Press();
                return;
            }

            // Runs before the flip. SwitchContent can then call DeactivatedByOtherToggle on the
            // previously active button, or see that this button is the active one and only remove
            // its highlight.
            MyMainMenu.Bar.SwitchContent(this);
            if (_isToggled)
            {
                _isToggled = false;
                Deactivate();
            }
            else
            {
                _isToggled = true;
                Activate();
            }
        }

        /// <summary>
        /// Clears the toggle without going through SwitchContent, because SwitchContent itself
        /// calls this while it moves the highlight.
        /// </summary>
        public void DeactivatedByOtherToggle()
        {
            _isToggled = false;
            Deactivate();
        }

        protected virtual void Press() { }

        public virtual void Activate() { }
        public virtual void Deactivate() { }
    }
}
