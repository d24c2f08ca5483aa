using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    /// <summary>
    /// Slide-switch look for the Toggle on the same object: the handle slides to the right when the
    /// toggle is on and to the left when it is off. Interactable locks the switch.
    /// </summary>
    [RequireComponent(typeof(Toggle))]
    public class SlideToggle : MonoBehaviour
    {
        [SerializeField]
        private RectTransform _handle;
        [SerializeField]
        private float _handleOffset = 20f;
        [SerializeField]
        private float _slideSpeed = 10f;

        private Toggle _toggle;
        private bool _interactable = true;

        private Toggle Toggle
        {
            get
            {
                if (_toggle == null)
                {
                    _toggle = GetComponent<Toggle>();
                }
                return _toggle;
            }
        }

        public bool Interactable
        {
            get { return _interactable; }
            set
            {
                _interactable = value;
                Toggle.interactable = value;
            }
        }

        private void Awake()
        {
            if (_handle != null)
            {
                _handle.anchoredPosition = new Vector2(TargetX, _handle.anchoredPosition.y);
            }
        }

        private float TargetX => Toggle.isOn ? _handleOffset : -_handleOffset;

        private void Update()
        {
            if (_handle == null)
            {
                return;
            }
            Vector2 position = _handle.anchoredPosition;
            position.x = Mathf.Lerp(position.x, TargetX, Mathf.Clamp01(Time.unscaledDeltaTime * _slideSpeed));
            _handle.anchoredPosition = position;
        }
    }
}
