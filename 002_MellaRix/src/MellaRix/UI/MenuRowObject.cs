/*
 * One editable row in a list: a label, a delete button, and an input field that starts read-only
 * with a placeholder. Selecting the field remembers its text. Deselecting it either reports the
 * new text through OnChange or restores the remembered text. Deleting reports the row's sibling
 * index through OnDelete and then destroys the row. Both callbacks are set-only and replace any
 * previous handler.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    public class MenuRowObject : MonoBehaviour
    {
        [Header("Elements")]
        [SerializeField]
        private TMP_Text _label;
        [SerializeField]
        private Button _button;
        [SerializeField]
        private TMP_InputField _inputfield;

        /// <summary>
        /// The no-op default means the callback can be invoked before anything has been assigned.
        /// </summary>
        private Action<string> _onChange = (string x) => { };
        public Action<string> OnChange
        {
            set
            {
                _onChange = value;
            }
        }

        private Action<int> _onDelete = (int x) => { };
        public Action<int> OnDelete
        {
            set
            {
                _onDelete = value;
            }
        }

        public string Label
        {
            set
            {
                _label.text = value;
            }
        }

        public string Text
        {
            set
            {
                _inputfield.text = value;
            }
        }

        public string Placeholder
        {
            set
            {
                _inputfield.placeholder.GetComponent<TMP_Text>().text = value;
            }
        }

        private string _textBeforeSelection = "";

        public bool Changeable
        {
            get
            {
                return _inputfield.interactable;
            }
            set
            {
                _inputfield.interactable = value;
            }
        }
        public void Awake()
        {
            //klick auf deleteobject
            _button.onClick.AddListener(RemoveRowElement);

            //texteingabe
            _inputfield.onSelect.AddListener(GetCurrentText);
            // Deselect is where an edit is committed or reverted.
            _inputfield.onDeselect.AddListener(UpdateTeleportPoint);

            Changeable = false;
            Placeholder = "Empty field";
        }

        private void OnDestroy()
        {
            // Removes every listener on these UI events, including any added outside this class.
            _button.onClick.RemoveAllListeners();
            _inputfield.onSelect.RemoveAllListeners();
            _inputfield.onDeselect.RemoveAllListeners();
        }

        private void UpdateTeleportPoint(string value)
        {
            // Example: with the text "A" remembered, "B" is reported through OnChange, while "A"
            // or "   " restores "A".
            if (value != _textBeforeSelection && value.Trim() != "")
            {
                _onChange(value);
            }
            else
            {
                Text = _textBeforeSelection;
            }
        }

        private void GetCurrentText(string value)
        {
            _textBeforeSelection = value;
        }

        public void RemoveRowElement()
        {
            // Ignored while the menu is suppressed.
            if (UserMenuSuppress.IsMenuSuppress) return;
            // The index is read before the row is detached, because leaving the parent shifts the
            // later siblings down. Example: deleting row 2 of 5 leaves the old row 3 at index 2.
            var index = transform.GetSiblingIndex();
            // Destroy only takes effect at the end of the frame, so detaching first keeps the row
            // out of the parent's children when the delete handler runs.
            transform.SetParent(null);
            _onDelete(index);
            Destroy(this.gameObject);
        }
    }
}
