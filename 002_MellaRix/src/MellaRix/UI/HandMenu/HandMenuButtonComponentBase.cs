/*
 * Base class for hand-menu button visuals. It holds the text and background references, a Default
 * color and the protected _typeColor state that subclasses set. It also provides virtual hooks for
 * initialization and color changes. Initialize simply forwards to InitializeLokal.
 */
using UnityEngine;
using TMPro;

namespace MellaRix.UI.HandMenu
{
    public class HandMenuButtonComponentBase : MonoBehaviour
    {
        public TMP_Text Name;
        public SpriteRenderer BackgroundPanel;

        protected HandMenuColorSwitchType _typeColor;

        public Color Default = new Color32(0, 0, 0, 255);

        public void Initialize(HandMenuButtonBase buttonBase)
        {
            InitializeLokal(buttonBase);
        }

        protected virtual void InitializeLokal(HandMenuButtonBase buttonBase)
        {

        }

        public virtual void SetDefaultColor()
        {
        }

        public virtual void SetPressedColor()
        {
        }
        public bool IsDefaultColor()
        {
            return _typeColor == HandMenuColorSwitchType.DefaultColor;
        }
    }
}
