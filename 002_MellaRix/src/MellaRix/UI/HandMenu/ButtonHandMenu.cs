using System;

namespace MellaRix.UI.HandMenu
{
    /// <summary>
    /// A plain hand menu button: touching presses it, and the click is sent when the finger leaves.
    /// </summary>
    public class ButtonHandMenu : HandMenuButtonBase
    {
        /// <summary>
        /// Raised when the button is pressed down.
        /// </summary>
        public Action OnButtonPress = () => { };

        public bool IsPressed { get; set; }

        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            _buttonType = ButtonType.Button;
            OnClick += ButtonClick;
        }

        private void ButtonClick()
        {
            IsPressed = false;
            _handMenuCommand.OnButtonClick(MenuButtonType, this);
        }

        protected override void OnPress()
        {
            base.OnPress();
            if (IsPressed)
            {
                return;
            }
            IsPressed = true;
            OnButtonPress();
        }
    }
}
