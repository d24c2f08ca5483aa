/*
 * Toggle-driven menu entry. When its Toggle changes, getsToggled either switches its own content
 * objects directly or, if a MenuSelectionBase was attached through Initialize, leaves the decision
 * to that selection. Setting isOn from code detaches getsToggled around the write, so a
 * programmatic change does not re-enter the toggle handling. That setter also leaves getsToggled
 * registered afterward. The Toggle component is found lazily, because members can be used before
 * Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    [RequireComponent(typeof(Toggle))]
    public class MenuObject : MonoBehaviour
    {
        public GameObject[] _menuContents = new GameObject[1];
        private MenuSelectionBase attachedMenuSelectionSwitch = null;
        private Toggle _menuToggle;
        public bool isOn
        {
            get
            {
                if (_menuToggle == null) _menuToggle = GetComponent<Toggle>();
                return _menuToggle.isOn;
            }
            private set
            {
                if (_menuToggle == null) _menuToggle = GetComponent<Toggle>();
                // Skipping unchanged values avoids touching the listener list; example:
                // SwitchMenuContent(true) on a toggle that is already on changes nothing.
                if (_menuToggle.isOn != value)
                {
                    _menuToggle.onValueChanged.RemoveListener(getsToggled);
                    _menuToggle.isOn = value;
                    _menuToggle.onValueChanged.AddListener(getsToggled);
                }
            }
        }

        public bool Interactable
        {
            get
            {
                return _menuToggle.interactable;
            }
            set
            {
                if (_menuToggle == null) _menuToggle = GetComponent<Toggle>();
                _menuToggle.interactable = value;
            }
        }
        void Awake()
        {
            if (_menuToggle == null) _menuToggle = GetComponent<Toggle>();
        }

        public void Initialize(MenuSelectionBase switchSelection)
        {
            attachedMenuSelectionSwitch = switchSelection;
        }

        public void getsToggled(bool value)
        {
            if (attachedMenuSelectionSwitch == null)
            {
                SwitchMenuContent(value);
                return;
            }
            // With a selection attached, that selection decides what happens; the local content is
            // not switched here.
            attachedMenuSelectionSwitch.ContentGetsToggled(this);
        }

        public void SwitchMenuContent(bool value)
        {
            // Content objects are switched before the toggle state is updated to match.
            foreach (GameObject obj in _menuContents)
            {
                obj.SetActive(value);
            }
            isOn = value;
        }

        /// <summary>
        /// Requires a selection attached by Initialize.
        /// </summary>
        public void AllowToggling(bool value)
        {
            attachedMenuSelectionSwitch.TogglingAllowed = value;
        }
    }
}
