using UnityEngine;

namespace MellaRix.Notification
{
    /// <summary>
    /// Polled until it returns true; then the loading notification is hidden.
    /// </summary>
    public delegate bool FinishCheck();

    /// <summary>
    /// A notification that can be shown and hidden.
    /// </summary>
    public interface INotification
    {
        void Show();
        void Hide();
    }

    /// <summary>
    /// Base of the notification prefabs; by default showing and hiding switch the object on and off.
    /// </summary>
    public abstract class Notification : MonoBehaviour, INotification
    {
        public virtual void Show()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
