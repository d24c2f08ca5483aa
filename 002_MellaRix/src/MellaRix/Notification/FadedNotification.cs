/*
 * Shows and hides a notification as a UIFader fade in and fade out.
 */
using MellaRix.UI;

using UnityEngine;

namespace MellaRix.Notification
{
    [RequireComponent(typeof(UIFader))]
    public class FadedNotification : Notification
    {
        private UIFader _fader;

        /// <summary>
        /// A subclass that overrides this must call it, or Show and Hide have no fader.
        /// </summary>
        protected virtual void Awake()
        {
            _fader = GetComponent<UIFader>();
        }

        public override void Show()
        {
            _fader.FadeIn();
        }

        public override void Hide()
        {
            _fader.FadeOut();
        }
    }
}
