/*
 * Scales and recolors a hovered or grasped Leap interaction object, easing toward each target a
 * little every frame. Awake caches the renderer's material, the starting local scale and the
 * InteractionBehaviour, and Update reads the hover and grasp flags to choose a scale and color
 * each frame. Grasping moves the color toward the effect color. Hovering without grasping cycles
 * the color between the default and effect colors. Leaving hover returns both scale and color to
 * their idle values. The protected current colors are the ones Update reads, so a subclass can
 * swap them at runtime.
 */
using Leap.Unity.Interaction;
using UnityEngine;

namespace MellaRix.Interaction
{
    /// <summary>
    /// Scales and colorizes an interaction object while it is hovered or grasped.
    /// </summary>
    [RequireComponent(typeof(InteractionBehaviour))]
    public class InteractionEffect : MonoBehaviour
    {
        [Tooltip("The color used in an idle state. Runtime changes may have no effect.")]
        public Color DefaultColor = Color.white;
        [Tooltip("The color used in a hovered state. Runtime changes may have no effect.")]
        public Color EffectColor = Color.white;
        [Range(1, 5)] public float EffectSizeFactor = 2;
        [Range(0, 5)] public float TransitionTime = 0.4f;

        /// <summary>
        /// Update reads these working copies, not the public fields, which is why runtime changes
        /// to DefaultColor and EffectColor may not show; SetColors and subclasses write them.
        /// </summary>
        protected Color _currentDefaultColor;
        protected Color _currentEffectColor;

        private Material _material;
        private Vector3 _originalScale;
        private float _originalLineRendererSize;

        private InteractionBehaviour _interactionBehaviour;

        /// <summary>
        /// Set to true only on frames that are hovered but not grasped, so coming back into that
        /// state restarts the color cycle from the default color.
        /// </summary>
        private bool _wasActiveLastFrame;
        private float _pingPongTimer = 0;

        protected virtual void Awake()
        {
            _currentDefaultColor = DefaultColor;
            _currentEffectColor = EffectColor;
            Renderer renderer = GetComponentInChildren<Renderer>();
            // Renderer.material gives this object its own material instance, so recoloring it
            // leaves other objects that share the material unchanged; Awake throws if no child
            // Renderer exists.
            _material = renderer.material;
            _material.color = _currentDefaultColor;
            _originalScale = transform.localScale;
            _interactionBehaviour = GetComponent<InteractionBehaviour>();
            _wasActiveLastFrame = false;
        }

        /// <summary>
        /// Allows to set the colors for this interaction effect. This method should only be used to set the colors right after instantiation.
        /// </summary>
        /// <param name="defaultColor">the default color of the effect</param>
        /// <param name="effectColor">the effect color</param>
        public void SetColors(Color defaultColor, Color effectColor)
        {
            // The working copies must change as well, because after Awake Update reads only them.
            _currentDefaultColor = defaultColor;
            _currentEffectColor = effectColor;

            DefaultColor = defaultColor;
            EffectColor = effectColor;
        }

        private void Update()
        {
            // At 60 fps this is about 0.15 per frame; Vector3.Lerp and Color.Lerp clamp t to 1, so
            // any frame longer than 1/9 s jumps straight to the target.
            float blendAmount = 9.0f * Time.deltaTime;
            // Dividing by the parent's lossy scale keeps the world size independent of the parent:
            // with parent scale (2,2,2) and original scale (1,1,1), idle gives (0.5,0.5,0.5) and
            // hover with factor 2 gives (1,1,1). This needs a parent whose scale has no zero
            // component.
            Vector3 parentScale = transform.parent.lossyScale;
            Vector3 inverseScale = new Vector3(1.0f / parentScale.x, 1.0f / parentScale.y, 1.0f / parentScale.z);

            if (_interactionBehaviour.isPrimaryHovered)
            {
                transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(inverseScale.x * _originalScale.x, inverseScale.y * _originalScale.y, inverseScale.z * _originalScale.z) * EffectSizeFactor, blendAmount);
                if (_interactionBehaviour.isGrasped)
                {
                    _wasActiveLastFrame = false;
                    _material.color = Color.Lerp(_material.color, _currentEffectColor, blendAmount);
                }
                else
                {
                    //Transition from default to final state color
                    if (!_wasActiveLastFrame)
                    { //Reset Transition
                        // The first hovered frame keeps the timer at zero, so the cycle begins
                        // exactly at the default color.
                        _pingPongTimer = 0;
                        _wasActiveLastFrame = true;
                    }
                    else
                    {
                        _pingPongTimer += Time.deltaTime;
                    }
                    // Mathf.PingPong(t, 1) rises from 0 to 1 and falls back over 2 seconds, so the
                    // color goes from default to effect and back every 2 seconds while hovered.
                    _material.color = Color.Lerp(_currentDefaultColor, _currentEffectColor, Mathf.PingPong(_pingPongTimer, 1));
                }
            }
            else
            {
                _wasActiveLastFrame = false;
                transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(inverseScale.x * _originalScale.x, inverseScale.y * _originalScale.y, inverseScale.z * _originalScale.z), blendAmount);
                _material.color = Color.Lerp(_material.color, _currentDefaultColor, blendAmount);
            }
        }
    }
}
