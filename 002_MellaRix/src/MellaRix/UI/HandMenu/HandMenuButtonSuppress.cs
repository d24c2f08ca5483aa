/*
 * Links one button to HandMenuManager's suppress and release events. Suppress marks the button's
 * child collision as suppressed and raises the component's OnSuppress(true), and release reverses
 * both. Initialize must run first, because it subscribes to the singleton and finds the collision
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI.HandMenu
{
    public class HandMenuButtonSuppress : MonoBehaviour
    {
        Button _button;
        private HandMenuButtonCollision _buttonCollision;
        private HandMenuButtonComponent _handMenuButtonComponent;

        public void Initialize(HandMenuButtonComponent handMenuButtonComponent)
        {
            _handMenuButtonComponent = handMenuButtonComponent;
            Singleton<HandMenuManager>.Instance.OnButtonSuppress += ButtonSuppress;
            Singleton<HandMenuManager>.Instance.OnButtonSuppressReleased += ButtonSuppressReleased;
            // The true argument includes inactive children, so the collision is found even when
            // its object is disabled.
            _buttonCollision = GetComponentInChildren<HandMenuButtonCollision>(true);

        }

        private void ButtonSuppressReleased()
        {
            ButtonInteractable(true);
        }

        private void ButtonSuppress()
        {
            ButtonInteractable(false);
        }

        /// <summary>
        /// The enable flag is inverted on both targets, because their setting means suppressed
        /// rather than enabled.
        /// </summary>
        private void ButtonInteractable(bool enable)
        {
            _buttonCollision.Suppress = !enable;
            _handMenuButtonComponent.OnSuppress.Invoke(!enable);
        }
    }
}
