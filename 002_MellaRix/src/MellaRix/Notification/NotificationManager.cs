/*
 * Shows at most one notification at a time, either a timed text message or a loading indicator,
 * each created once from a prefab in Start and reused. Every show call first runs
 * HideNotification, which hides the current notification and stops any pending auto-hide
 * coroutine, so a newer notification replaces the older one and its timer. A loading notification
 * stays up until it is hidden, or until a supplied check reports completion.
 */
using System;
using System.Collections;

using UnityEngine;

namespace MellaRix.Notification
{
    public class NotificationManager : Singleton<NotificationManager>
    {

        public GameObject SimpleTextNotificationPrefab;
        public GameObject LoadingNotificationPrefab;

        // Notifications
        private SimpleTextNotification _simpleTextNotification;
        private Notification _loadingNotification;

        // Is a notification currently being shown?
        private INotification _currentNotification;

        // Hide the notification after a certain time?
        private Coroutine _notificationRoutine;

        protected virtual void Start()
        {
            // Instantiate SimpleTextNotification prefab
            _simpleTextNotification = Instantiate(SimpleTextNotificationPrefab).GetComponent<SimpleTextNotification>();
            _simpleTextNotification.gameObject.SetActive(false);
            _simpleTextNotification.transform.SetParent(transform);

            // Instantiate LoadingNotification prefab
            _loadingNotification = Instantiate(LoadingNotificationPrefab).GetComponent<Notification>();
            _loadingNotification.gameObject.SetActive(false);
            _loadingNotification.transform.SetParent(transform);
        }

        /// <summary>
        /// If Start has not yet created the text notification, this only hides the current one.
        /// </summary>
        public void ShowNotification(string text, float duration = 5f)
        {
            HideNotification();

            if (_simpleTextNotification != null)
            {
                _simpleTextNotification.SetText(text);
                _currentNotification = _simpleTextNotification;
                _currentNotification.Show();
                // The wait uses real time, so it still runs out when Time.timeScale is 0.
                _notificationRoutine = StartCoroutine(HideNotification(duration));
            }
        }

        public void ShowLoadingNotification()
        {
            HideNotification();

            // Without a check this stays visible until HideNotification is called or another
            // notification is shown.
            _loadingNotification.Show();
            _currentNotification = _loadingNotification;
        }

        public void ShowLoadingNotification(FinishCheck check)
        {
            HideNotification();

            _loadingNotification.Show();
            _currentNotification = _loadingNotification;

            _notificationRoutine = StartCoroutine(HideLoadingNotification(check));
        }

        public void HideNotification()
        {
            if (_currentNotification != null)
            {
                _currentNotification.Hide();
                _currentNotification = null;
            }

            if (_notificationRoutine != null)
            {
                StopCoroutine(_notificationRoutine);
                _notificationRoutine = null;
            }
        }

        private IEnumerator HideNotification(float duration)
        {
            yield return new WaitForSecondsRealtime(duration);
            // Cleared first so that the HideNotification call below does not stop this coroutine
            // from inside itself.
            _notificationRoutine = null;
            HideNotification();
        }

        private IEnumerator HideLoadingNotification(FinishCheck check)
        {
            var finished = false;
            // The check runs before each 0.1 s real-time wait, so even a check that passes at once
            // keeps the indicator up for one wait.
            do
            {
                finished = SafeCheck(check);
                yield return new WaitForSecondsRealtime(0.1f);
            }
            while (!finished);

            _notificationRoutine = null;
            HideNotification();
        }

        /// <summary>
        /// An exception from the check is logged and counted as finished, so a failing check hides
        /// the indicator instead of polling forever.
        /// </summary>
        private static bool SafeCheck(FinishCheck check)
        {
            try
            {
                return check();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return true;
            }
        }
    }

}
