/*
 * Wraps a TMP dropdown and its label so callers can set the label text and enable or disable both
 * together.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix.UI {
    public class DropdownCAD : MonoBehaviour {
        [Header("Colors")]
        [SerializeField]
        private Color LabelEnabledColor = new Color32(65, 60, 56, 255);

        [SerializeField]
        private Color LabelDisabledColor = new Color32(154, 154, 154, 255);

        [Header("Dropdown Elements")]
        [SerializeField]
        private TMP_Text _label;

        [SerializeField]
        private TMP_Dropdown _list;

        public string Label {
            set { _label.text = value; }
        }

        public TMP_Dropdown List {
            get {
                return _list;
            }
        }

        /// <summary>
        /// Disabling blocks input on the dropdown and greys the label; enabling restores
        /// interaction and the dark enabled colour.
        /// </summary>
        public void SetActive(bool value) {
            List.interactable = value;
            if (value) {
                _label.color = LabelEnabledColor;
            }
            else {
                _label.color = LabelDisabledColor;
            }
        }
    }
}
