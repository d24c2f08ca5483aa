/*
 * Extends InteractionEffect so that the colors change with the SnappableUI state: the snapped
 * event switches the working colors to the snapped pair, and the unsnapped event switches them
 * back to the base DefaultColor and EffectColor. base.Awake must run first because it sets the
 * working colors and caches the material.
 */
using MellaRix.UI;
using UnityEngine;

namespace MellaRix.Interaction
{
    [RequireComponent(typeof(SnappableUI))]
    public class SnappableInteractionEffect : InteractionEffect
    {
        public Color SnappedDefaultColor = Color.white;
        public Color SnappedEffectColor = Color.white;

        private SnappableUI _ui;

        protected override void Awake()
        {
            base.Awake();
            _ui = GetComponent<SnappableUI>();
            _ui.OnSnapped.AddListener(SetSnappedEffectColors);
            _ui.OnUnsnapped.AddListener(SetDefaultEffectColors);
        }

        public void SetSnappedEffectColors()
        {
            _currentDefaultColor = SnappedDefaultColor;
            _currentEffectColor = SnappedEffectColor;
        }

        public void SetDefaultEffectColors()
        {
            _currentDefaultColor = DefaultColor;
            _currentEffectColor = EffectColor;
        }
    }
}
