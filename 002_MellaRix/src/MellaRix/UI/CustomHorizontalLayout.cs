/*
 * Lays RectTransforms out in a row along local x, one pass at a time, whenever a flag asks for it.
 * OnEnable or UpdateElements set the flag. FixedUpdate then runs UpdateLayoutElements while the
 * list is non-empty and the object is active in the hierarchy, and that pass clears the flag.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.UI
{
    public class CustomHorizontalLayout : MonoBehaviour
    {

        public float StartInterval = 0.3f;
        public float Interval = 0.2f;
        public List<RectTransform> _elements = new List<RectTransform>();
        public bool _update = false;

        private void FixedUpdate()
        {
            if (!_update) return;
            if (_elements.Count <= 0) return;

            if (!gameObject.activeInHierarchy) return;

            UpdateLayoutElements();

        }

        private void OnEnable()
        {
            _update = true;
        }

        public void UpdateElements()
        {
            _update = true;
        }

        public void UpdateLayoutElements()
        {
            // The first element goes to StartInterval; each later one starts at the previous one's
            // x plus its width plus Interval. With the defaults, a first element 2 wide puts the
            // second at 0.3 + 2 + 0.2 = 2.5. Positions are read after being set in this same pass,
            // so they chain, and when the previous end is exactly 0 no gap is added.
            for (int i = 0; i < _elements.Count; i++)
            {
                float lastX;

                if (i == 0)
                {
                    lastX = StartInterval;
                }
                else
                {
                    RectTransform rect = _elements[i - 1];
                    lastX = rect.sizeDelta.x + rect.localPosition.x;
                }

                if (i > 0 && i < _elements.Count && lastX != 0)
                {
                    lastX = Interval + lastX;
                }

                var localPos = _elements[i].localPosition;
                _elements[i].localPosition = new Vector3(lastX,
                    localPos.y,
                    localPos.z);

                _update = false;
            }
        }
    }

}
