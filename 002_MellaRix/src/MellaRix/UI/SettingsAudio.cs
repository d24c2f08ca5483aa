using MellaRix.Audio;
using MellaRix.Configuration;
using MellaRix.Localization;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    /// <summary>
    /// Settings for input and output devices.
    /// </summary>
    public class SettingsAudio : SettingsBase
    {
        #region Editor Setup

        [Header("Localization Elements")]

        public TMPro.TMP_Text Headline;

        [Space(10)]
        public TMPro.TMP_Text MicrophoneLabel;

        public TMPro.TMP_Dropdown MicrophoneDropdown;

        [Space(10)]
        public TMPro.TMP_Text SpeakerLabel;

        public TMPro.TMP_Dropdown SpeakerDropdown;
        #endregion

        /// <summary>
        /// Override of menu page awake method
        /// </summary>
        private void Awake()
        {
            PagesType = ScreenPages.SettingsAudio;
        }

        #region Methods

        /// <summary>
        /// Initialize local informations
        /// </summary>
        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            MicrophoneDropdown.onValueChanged.AddListener(ValueChanged);
        }

        /// <summary>
        /// Microphone option changed => set new one
        /// </summary>
        /// <param name="value"></param>
        private void ValueChanged(int value) {
            // The dropdown index is passed on directly as the mic index, so the options must stay
            // in GetMicDevices order.
            VoicePUNDevices.Instance.AddMic(value);
        }

        /// <summary>
        /// Load Settings.
        /// Will set the settings options right.
        /// </summary>
        protected override void LoadSettings()
        {
            base.LoadSettings();

            List<TMPro.TMP_Dropdown.OptionData> resultOptions = new List<TMPro.TMP_Dropdown.OptionData>();
            foreach(string deviceName in VoicePUNDevices.Instance.GetMicDevices()) {
                resultOptions.Add(new TMPro.TMP_Dropdown.OptionData(deviceName));
            }

            // Setting the index can fire ValueChanged, which calls AddMic again with the current
            // mic.
            MicrophoneDropdown.options = resultOptions;
            MicrophoneDropdown.value = VoicePUNDevices.Instance.CurrentMicID;

            // The result is discarded; whether this changes the selection depends on the base
            // class.
            FindRightOption(MicrophoneDropdown, ConfigManager.Instance.Audio.Microphone);
        }

        /// <summary>
        /// Find the right selection option form a list-search
        /// </summary>
        /// <param name="dropdown">The dropdown whichs options should be checked</param>
        /// <param name="search">The Search-Parameter</param>
        /// <param name="checkFor">Wether to check equals or contains</param>
        protected override int FindRightOption(TMPro.TMP_Dropdown dropdown, string search, CheckFor checkFor = CheckFor.Equals)
        {
            return base.FindRightOption(dropdown, search, checkFor);
        }

        /// <summary>
        /// Update the Localization in this page.
        /// Use only localization manger as data source!
        /// </summary>
        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            Headline.text = Singleton<LocalizationManager>.Instance.Messages.H_SETTINGS.Msg;
            MicrophoneLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_AUDIO_MICROPHONE.Msg;
            SpeakerLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_AUDIO_SPEAKER.Msg;
        }
        #endregion
    }
}
