using UnityEngine;

namespace MellaRix.UI.HandMenu
{
    /// <summary>
    /// The button's collider: a fingertip trigger (HandMenuTriger) entering presses the button and
    /// leaving releases it. While suppressed, touches press nothing.
    /// </summary>
    [RequireComponent(typeof(Collider))]
    public class HandMenuButtonCollision : MonoBehaviour
    {
        private HandMenuButtonBase _buttonBase;
        private HandMenuButtonInteraction _interaction;
        private int _contacts;

        /// <summary>
        /// True while a fingertip touches the button.
        /// </summary>
        public bool IsCollid => _contacts > 0;

        public bool Suppress { get; set; }

        public void Initialize(HandMenuButtonBase buttonBase, HandMenuButtonInteraction interaction)
        {
            _buttonBase = buttonBase;
            _interaction = interaction;
        }

        /// <summary>
        /// A fingertip points at the button from a distance.
        /// </summary>
        public void OnHover()
        {
            if (_interaction != null)
            {
                _interaction.OnHoverBone();
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.GetComponent<HandMenuTriger>() == null)
            {
                return;
            }
            _contacts++;
            if (_contacts == 1 && !Suppress && _buttonBase != null)
            {
                _buttonBase.Press();
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.GetComponent<HandMenuTriger>() == null || _contacts == 0)
            {
                return;
            }
            _contacts--;
            if (_contacts == 0 && _buttonBase != null)
            {
                _buttonBase.Release();
            }
        }

        private void OnDisable()
        {
            _contacts = 0;
            if (_buttonBase != null)
            {
                _buttonBase.Release();
            }
        }
    }
}
