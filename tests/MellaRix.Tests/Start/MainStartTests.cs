using System;
using System.IO;
using System.Reflection;
using MellaRix.Configuration;
using MellaRix.Localization;
using MellaRix.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Scenes = MellaRix.Player.Scenes;

namespace MellaRix.Tests.Start
{
    /// <summary>
    /// The start of the program for the tests of the start: each test is a new start, so the config is read again
    /// (its static cache and listeners begin empty, as in a new process); the main scene is built as the player
    /// builds it, with the main menus and lights that the scene's inspector wires.
    /// </summary>
    public abstract class StartHost : AppHost
    {
        protected static string ConfigFile => Path.Combine(AppRoot, "Config", "config.json");

        protected StartHost()
        {
            NewProgramStart();
        }

        public override void Dispose()
        {
            base.Dispose();
            ForgetConfig();
        }

        private static void ForgetConfig()
        {
            typeof(ConfigManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            ConfigManager.OnSettingsChanged = () => { };
        }

        /// <summary>A new start of the program (the app's folders are kept).</summary>
        protected static void NewProgramStart()
        {
            ForgetConfig();
            UnityEngine.StandIn.Player.Reset(forgetRegistrations: true);
            Scenes.Register();
            UnityEngine.StandIn.Player.RegisterScene(Scenes.Main, () =>
            {
                foreach (Type type in Scenes.MainScene()) new GameObject(type.Name).AddComponent(type);
                WireMainMenus(UnityEngine.Object.FindObjectOfType<MainMenuManager>());
                // The scene's two lights, which the lighting switches with the settings.
                var lighting = UnityEngine.Object.FindObjectOfType<MellaRix.Lighting.Lighting>();
                lighting.ShadowDirectionalLight = new GameObject("ShadowDirectionalLight");
                lighting.DirectionalLight = new GameObject("DirectionalLight");
            });
        }

        /// <summary>
        /// What the main scene's inspector wires into <see cref="MainMenuManager"/>: a VR main menu, and a desktop main
        /// menu with a bar and a screen that holds the welcome page (with its texts and buttons).
        /// </summary>
        private static void WireMainMenus(MainMenuManager manager)
        {
            manager.MainMenuVR = new GameObject("MainMenuVR", typeof(RectTransform)).AddComponent<MainMenu>();
            MainMenu pc = new GameObject("MainMenuPC", typeof(RectTransform)).AddComponent<MainMenu>();
            typeof(MainMenu).GetField("_type", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pc, MenuTypes.PC);
            manager.MainMenuPC = pc;
            Child<MenuBar>(pc.transform).MainMenuType = MainMenuType.Bar;
            MenuScreen screen = Child<MenuScreen>(pc.transform);
            screen.MainMenuType = MainMenuType.Screen;
            Child<ScreenBackground>(screen.transform);
            WelcomeGreeting welcome = Child<WelcomeGreeting>(screen.transform);
            welcome.PagesType = ScreenPages.WelcomeGreeting;
            welcome.Headline = Child<TextMeshProUGUI>(welcome.transform);
            welcome.Subline = Child<TextMeshProUGUI>(welcome.transform);
            welcome.Version = Child<TextMeshProUGUI>(welcome.transform);
            welcome.Button = Child<Button>(welcome.transform);
            Child<TextMeshProUGUI>(welcome.Button.transform);
            welcome.Session = new GameObject("Session", typeof(RectTransform));
            welcome.Session.transform.SetParent(welcome.transform, false);
            welcome.NewSession = Child<TextMeshProUGUI>(welcome.transform);
            welcome.NewSessionButton = Child<Button>(welcome.transform);
            welcome.LastSession = Child<TextMeshProUGUI>(welcome.transform);
            welcome.LastSessionButton = Child<Button>(welcome.transform);
        }

        private static T Child<T>(Transform parent) where T : Component
        {
            var go = new GameObject(typeof(T).Name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }
    }

    public class MainStartTests : StartHost
    {

        [Fact]
        public void MainStartsWithTheDefaultsAndChoosesTheWelcomePage()
        {
            Load(Scenes.Main);

            // No Config/config.json: the defaults, with the system's language (English here) filled in.
            Assert.False(File.Exists(ConfigFile));
            Assert.Equal("ENG", ConfigManager.Instance.General.Units.Language);
            Assert.Equal(Languages.ENG, LocalizationManager.Instance.Language);
            Assert.Equal("Start", LocalizationManager.Instance.Messages.B_START.Msg);
            // Nothing on the command line to load: the welcome page is chosen and no room is entered.
            Assert.False(CommandLineManager.Instance.CheckForCommandLineImport());
            Assert.Equal(ScreenPages.WelcomeGreeting, MainMenuManager.Instance.MainMenuPC.Screen.CurrentPage);
            Assert.True(MainMenuManager.Instance.MainMenuPC.Screen.GetPage(ScreenPages.WelcomeGreeting).IsActive);
        }

        [Fact]
        public void MainStartReadsTheConfigBesideTheProgram()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
            File.WriteAllText(ConfigFile, "{ \"General\": { \"Units\": { \"Language\": \"DEU\" } } }");

            Load(Scenes.Main);

            Assert.Equal("DEU", ConfigManager.Instance.General.Units.Language);
            Assert.Equal(Languages.DEU, LocalizationManager.Instance.Language);
            Assert.Equal("Starten", LocalizationManager.Instance.Messages.B_START.Msg);
        }

        /// <summary>Entering the offline room (as a load from the command line or the welcome page's new session does).</summary>
        [Fact]
        public void TheOfflineRoomIsEnteredOnThisMachine()
        {
            Load(Scenes.Main);
            // The user prefab that the inspector wires (no such prefab is in Resources here: PUN logs it, no user).
            MellaRix.Networking.NetworkManager.Instance.UserPrefabs = new GameObject("User");

            MellaRix.Networking.CoopManager.Instance.EnterOfflineRoom();
            Frames(2);

            Assert.True(UserPermissions.IsInOfflineRoom);
            Assert.False(UserPermissions.IsInOnlineRoom);
        }
    }
}
