/*
 * Drives the colors of a hand-menu button's text, icons and background panel in response to press,
 * click, toggle, hover and suppress events. Initialize from the base class calls InitializeLokal.
 * That resets the colors and subscribes to ButtonHandMenu or ToggleHandMenu events, chosen by the
 * runtime type of the given object. It then initializes the required sibling components and the
 * collision object. A press sets the pressed color and starts a coroutine that polls the collision
 * until the press ends and the look returns to default. The inherited _typeColor records whether
 * the current look is default or pressed, and the press coroutine runs only while it stays
 * pressed.
 */
using MellaRix.Interactions;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI.HandMenu
{
    [RequireComponent(typeof(ButtonCustomLayout))]
    [RequireComponent(typeof(HandMenuButtonInteraction))]
    [RequireComponent(typeof(HandMenuButtonSuppress))]
    public class HandMenuButtonComponent : HandMenuButtonComponentBase
    {
        public SpriteRenderer BackIcon;
        public SpriteRenderer FrontIcon;
        /// <summary>
        /// Starts as an empty handler so HandMenuButtonSuppress can invoke it with no subscriber;
        /// calls made before Start runs reach only this empty handler.
        /// </summary>
        public Action<bool> OnSuppress = x => { };

        public Color DefaultTextColor = new Color(0f, 0f, 0f, 255f);

        public Color HoverColor = new Color(140f, 140f, 140f, 80f);
        public Color DistanceHoverColor = new Color(140f, 140f, 140f, 80f);
        public Color PressedColor = new Color(22f, 175f, 230f, 255f);
        public Color HoverDefaultColor = new Color(140f, 140f, 140f, 50f);

        public bool IsHover = true;
        public HandMenuButtonCollision ButtonCollision;

        private ButtonHandMenu _button;
        private ToggleHandMenu _toggle;
        protected HandMenuButtonBase _buttonBase;

        private HandMenuButtonInteraction _buttonInteraction;
        private ButtonCustomLayout _buttonCustomLayout;
        private HandMenuButtonSuppress _buttonSuppress;

        public bool IsDistanceHover = false;

        private void Start()
        {
            OnSuppress += ButtonSuppress;
        }

        private void ButtonSuppress(bool suppress)
        {
            // Toggles leave _button null, so suppression only affects plain buttons.
            if (_button == null)
                return;

            // Releasing suppression changes nothing here. Clearing an active press resets
            // _typeColor to default, which also ends the ButtonPress loop at its next check.
            if (suppress && _button.IsPressed == true)
            {
                SetDefaultColor();
                _button.IsPressed = false;
            }
        }

        protected override void InitializeLokal(HandMenuButtonBase buttonBase)
        {
            base.InitializeLokal(buttonBase);

            _buttonBase = buttonBase;

            SetDefaultColor();

            // Subscriptions happen here, so calling Initialize twice would subscribe the handlers
            // twice.
            ButtonsDiscovery();

            ButtonInteraction();
        }

        public override void SetDefaultColor()
        {
            base.SetDefaultColor();
            _typeColor = HandMenuColorSwitchType.DefaultColor;
            SetColor(Default);
        }

        private void ButtonInteraction()
        {
            _buttonSuppress = GetComponent<HandMenuButtonSuppress>();
            _buttonSuppress.Initialize(this);

            _buttonInteraction = GetComponent<HandMenuButtonInteraction>();
            // Hover distance is measured from the background panel's transform, so that transform
            // acts as the button center.
            _buttonInteraction.Initialize(BackgroundPanel.transform);

            _buttonCustomLayout = GetComponent<ButtonCustomLayout>();
            _buttonCustomLayout.Initialize(_buttonBase, this);

            _buttonInteraction.OnHover += Hover;
            _buttonInteraction.OnDistanceHover += DistanceHover;

            // ButtonCollision is assigned in the inspector and must be set before initialization.
            ButtonCollision.Initialize(_buttonBase, _buttonInteraction);
        }

        private void ButtonsDiscovery()
        {
            // If the object is neither type, no press or toggle handlers are attached and only
            // hover coloring works.
            if (_buttonBase is ButtonHandMenu)
            {
                _button = _buttonBase as ButtonHandMenu;
                _button.OnButtonPress += OnPressButton;
                _button.OnClick += OnClickButton;
            }
            else if (_buttonBase is ToggleHandMenu)
            {
                _toggle = _buttonBase as ToggleHandMenu;
                _toggle.OnToggle += OnToggle;
            }
        }

        private IEnumerator ButtonPress()
        {
            // Each pass spans three frames, and the loop stops once something sets _typeColor away
            // from PressedColor.
            while (_typeColor == HandMenuColorSwitchType.PressedColor)
            {
                yield return null;

                // Contact ending counts as the release that completes the click.
                if (ButtonCollision.IsCollid == false)
                {
                    _button.OnClick.Invoke();
                    OnClickButton();
                }
                yield return null;
                // A disabled collision object is treated as a release too, since it can no longer
                // report contact.
                if (ButtonCollision.isActiveAndEnabled == false)
                {
                    _button.OnClick.Invoke();
                    OnClickButton();
                }
                yield return null;
            }
        }

        public override void SetPressedColor()
        {
            base.SetPressedColor();
            SetColor(PressedColor);
        }

        private void OnToggle(bool isToggled)
        {
            if (isToggled == true)
            {
                // Toggles use no coroutine; the color simply follows the toggle state.
                _typeColor = HandMenuColorSwitchType.PressedColor;
                SetColor(PressedColor);
            }
            else
            {
                SetDefaultColor();
            }
        }

        private void OnPressButton()
        {
            _typeColor = HandMenuColorSwitchType.PressedColor;
            SetColor(PressedColor);

            _ = StartCoroutine(ButtonPress());
        }

        private void OnClickButton()
        {
            SetDefaultColor();
        }

        private void Hover(bool isHover)
        {
            if (_buttonBase == null)
                return;

            SetHoverColor(isHover);
        }

        private void DistanceHover(bool isHover)
        {
            if (_buttonBase == null)
                return;

            SetDistanceHoverColor(isHover);
        }

        private void SetDistanceHoverColor(bool isHover)
        {
            // Leaving hover restores HoverDefaultColor, not whatever color the panel had before.
            if (IsDistanceHover == true)
                BackgroundPanel.color = isHover ? DistanceHoverColor : HoverDefaultColor;
        }

        private void SetHoverColor(bool isHover)
        {
            if (IsHover == true)
                BackgroundPanel.color = isHover ? HoverColor : HoverDefaultColor;
        }

        private void SetColor(Color color)
        {
            // The text switches to DefaultTextColor only when the requested color equals Default;
            // the icons always take the requested color.
            Name.color = color == Default ? DefaultTextColor : color;
            FrontIcon.color = color;
            BackIcon.color = color;
        }
    }
}
