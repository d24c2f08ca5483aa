using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    /// <summary>
    /// ScrollBarButtons
    /// </summary>
    public class ScrollBarButtons : MonoBehaviour
    {
        #region Attributes

        public float Step = 0.1f;

        private Scrollbar _scrollBar;

        [SerializeField]
        private Button _buttonUp;

        [SerializeField]
        private Button _buttonDown;

        #endregion

        /// <summary>
        /// Default Unity-Method. Called as soon as this Script is loaded
        /// </summary>
        private void Awake()
        {
            // Needs a Scrollbar on the same GameObject; no RequireComponent enforces this.
            _scrollBar = GetComponent<Scrollbar>();
            _buttonUp.onClick.AddListener(ClickedUp);
            _buttonDown.onClick.AddListener(ClickedDown);
        }

        #region Methods

        /// <summary>
        /// Turn the scrollbar - up
        /// </summary>
        public void ClickedUp()
        {
            // Moves by a fixed 0.1 of the scroll range per click and clamps to 0..1. Unity also
            // clamps Scrollbar.value on its own.
            _scrollBar.value += Step;

            if(_scrollBar.value > 1)
            {
                _scrollBar.value = 1;
            }
        }

        /// <summary>
        /// Turn the scrollbar - down
        /// </summary>
        public void ClickedDown()
        {
            _scrollBar.value -= Step;

            if(_scrollBar.value < 0)
            {
                _scrollBar.value = 0;
            }
        }

        #endregion
    }
}
