/*
 * Checks which tools the desktop toolbar and the hand menu offer under the default Viewer licence
 * and under a Pro licence granted by GrantPro. BuildMenus stores the hand menu's container in
 * _menus, and Buttons then reads the button types of one menu from it. BuildMenus has to run after
 * the licence is settled, because it reads the current module at that moment.
 */
using System.Linq;
using MellaRix.Licensing;
using MellaRix.UI;
using MellaRix.UI.HandMenu;
using Xunit;

namespace MellaRix.Tests.ToolsMore
{
    /// <summary>The hand menu offers the tools that the licence grants.</summary>
    public class LicenceMenuTests : ToolScene
    {
        /// <summary>
        /// Null until BuildMenus runs, and Buttons reads it, so each hand menu test calls
        /// BuildMenus first.
        /// </summary>
        private MenuItemContainer _menus;

        /// <summary>The hand menu as its permission layer builds it for the current module (the licence's).</summary>
        private void BuildMenus()
        {
            _menus = HandMenuManager.Instance.HandMenuModuls.GetHandMenuItems(HandMenuManager.Instance.GetComponent<HandMenuCommand>(), Moduls.ModulManager.Instance.GetCurrentModus);
        }

        /// <summary>
        /// Passing true includes inactive buttons, and the result keeps hierarchy order, which the
        /// ordered Equal assertions on the main menu rely on.
        /// </summary>
        private HandMenuButtonTypes[] Buttons(HandMenuTypes menu)
            => _menus.Menus[menu].GetComponentsInChildren<HandMenuButtonBase>(true).Select(b => b.MenuButtonType).ToArray();

        [Fact]
        public void TheDesktopToolbarLeavesTheWorkToolsOutUnderTheViewerLicence()
        {
            LoadMain();
            // The buttons come back in the order the tools are passed, so the expected flags pair
            // with Delete, Scaling, Motion and OnVisible.
            UIWidgets.ButtonAdvanced[] buttons = OpenToolsBar(ToolBarButton.Delete, ToolBarButton.Scaling, ToolBarButton.Motion, ToolBarButton.OnVisible);

            Assert.Equal(new[] { false, false, true, true }, buttons.Select(b => b.interactable));
        }

        [Fact]
        public void TheFreeViewerGetsTeleportGeneralAndWorldOnly()
        {
            LoadMain();
            Assert.Equal(LicenseType.Viewer, LicenseModuleManager.Instance.GetActiveLicense());
            BuildMenus();
            Assert.Equal(new[] { HandMenuButtonTypes.Teleport, HandMenuButtonTypes.General, HandMenuButtonTypes.World }, Buttons(HandMenuTypes.Main));
            // Under Viewer the object tools menu is not built at all, while the general tools menu
            // still offers Measure.
            Assert.False(_menus.Menus.ContainsKey(HandMenuTypes.ObjectTools));
            Assert.Contains(HandMenuButtonTypes.Measure, Buttons(HandMenuTypes.GeneralTools));
        }

        [Fact]
        public void ALicenceThatGrantsTheWorkToolsAddsTheirMenus()
        {
            LoadMain();
            // GrantPro raises the licence manager's success event, and the menus are built only
            // after it so that they see the Pro module.
            GrantPro();
            BuildMenus();

            Assert.Equal(LicenseType.Pro, LicenseModuleManager.Instance.GetActiveLicense());
            // Object and Modul join the Viewer's three entries, in this order.
            Assert.Equal(new[] { HandMenuButtonTypes.Teleport, HandMenuButtonTypes.Object, HandMenuButtonTypes.General, HandMenuButtonTypes.Modul, HandMenuButtonTypes.World },
                Buttons(HandMenuTypes.Main));
            Assert.Contains(HandMenuButtonTypes.Color, Buttons(HandMenuTypes.ObjectTools));
            Assert.Contains(HandMenuButtonTypes.Visible, Buttons(HandMenuTypes.ObjectTools));
            Assert.Contains(HandMenuButtonTypes.Reset, Buttons(HandMenuTypes.ObjectTools));
        }
    }
}
