/*
 * Shows or hides its GameObject and caches the state in IsActive, which is read from activeSelf at
 * Awake. Both methods compare only against the cache, so SetActive calls made elsewhere leave it
 * stale.
 */
using UnityEngine;

namespace MellaRix.UI
{
    public class Status : MonoBehaviour
    {
        public bool IsActive { get; protected set; }

        protected virtual void Awake()
        {
            IsActive = this.gameObject.activeSelf;
        }

        public void Activate()
        {
            if (!IsActive)
            {
                this.gameObject.SetActive(true);
                IsActive = true;
            }
        }

        public void Deactivate()
        {
            if (IsActive)
            {
                this.gameObject.SetActive(false);
                IsActive = false;
            }
        }
    }
}
