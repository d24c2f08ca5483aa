/*
 * Shows a numeric countdown that floats half a unit in front of the active camera and faces it,
 * then hides itself and raises OnCountdownFinished once TimeLimit seconds have elapsed. Activate
 * shows the tool and starts the TimeCounting coroutine, which repositions the tool and updates the
 * text every frame until CountDownActive goes false.
 */
using System.Collections;
using MellaRix.Rendering;
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix.CountDown
{
    public class CountDownTool : MonoBehaviour
    {
        #region Fields
        public UnityEvent OnCountdownFinished = new UnityEvent();
        [SerializeField, Tooltip("Seconds that have to pass after calling Activate() until OnCountdownFinished is invoked"), Range(1,60)]
        public int TimeLimit = 5;
        /// <summary>
        /// Loop flag for TimeCounting; Activate sets it to true and Deactivate clears it, which
        /// ends the loop.
        /// </summary>
        public bool CountDownActive = true;

        private TMPro.TextMeshPro _textField;
        #endregion
        
        #region MonoBehaviour Methods

        /// <summary>
        /// Hides the text and the whole object at startup, so nothing shows until Activate is
        /// called.
        /// </summary>
        void Awake()
        {
            _textField = GetComponentInChildren<TMPro.TextMeshPro>();
            _textField.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }
        #endregion

        /// <summary>
        /// Time is measured with unscaled delta time, so the countdown still runs while
        /// Time.timeScale is 0.
        /// </summary>
        protected IEnumerator TimeCounting()
        {
            float timer = 0f;
            while (CountDownActive)
            {
                var at = Singleton<CameraManager>.Instance.Active.transform;
                transform.position = at.position + at.forward * 0.5f;
                transform.LookAt(at);

                // The display lags the timer by one frame because the timer is advanced after the
                // text is set. With TimeLimit 5, the text shows 5 for the first second, then 4,
                // and so on, and reaches 0 once 5 seconds have elapsed.
                var timeleft = TimeLimit - Mathf.FloorToInt(timer);
                _textField.text = timeleft.ToString();

                timer += Time.unscaledDeltaTime;

                if (timeleft == 0)
                {
                    // The tool is hidden before the event fires, so listeners see it already
                    // inactive.
                    Deactivate();
                    OnCountdownFinished.Invoke();
                }

                yield return null;
            }
        }

        public void Activate()
        {
            gameObject.SetActive(true);
            CountDownActive = true;
            _textField.gameObject.SetActive(true);
            StartCoroutine(TimeCounting());
        }

        public void Deactivate()
        {
            CountDownActive = false;
            gameObject.SetActive(false);
        }
    }
}
