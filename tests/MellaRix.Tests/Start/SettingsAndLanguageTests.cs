/*
 * Tests that settings changed on their pages reach the config file and the shared ConfigManager,
 * and that a language switch reloads every localized message. Each page is built as an inactive
 * GameObject whose fields are set first, by reflection where they are private, and then it is
 * activated. The base class's ConfigFile is read back as JSON. NewProgramStart followed by Load
 * checks that a saved value returns after a restart.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using MellaRix.Configuration;
using MellaRix.Localization;
using MellaRix.UI;
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Scenes = MellaRix.Player.Scenes;

namespace MellaRix.Tests.Start
{
    public class SettingsAndLanguageTests : StartHost
    {
        /// <summary>The general settings page as the main menu's screen holds it, with its language dropdown.</summary>
        private static SettingsGeneral SettingsPage()
        {
            var go = new GameObject("SettingsGeneral", typeof(RectTransform));
            // The page is created inactive so that its fields are set before activation runs its
            // code.
            go.SetActive(false);
            SettingsGeneral page = go.AddComponent<SettingsGeneral>();
            page.LanguageDropdown = go.AddComponent<TMP_Dropdown>();
            // The options follow Enum.GetNames order, which is by value. So (int)Languages.DEU
            // selects the DEU entry when the enum's values count up from zero.
            foreach (string name in Enum.GetNames(typeof(Languages))) page.LanguageDropdown.options.Add(new TMP_Dropdown.OptionData(name));
            return page;
        }

        [Fact]
        public void ASettingChangedOnItsPageIsWrittenToTheConfigFileAndReadAtTheNextStart()
        {
            Load(Scenes.Main);
            SettingsGeneral page = SettingsPage();
            page.LanguageDropdown.value = (int)Languages.DEU;

            // Setting value alone is not the trigger checked here: the test calls SettingsChanged
            // directly with the changed dropdown.
            page.SettingsChanged(page.LanguageDropdown);

            // The file stores the language name as text under General.Units.Language, and the
            // localization switches at once.
            Assert.Equal("DEU", (string)JObject.Parse(File.ReadAllText(ConfigFile))["General"]["Units"]["Language"]);
            Assert.Equal(Languages.DEU, LocalizationManager.Instance.Language);

            // After a restart, the language must come back from the file, both in the config and
            // in LocalizationManager.
            NewProgramStart();
            Load(Scenes.Main);

            Assert.Equal("DEU", ConfigManager.Instance.General.Units.Language);
            Assert.Equal(Languages.DEU, LocalizationManager.Instance.Language);
        }

        [Fact]
        public void TheImportPagesOriginOffsetIsWrittenWhenThePageClosesAndShownWhenItOpensAgain()
        {
            Load(Scenes.Main);
            var go = new GameObject("SettingsImport", typeof(RectTransform));
            go.SetActive(false);
            var page = go.AddComponent<SettingsImport>();
            var toggle = go.AddComponent<Toggle>();
            // The toggle is put in the private field before the page is first activated.
            typeof(SettingsImport).GetField("_originOffsetToggle", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, toggle);

            go.SetActive(true);
            toggle.isOn = true;
            // Closing the page is what writes the toggle's state; the assertion below reads it
            // straight from the file.
            go.SetActive(false);

            Assert.True((bool)JObject.Parse(File.ReadAllText(ConfigFile))["General"]["OffsetImport"]["OriginOffset"]);
            // Only the in-memory config is changed here, so reopening the page must take its
            // toggle state from ConfigManager, not from the file.
            ConfigManager.Instance.General.OffsetImport.OriginOffset = false;
            go.SetActive(true);
            Assert.False(toggle.isOn);
        }

        /// <summary>The switch reloads every message (one per field of Messages) from the other language's XML.</summary>
        [Theory]
        [InlineData(Languages.ENG, Languages.DEU)]
        [InlineData(Languages.DEU, Languages.ENG)]
        public void ALanguageSwitchReloadsEveryMessageFromTheOtherXml(Languages from, Languages to)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
            // The config is written before Load so that the program starts in the from language.
            File.WriteAllText(ConfigFile, "{ \"General\": { \"Units\": { \"Language\": \"" + from + "\" } } }");
            Load(Scenes.Main);
            Assert.Equal(from, LocalizationManager.Instance.Language);
            int changed = 0;
            // The counter checks that the switch raises OnLocalizationChanged exactly once.
            LocalizationManager.Instance.OnLocalizationChanged += () => changed++;

            ConfigManager.Instance.General.Units.Language = to.ToString();
            // Changing the language string does nothing on its own here; SaveConfig is what brings
            // the switch about.
            ConfigManager.SaveConfig();

            Assert.Equal(to, LocalizationManager.Instance.Language);
            Assert.Equal(1, changed);
            string xml = Path.Combine(AppContext.BaseDirectory, "Resources", "MellaRix", "Localization", "Localization_" + to + ".xml");
            XElement root = XDocument.Load(xml).Root;
            Messages messages = LocalizationManager.Instance.Messages;
            // Only public fields of type Message are counted and compared.
            FieldInfo[] fields = typeof(Messages).GetFields().Where(f => f.FieldType == typeof(Message)).ToArray();
            // The count is fixed at 413, so adding or removing a Message field in Messages
            // requires changing this number.
            Assert.Equal(413, fields.Length);
            foreach (FieldInfo field in fields)
            {
                // Every field name must be an element of the XML with a Message child whose
                // trimmed text equals the loaded Msg.
                Assert.Equal(root.Element(field.Name).Element("Message").Value.Trim(), ((Message)field.GetValue(messages)).Msg);
            }
        }
    }
}
