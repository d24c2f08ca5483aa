using System;
using MellaRix.Localization;
using UnityEngine;

namespace MellaRix.UI.HandMenu
{
    /// <summary>
    /// A button of the hand menu (plain, toggle or text). The prefab fixes its type and its place in
    /// the row layout; Initialize binds it to the menu that holds it and to the command dispatcher.
    /// The fingertip's collision calls Press and Release.
    /// </summary>
    public class HandMenuButtonBase : MonoBehaviour
    {
        [SerializeField]
        private HandMenuButtonTypes _menuButtonType;
        [SerializeField]
        private ButtonPositionType _buttonPositionType = ButtonPositionType.Left;
        [SerializeField]
        private ButtonPlaceSizeType _buttonPlaceSizeType = ButtonPlaceSizeType.SmallRound;

        /// <summary>
        /// Raised by a click (plain buttons, when the finger leaves the pressed button).
        /// </summary>
        public Action OnClick = () => { };

        /// <summary>
        /// Raised with the new state whenever a toggle is switched.
        /// </summary>
        public Action<bool> OnToggle = x => { };

        /// <summary>
        /// Sets the label text.
        /// </summary>
        public Action<string> ChangeText = x => { };

        protected ButtonType _buttonType = ButtonType.None;
        protected HandMenuCommand _handMenuCommand;

        private bool _isTouched;
        private bool _isSettingToggle;

        public HandMenuButtonTypes MenuButtonType => _menuButtonType;
        public ButtonType ButtonType => _buttonType;
        public ButtonPositionType ButtonPositionType => _buttonPositionType;
        public ButtonPlaceSizeType ButtonPlaceSizeType => _buttonPlaceSizeType;

        /// <summary>
        /// The hand menu page that holds this button.
        /// </summary>
        public HandMenuTypes MenuType { get; private set; }

        public bool IsToggled { get; protected set; }

        /// <summary>
        /// The visual part of the button (label, panel, icons) that the layout measures.
        /// </summary>
        public HandMenuButtonComponentBase OffsetLayoutScript { get; private set; }

        /// <summary>
        /// Binds the button to its page and the dispatcher. The visual part is initialized first, so
        /// its handlers run before the command handlers of the button itself.
        /// </summary>
        public void Initialize(HandMenuCommand handMenuCommand, HandMenuScript menu)
        {
            _handMenuCommand = handMenuCommand;
            MenuType = menu.MenuType;
            OffsetLayoutScript = GetComponentInChildren<HandMenuButtonComponentBase>(true);
            if (OffsetLayoutScript != null)
            {
                OffsetLayoutScript.Initialize(this);
            }
            InitializeLocal();
            if (_buttonType != ButtonType.Text)
            {
                UpdateLabel();
                Singleton<LocalizationManager>.Instance.OnLocalizationChanged += UpdateLabel;
            }
        }

        /// <summary>
        /// Shows the button's name in the current language.
        /// </summary>
        private void UpdateLabel()
        {
            string label = Singleton<HandMenuManager>.Instance.HandMenuLocalization.GetButtonName(MenuButtonType);
            if (this != null && OffsetLayoutScript != null && OffsetLayoutScript.Name != null && !string.IsNullOrEmpty(label))
            {
                OffsetLayoutScript.Name.text = label;
            }
        }

        /// <summary>
        /// Subclasses set their ButtonType and wire their handlers here.
        /// </summary>
        protected virtual void InitializeLocal()
        {
        }

        /// <summary>
        /// The fingertip touched the button; repeated touches before a release are ignored.
        /// </summary>
        public void Press()
        {
            if (_isTouched)
            {
                return;
            }
            _isTouched = true;
            OnPress();
        }

        /// <summary>
        /// The fingertip left the button.
        /// </summary>
        public void Release()
        {
            if (!_isTouched)
            {
                return;
            }
            _isTouched = false;
            OnReleased();
        }

        protected virtual void OnPress()
        {
        }

        protected virtual void OnReleased()
        {
        }

        /// <summary>
        /// Switches a toggle from code, with the same effects as a press. A switch requested while
        /// one is being handled is ignored, so a handler that refuses the new state cannot recurse.
        /// </summary>
        public void SetToggleEnable(bool enable)
        {
            if (_buttonType != ButtonType.Toggle || _isSettingToggle)
            {
                return;
            }
            _isSettingToggle = true;
            try
            {
                IsToggled = enable;
                OnToggle(enable);
            }
            finally
            {
                _isSettingToggle = false;
            }
        }

        /// <summary>
        /// True while the button shows its default (not pressed) colour.
        /// </summary>
        public bool IsDefaultColor()
        {
            return OffsetLayoutScript == null || OffsetLayoutScript.IsDefaultColor();
        }
    }
}
