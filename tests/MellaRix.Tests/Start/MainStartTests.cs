using System.Globalization;
using System.IO;
using MellaRix.Configuration;
using MellaRix.Localization;
using MellaRix.UI;
using UnityEngine;
using Xunit;
using Scenes = MellaRix.Player.Scenes;

namespace MellaRix.Tests.Start
{
    public class MainStartTests : StartHost
    {
        /// <summary>Without Config/config.json: the defaults, with the system's language filled in.</summary>
        [Theory]
        [InlineData("en-US", "ENG", "Start")]
        [InlineData("de-DE", "DEU", "Starten")]
        public void MainStartsWithTheDefaultsAndChoosesTheWelcomePage(string systemCulture, string language, string startButton)
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            CultureInfo.CurrentUICulture = new CultureInfo(systemCulture);
            try
            {
                Load(Scenes.Main);
            }
            finally
            {
                CultureInfo.CurrentUICulture = culture;
            }

            Assert.False(File.Exists(ConfigFile));
            Assert.Equal(language, ConfigManager.Instance.General.Units.Language);
            Assert.Equal(language, LocalizationManager.Instance.Language.ToString());
            Assert.Equal(startButton, LocalizationManager.Instance.Messages.B_START.Msg);
            // Nothing on the command line to load: the welcome page is chosen and no room is entered.
            Assert.False(CommandLineManager.Instance.CheckForCommandLineImport());
            Assert.Equal(ScreenPages.WelcomeGreeting, MainMenuManager.Instance.MainMenuPC.Screen.CurrentPage);
            Assert.True(MainMenuManager.Instance.MainMenuPC.Screen.GetPage(ScreenPages.WelcomeGreeting).IsActive);
            Assert.False(UserPermissions.InRoom);
        }

        /// <summary>The config beside the program gives the language; one it does not know gives English.</summary>
        [Theory]
        [InlineData("DEU", Languages.DEU, "Starten")]
        [InlineData("FRA", Languages.ENG, "Start")]
        public void MainStartReadsTheConfigBesideTheProgram(string language, Languages expected, string startButton)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
            File.WriteAllText(ConfigFile, "{ \"General\": { \"Units\": { \"Language\": \"" + language + "\" } } }");

            Load(Scenes.Main);

            Assert.Equal(language, ConfigManager.Instance.General.Units.Language);
            Assert.Equal(expected, LocalizationManager.Instance.Language);
            Assert.Equal(startButton, LocalizationManager.Instance.Messages.B_START.Msg);
        }

        /// <summary>Entering the offline room (as a load from the command line or the welcome page's new session does).</summary>
        [Fact]
        public void TheOfflineRoomIsEnteredOnThisMachine()
        {
            UserPrefab.Register();
            Load(Scenes.Main);
            UserPrefab.Wire();

            MellaRix.Networking.CoopManager.Instance.EnterOfflineRoom();
            Frames(2);

            Assert.True(UserPermissions.IsInOfflineRoom);
            Assert.False(UserPermissions.IsInOnlineRoom);
            // The project's user, spawned for this client in the room, is the local user.
            var user = Assert.IsType<MellaRix.Networking.User>(MellaRix.Networking.NetworkUserManager.Instance.GetNetworkUser(Photon.Pun.PhotonNetwork.LocalPlayer.ActorNumber));
            Assert.True(user.IsLocal);
        }
    }
}
