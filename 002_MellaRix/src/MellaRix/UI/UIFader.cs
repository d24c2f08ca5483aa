using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    /// <summary>
    /// Fades the object in and out over a fixed real time through the colour alpha of its child
    /// renderers' materials and UI graphics (texts, images), relative to each part's own alpha. Fading in activates the object; fading
    /// out deactivates it at the end.
    /// </summary>
    public class UIFader : MonoBehaviour
    {
        [SerializeField]
        private float _duration = 0.25f;

        private readonly Dictionary<Object, float> _baseAlpha = new Dictionary<Object, float>();
        private Coroutine _fade;
        private float _alpha;

        public void FadeIn()
        {
            gameObject.SetActive(true);
            StartFade(1f);
        }

        public void FadeOut()
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            StartFade(0f);
        }

        private void StartFade(float target)
        {
            if (_fade != null)
            {
                StopCoroutine(_fade);
            }
            _fade = StartCoroutine(Fade(target));
        }

        private IEnumerator Fade(float target)
        {
            float start = _alpha;
            for (float time = 0f; time < _duration; time += Time.unscaledDeltaTime)
            {
                SetAlpha(Mathf.Lerp(start, target, time / _duration));
                yield return null;
            }
            SetAlpha(target);
            _fade = null;
            if (target <= 0f)
            {
                gameObject.SetActive(false);
            }
        }

        private void SetAlpha(float alpha)
        {
            _alpha = alpha;
            foreach (Renderer renderer in GetComponentsInChildren<Renderer>())
            {
                if (renderer.material != null)
                {
                    Color color = renderer.material.color;
                    color.a = alpha * BaseAlpha(renderer, color.a);
                    renderer.material.color = color;
                }
            }
            foreach (Graphic graphic in GetComponentsInChildren<Graphic>())
            {
                Color color = graphic.color;
                color.a = alpha * BaseAlpha(graphic, color.a);
                graphic.color = color;
            }
        }

        /// <summary>
        /// The part's own alpha, taken the first time it is faded, so fully faded in it looks as
        /// designed.
        /// </summary>
        private float BaseAlpha(Object part, float current)
        {
            if (!_baseAlpha.TryGetValue(part, out float baseAlpha))
            {
                baseAlpha = current;
                _baseAlpha[part] = baseAlpha;
            }
            return baseAlpha;
        }
    }
}
