// Stand-in for the TextMesh Pro package (TMPro: TMP_Text, TextMeshPro, TextMeshProUGUI, TMP_InputField,
// TMP_Dropdown) (no text renderer here): texts hold their text and style, and textBounds is an estimate
// from the characters and font size; input fields and dropdowns hold their values and raise the events
// TextMesh Pro raises when the code sets them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    [Flags]
    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32, Strikethrough = 64, Superscript = 128, Subscript = 256, Highlight = 512 }

    public enum TextAlignmentOptions
    {
        TopLeft = 257, Top = 258, TopRight = 260, TopJustified = 264,
        Left = 513, Center = 514, Right = 516, Justified = 520,
        BottomLeft = 1025, Bottom = 1026, BottomRight = 1028,
        BaselineLeft = 2049, Baseline = 2050, BaselineRight = 2052,
        MidlineLeft = 4097, Midline = 4098, MidlineRight = 4100,
        CaplineLeft = 8193, Capline = 8194, CaplineRight = 8196
    }

    /// <summary>Base of TextMesh Pro texts: text and style held.</summary>
    public abstract class TMP_Text : MaskableGraphic
    {
        private string _text = "";

        public virtual string text
        {
            get => _text;
            set => _text = value ?? "";
        }

        public float fontSize { get; set; } = 36f;
        public FontStyles fontStyle { get; set; }
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
        public Color32 faceColor { get; set; } = new Color32(255, 255, 255, 255);
        public bool enableWordWrapping { get; set; } = true;

        /// <summary>Size unit of one em in this text's space.</summary>
        protected virtual float EmSize => fontSize;

        /// <summary>Estimated extent of the text (0.6 em per character, 1.2 em per line; nothing is laid out here).</summary>
        public Bounds textBounds
        {
            get
            {
                if (_text.Length == 0)
                {
                    return new Bounds(Vector3.zero, Vector3.zero);
                }
                var lines = _text.Split('\n');
                int longest = 0;
                foreach (var l in lines)
                {
                    longest = Math.Max(longest, l.Length);
                }
                // The box is always centred on the origin and ignores alignment, wrapping and real
                // glyph widths, where TextMesh Pro measures the laid-out mesh.
                return new Bounds(Vector3.zero, new Vector3(longest * 0.6f * EmSize, lines.Length * 1.2f * EmSize, 0f));
            }
        }
        /// <summary>
        /// Does nothing, where TextMesh Pro rebuilds the text mesh.
        /// </summary>
        public void ForceMeshUpdate(bool ignoreActiveState = false, bool forceTextReparsing = false) { }
    }

    /// <summary>A 3D text (fontSize 10 is about one unit).</summary>
    public class TextMeshPro : TMP_Text
    {
        protected override float EmSize => fontSize * 0.1f;
    }

    /// <summary>A UI text (units are canvas pixels).</summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }

    /// <summary>A text field: text, caret state and events.</summary>
    public class TMP_InputField : Selectable
    {
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [Serializable]
        public class SelectionEvent : UnityEvent<string> { }

        private string _text = "";

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public SelectionEvent onSelect { get; set; } = new SelectionEvent();
        public SelectionEvent onDeselect { get; set; } = new SelectionEvent();
        public OnValidateInput onValidateInput { get; set; }
        public Graphic placeholder { get; set; }
        public TMP_Text textComponent { get; set; }
        public int characterLimit { get; set; }
        public bool isFocused { get; private set; }
        public int caretPosition { get; set; }

        public string text { get => _text; set => Set(value, true); }

        public void ActivateInputField()
        {
            // Focus is immediate here, where TextMesh Pro activates the field on its next update.
            isFocused = true;
        }

        public void DeactivateInputField(bool clearSelection = false)
        {
            if (isFocused)
            {
                isFocused = false;
                onEndEdit.Invoke(_text);
            }
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            onSelect.Invoke(_text);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
            onDeselect.Invoke(_text);
        }

        private void Set(string value, bool sendCallback)
        {
            value = value ?? "";
            if (characterLimit > 0 && value.Length > characterLimit)
            {
                value = value.Substring(0, characterLimit);
            }
            if (_text == value)
            {
                return;
            }
            _text = value;
            caretPosition = Math.Min(caretPosition, _text.Length);
            if (textComponent != null)
            {
                textComponent.text = value;
            }
            if (sendCallback)
            {
                onValueChanged.Invoke(value);
            }
        }
    }

    /// <summary>A dropdown: options, the chosen index and onValueChanged on a change.</summary>
    public class TMP_Dropdown : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class OptionData
        {
            public OptionData(string text) { this.text = text; }

            public string text { get; set; }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        private List<OptionData> _options = new List<OptionData>();
        private TMP_Dropdown _optionsOwner;
        private int _value;

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public TMP_Text captionText { get; set; }
        public bool IsExpanded { get; private set; }

        /// <summary>The option list (callers add to it directly); a list that came from another dropdown through Instantiate is first copied.</summary>
        public List<OptionData> options
        {
            get
            {
                if (_optionsOwner != this)
                {
                    _options = new List<OptionData>(_options);
                    _optionsOwner = this;
                }
                return _options;
            }
            set
            {
                _options = value ?? new List<OptionData>();
                _optionsOwner = this;
                RefreshShownValue();
            }
        }

        public int value { get => _value; set => Set(value, true); }

        public void AddOptions(List<OptionData> options)
        {
            this.options.AddRange(options);
            RefreshShownValue();
        }

        public void AddOptions(List<string> options)
        {
            foreach (var o in options)
            {
                this.options.Add(new OptionData(o));
            }
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            options.Clear();
            _value = 0;
            RefreshShownValue();
        }

        /// <summary>Shows the chosen option's text in the caption.</summary>
        public void RefreshShownValue()
        {
            if (captionText != null)
            {
                captionText.text = _options.Count > 0 ? _options[Mathf.Clamp(_value, 0, _options.Count - 1)].text ?? "" : "";
            }
        }

        public void Hide() => IsExpanded = false;

        private void Set(int input, bool sendCallback)
        {
            int v = _options.Count == 0 ? 0 : Mathf.Clamp(input, 0, _options.Count - 1);
            if (v == _value)
            {
                return;
            }
            _value = v;
            RefreshShownValue();
            if (sendCallback)
            {
                onValueChanged.Invoke(v);
            }
        }
    }
}
