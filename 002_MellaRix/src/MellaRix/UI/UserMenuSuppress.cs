using System.Collections.Generic;

namespace MellaRix.UI
{
    /// <summary>
    /// Blocks the menu actions (import, browse, row buttons, session start) while a save, an export
    /// or a co-op session start runs. Each reason is set and lifted on its own; the menus are
    /// suppressed while any reason is set.
    /// </summary>
    public static class UserMenuSuppress
    {
        private static readonly HashSet<MenuSuppressType> _reasons = new HashSet<MenuSuppressType>();

        public static bool IsMenuSuppress => _reasons.Count > 0;

        public static void MenuIsSuppressedBy(MenuSuppressType reason)
        {
            _reasons.Add(reason);
        }

        public static void MenuIsNotSuppressedBy(MenuSuppressType reason)
        {
            _reasons.Remove(reason);
        }

        public static void ClearSuppressedMenus()
        {
            _reasons.Clear();
        }
    }
}
