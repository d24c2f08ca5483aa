/*
 * Shows one of two overlays above a user: a gender icon with a percentile value, or a height
 * reading that hides itself after five seconds. Each show call first hides both, so only one is
 * visible at a time.
 */
using TMPro;
using UnityEngine;

namespace MellaRix.UI
{
    public class PercentileStatus : MonoBehaviour
    {
        [Header("Sprites")]
        [SerializeField]
        private Sprite _female;
        [SerializeField]
        private Sprite _male;

        [Header("Remote")]
        [SerializeField]
        private SpriteRenderer _image;
        [SerializeField]
        private TMP_Text _percentile;

        [Header("Local")]
        [SerializeField]
        private TMP_Text _height;
        private float _pauseInSeconds = 5f;
        private bool _isCountdownActive = false;

        public void EnablePercentile(string humanModel)
        {
            Deactivate();

            // The string needs at least one '-'. For example, "male-50" gives the male sprite and
            // "50%"; any first part other than "male" gives the female sprite.
            string[] infos = humanModel.Split('-');

            if (infos[0] == "male")
            {
                _image.sprite = _male;
            }
            else
            {
                _image.sprite = _female;
            }

            _percentile.text = infos[1] + "%";
            _percentile.transform.parent.gameObject.SetActive(true);
        }


        public void ShowHeight(float height)
        {
            Deactivate();

            // For example, 1.756 becomes "1.76m", formatted in the current culture.
            _height.text = height.ToString("0.00") + "m";
            _height.gameObject.SetActive(true);

            // Deactivate above has just cleared the flag, so each call schedules a new five-second
            // Invoke, and an earlier pending one still fires and hides the height.
            if (!_isCountdownActive)
            {
                _isCountdownActive = true;
                Invoke(nameof(CountdownDeactivate), _pauseInSeconds);
            }
        }

        private void CountdownDeactivate()
        {
            // If EnablePercentile ran meanwhile, the flag is false and the pending call leaves the
            // percentile visible.
            if (_isCountdownActive)
            {
                Deactivate();
            }
        }

        public void Deactivate()
        {
            _isCountdownActive = false;
            _height.gameObject.SetActive(false);
            _percentile.transform.parent.gameObject.SetActive(false);
        }
    }
}
