/*
 * Keeps the active UI language and its Messages table. Awake takes the language from the settings,
 * or from the operating system language when the setting is empty, and writes it back to the
 * settings. Start subscribes to settings changes and loads the table through MessageFactory. When
 * a later settings change names a different language, SwitchLanguage reloads the table and fires
 * OnLocalizationChanged so listeners can refresh their text.
 */
using System;
using UnityEngine;
using MellaRix.Configuration;

namespace MellaRix.Localization
{
    public class LocalizationManager : Singleton<LocalizationManager>
    {
        private Messages _messages;

        public Messages Messages
        {
            get
            {
                // The lazy load lets code read Messages before Start has run; it can still return
                // null if no language file exists.
                if (_messages == null)
                {
                    InitializeMessages();
                }
                return _messages;
            }
        }

        /// <summary>
        /// Starts as an empty delegate so Invoke works with no subscribers.
        /// </summary>
        public Action OnLocalizationChanged = () => { };


        public Languages Language { get; private set; }

        void Awake()
        {
            base.Awake();

            DetectSystemLanguage();
        }

        void Start()
        {
            ConfigManager.OnSettingsChanged += DetectSystemLanguage;

            InitializeMessages();
        }

        void DetectSystemLanguage()
        {
            // With no saved language, the detected language goes into the settings object and into
            // Language, but messages are not reloaded and no event fires here.
            if (ConfigManager.Instance.General.Units.Language == "")
            {
                Languages lang = GetCurrentLanguages();
                ConfigManager.Instance.General.Units.Language = lang.ToString();

                Language = lang;
                return;
            }

            string configLanguages = ConfigManager.Instance.General.Units.Language;
            // Skips reloading when the settings already match, so unrelated settings changes do no
            // work here.
            if (Language.ToString() == configLanguages) return;

            Languages newLanguage = TextToLanguages(configLanguages);
            SwitchLanguage(newLanguage);
        }

        Languages TextToLanguages(string configLanguages)
        {
            Languages languages;

            // Matching ignores case and surrounding spaces; any other code, such as "fra", falls
            // back to ENG.
            switch (configLanguages.Trim().ToUpper())
            {
                case "DEU":
                    languages = Languages.DEU;
                    break;
                case "ENG":
                    languages = Languages.ENG;
                    break;
                default:
                    languages = Languages.ENG;
                    break;
            }
            return languages;
        }

        Languages GetCurrentLanguages()
        {
            Languages languages;

            // Only German maps to DEU; every other system language gives ENG.
            if (Application.systemLanguage == SystemLanguage.German)
            {
                languages = Languages.DEU;
            }
            else
            {
                languages = Languages.ENG;
            }

            return languages;
        }

        void InitializeMessages()
        {
            Messages messages = new Messages();

            // The new Messages object serves only as the loader. The field receives a separate
            // deserialized object, or null when no resource exists for the language.
            _messages = messages.InitializeMessages(Language);
        }

        void SwitchLanguage(Languages language)
        {
            Language = language;

            InitializeMessages();
            OnLocalizationChanged.Invoke();
        }
    }
}
