using UnityEngine;

namespace MellaRix.UI.HandMenu
{
    /// <summary>
    /// A page of the hand menu. Only the page whose MenuType is opened is shown.
    /// </summary>
    public abstract class HandMenuBase : MonoBehaviour
    {
        public HandMenuTypes MenuType;

        /// <summary>
        /// Handler of HandMenuManager.OnOpenMenu: shows this page when it is the opened one and
        /// hides it otherwise.
        /// </summary>
        public void SetActive(HandMenuTypes openedMenu)
        {
            gameObject.SetActive(openedMenu == MenuType);
        }
    }
}
