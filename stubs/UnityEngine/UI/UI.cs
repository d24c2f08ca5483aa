// Stand-in for uGUI (UnityEngine.UI: graphics and controls; UnityEngine.Canvas) (the engine is not rebuilt
// here): components hold their state; setting a control's value raises the event Unity raises (only on a
// change, and not through the *WithoutNotify setters); a click on a Button invokes onClick. Nothing is drawn
// and layout is not computed.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    /// <summary>A UI root: render mode, camera and scale held.</summary>
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;
        public bool pixelPerfect { get; set; }
    }
}

namespace UnityEngine.UI
{
    /// <summary>Base of UI graphics: colour, material and raycast flag; its object gets a RectTransform, as in Unity.</summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
        public RectTransform rectTransform => transform as RectTransform;
    }

    /// <summary>A graphic that masks can clip.</summary>
    public abstract class MaskableGraphic : Graphic
    {
    }

    /// <summary>A sprite image: sprite and fill amount held.</summary>
    public class Image : MaskableGraphic
    {
        private float _fillAmount = 1f;

        public Sprite sprite { get; set; }
        public float fillAmount { get => _fillAmount; set => _fillAmount = Mathf.Clamp01(value); }
    }

    /// <summary>A texture image with its uv rectangle.</summary>
    public class RawImage : MaskableGraphic
    {
        public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
    }

    /// <summary>A text label (legacy uGUI Text).</summary>
    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    /// <summary>Colours of a selectable's states (Unity's defaults).</summary>
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color pressedColor { get; set; }
        public Color disabledColor { get; set; }

        public static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = new Color32(255, 255, 255, 255),
            pressedColor = new Color32(200, 200, 200, 255),
            disabledColor = new Color32(200, 200, 200, 128)
        };
    }

    /// <summary>Base of controls: interactable state, target graphic, selection.</summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }

        /// <summary>Makes this the event system's selected object.</summary>
        public virtual void Select()
        {
            var es = EventSystem.current;
            if (es != null && !es.alreadySelecting)
            {
                es.SetSelectedGameObject(gameObject);
            }
        }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
    }

    /// <summary>A button: a click invokes onClick when active and interactable.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    /// <summary>A toggle: isOn raises onValueChanged on a change and keeps its group's rule.</summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        private bool _isOn;
        private ToggleGroup _group;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn { get => _isOn; set => Set(value, true); }

        public void SetIsOnWithoutNotify(bool value) => Set(value, false);

        private void Set(bool value, bool sendCallback)
        {
            if (_isOn == value)
            {
                return;
            }
            _isOn = value;
            if (_group != null && isActiveAndEnabled)
            {
                if (_isOn || (!_group.AnyTogglesOn() && !_group.allowSwitchOff))
                {
                    _isOn = true;
                    _group.NotifyToggleOn(this, sendCallback);
                }
            }
            if (sendCallback)
            {
                onValueChanged.Invoke(_isOn);
            }
        }
    }

    /// <summary>Keeps at most one of its toggles on.</summary>
    public class ToggleGroup : UIBehaviour
    {
        private List<Toggle> _toggles = new List<Toggle>();

        public bool allowSwitchOff { get; set; }

        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            foreach (var t in _toggles.ToArray())
            {
                if (t == toggle)
                {
                    continue;
                }
                if (sendCallback)
                {
                    t.isOn = false;
                }
                else
                {
                    t.SetIsOnWithoutNotify(false);
                }
            }
        }

        public bool AnyTogglesOn() => _toggles.Exists(t => t.isOn);
    }

    /// <summary>A slider: value clamped to [minValue, maxValue], onValueChanged on a change.</summary>
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        private float _value;
        private float _min;
        private float _max = 1f;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get => _min; set { _min = value; Set(_value, true); } }
        public float maxValue { get => _max; set { _max = value; Set(_value, true); } }
        public float value { get => _value; set => Set(value, true); }

        private void Set(float input, bool sendCallback)
        {
            float v = Mathf.Clamp(input, Mathf.Min(_min, _max), Mathf.Max(_min, _max));
            if (_value == v)
            {
                return;
            }
            _value = v;
            if (sendCallback)
            {
                onValueChanged.Invoke(v);
            }
        }
    }

    /// <summary>A scrollbar: value in [0, 1], onValueChanged on a change.</summary>
    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float> { }

        private float _value;

        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        public float value { get => _value; set => Set(value, true); }

        private void Set(float input, bool sendCallback)
        {
            float v = Mathf.Clamp01(input);
            if (_value == v)
            {
                return;
            }
            _value = v;
            if (sendCallback)
            {
                onValueChanged.Invoke(v);
            }
        }
    }

    /// <summary>A scroll view: content and scroll directions held.</summary>
    public class ScrollRect : UIBehaviour
    {
        public bool vertical { get; set; } = true;
    }

    /// <summary>A legacy text field: text and its events.</summary>
    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        private string _text = "";

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public Graphic placeholder { get; set; }

        /// <summary>The text; a change raises onValueChanged.</summary>
        public string text
        {
            get => _text;
            set
            {
                value = value ?? "";
                if (_text != value)
                {
                    _text = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    /// <summary>Scales a canvas: mode and factors held.</summary>
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }

        public ScaleMode uiScaleMode { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public float referencePixelsPerUnit { get; set; } = 100f;
        public float fallbackScreenDPI { get; set; } = 96f;
        public float defaultSpriteDPI { get; set; } = 96f;
    }

    /// <summary>Layout rebuilds: no layout is computed here.</summary>
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
