using System.Linq;
using System.Reflection;
using MellaRix.Licensing;
using MellaRix.UI;
using MellaRix.UI.HandMenu;
using Xunit;

namespace MellaRix.Tests.ToolsMore
{
    /// <summary>The hand menu offers the tools that the licence grants.</summary>
    public class LicenceMenuTests : ToolScene
    {
        private MenuItemContainer _menus;

        /// <summary>The hand menu as its permission layer builds it for the current module (the licence's).</summary>
        private void BuildMenus()
        {
            _menus = HandMenuManager.Instance.HandMenuModuls.GetHandMenuItems(HandMenuManager.Instance.GetComponent<HandMenuCommand>(), Moduls.ModulManager.Instance.GetCurrentModus);
        }

        private HandMenuButtonTypes[] Buttons(HandMenuTypes menu)
            => _menus.Menus[menu].GetComponentsInChildren<HandMenuButtonBase>(true).Select(b => b.MenuButtonType).ToArray();

        /// <summary>
        /// The desktop toolbar page as its prefab holds it (a headline and one toggle per tool), opened on the desktop
        /// main menu's screen (the main menu manager's inspector field holds that menu). Returns the tools' buttons.
        /// </summary>
        private static UIWidgets.ButtonAdvanced[] OpenToolsBar(params ToolBarButton[] tools)
        {
            MainMenu menu = new UnityEngine.GameObject("MainMenu").AddComponent<MainMenu>();
            MenuScreen screen = new UnityEngine.GameObject("Screen").AddComponent<MenuScreen>();
            ToolsBar bar = new UnityEngine.GameObject("ToolsBar").AddComponent<ToolsBar>();
            bar._headline = bar.gameObject.AddComponent<TMPro.TextMeshProUGUI>();
            var buttons = tools.Select(tool =>
            {
                var go = new UnityEngine.GameObject(tool.ToString());
                go.transform.SetParent(bar.transform, false);
                ToolBarSwitch toggle = go.AddComponent<ToolBarSwitch>();
                (toggle.Type, toggle.ButtonType) = (tool, ToolBarButtonType.Toggle);
                return toggle.ButtonSelect;
            }).ToArray();
            MainMenuManager.Instance.MainMenuPC = menu;
            Frames(1);
            bar.Initialize(menu, screen);
            screen.OnPageChanged(ScreenPages.ToolsBar);
            return buttons;
        }

        [Fact]
        public void TheDesktopToolbarLeavesTheWorkToolsOutUnderTheViewerLicence()
        {
            LoadMain();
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
            Assert.False(_menus.Menus.ContainsKey(HandMenuTypes.ObjectTools));
            Assert.Contains(HandMenuButtonTypes.Measure, Buttons(HandMenuTypes.GeneralTools));
        }

        /// <summary>
        /// Begins behind the licence check: the licence manager's private licence state is set by reflection (in this
        /// test only) as its check leaves it after a valid Pro licence, and its success event is raised as it does.
        /// </summary>
        [Fact]
        public void ALicenceThatGrantsTheWorkToolsAddsTheirMenus()
        {
            LoadMain();
            var licenseManager = (LicenseManager)Singleton<ILicenseManager>.Instance;
            var state = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(LicenseManager).GetField("_isFreeVersion", state).SetValue(licenseManager, false);
            typeof(LicenseManager).GetField("_licenseFile", state).SetValue(licenseManager, new LicenseFile
            {
                Version = 1,
                License = new LicenseConfiguration_v1
                {
                    LicenseType = LicenseType.Pro,
                    SupportedFileFormats = new[] { FileFormat.FormatID.XVR },
                    ActiveModules = new[] { Module.ModuleID.COOP_2 },
                },
            });
            try
            {
                licenseManager.OnSuccess.Invoke();
            }
            catch (System.NullReferenceException)
            {
                // The rebuilt hand menu opens and asks the desktop menu (not wired here) for its page; Unity logs that
                // and goes on, after the module has changed.
            }
            Frames(1);
            BuildMenus();

            Assert.Equal(LicenseType.Pro, LicenseModuleManager.Instance.GetActiveLicense());
            Assert.Equal(new[] { HandMenuButtonTypes.Teleport, HandMenuButtonTypes.Object, HandMenuButtonTypes.General, HandMenuButtonTypes.Modul, HandMenuButtonTypes.World },
                Buttons(HandMenuTypes.Main));
            Assert.Contains(HandMenuButtonTypes.Color, Buttons(HandMenuTypes.ObjectTools));
            Assert.Contains(HandMenuButtonTypes.Visible, Buttons(HandMenuTypes.ObjectTools));
            Assert.Contains(HandMenuButtonTypes.Reset, Buttons(HandMenuTypes.ObjectTools));
        }
    }
}
