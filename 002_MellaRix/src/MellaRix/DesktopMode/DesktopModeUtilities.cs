using UnityEngine.EventSystems;

namespace MellaRix.DesktopMode
{
    /// <summary>
    /// Helpers for mouse input on the desktop.
    /// </summary>
    public static class DesktopModeUtilities
    {
        /// <summary>
        /// True while the mouse pointer is over a UI element, so clicks belong to the UI and not to
        /// the scene.
        /// </summary>
        public static bool PointerOverUI()
        {
            return EventSystem.current != null && EventSystem.current.IsPointerOverGameObject();
        }
    }
}
