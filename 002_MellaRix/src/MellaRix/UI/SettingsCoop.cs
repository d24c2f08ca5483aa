/*
 * Settings page for co-op options: the cloud proxy server plus the network name, server and port.
 * It inherits the SettingsBase flow. Enabling the page runs LoadSettings, which copies config into
 * the input fields. Disabling runs SettingsChanged, which copies the fields back, and the base
 * class then saves the config. Labels refresh through UpdateLocalization whenever localization
 * changes.
 */
namespace MellaRix.UI
{
	using MellaRix.Localization;
	using Michsky.UI.ModernUIPack;
	using TMPro;
	using UnityEngine;

	public class SettingsCoop : SettingsBase
    {
		[Space(10)]
		public TMP_Text CloudLabel;

		[Space(5)]
		public TMP_Text ProxyServerLabel;
		public TMP_InputField ProxyServerInputfield;

		[Space(10)]
		public TMP_Text NetworkLabel;

		[Space(5)]
		public TMP_Text NameLabel;
		public TMP_InputField NameInputfield;

		[Space(5)]
		public TMP_Text ServerLabel;
		public TMP_InputField ServerInputfield;

		[Space(5)]
		public TMP_Text PortLabel;
		public TMP_InputField PortInputfield;

		[Space(10)]
		public TMP_Text CoopMessage;

		public override void UpdateLocalization()
        {
			base.UpdateLocalization();		
			CloudLabel.text = LocalizationManager.Instance.Messages.SETTINGS_COOP_CLOUD.Msg;
			ProxyServerLabel.text = LocalizationManager.Instance.Messages.SETTINGS_COOP_PROXY.Msg;
			NetworkLabel.text = LocalizationManager.Instance.Messages.SETTINGS_COOP_NETWORK.Msg;
			NameLabel.text = LocalizationManager.Instance.Messages.SETTINGS_COOP_NETWORK_NAME.Msg;
			ServerLabel.text = LocalizationManager.Instance.Messages.SETTINGS_COOP_NETWORK_SERVER.Msg;
			PortLabel.text = LocalizationManager.Instance.Messages.SETTINGS_COOP_NETWORK_PORT.Msg;
			CoopMessage.text = LocalizationManager.Instance.Messages.SETTINGS_COOP_MESSAGE.Msg;
		}

        public override void SettingsChanged(Object caller = null)
        {
            // The base call does nothing today, but it keeps subclass chaining intact.
            base.SettingsChanged(caller);
            Settings.Coop.Cloud.ProxyServer = ProxyServerInputfield.text;
			Settings.Coop.Network.Name = NameInputfield.text;
			Settings.Coop.Network.Server = ServerInputfield.text;
			// Text that does not parse as an int becomes 0. For example, "7777" gives 7777, while
			// "", "abc" or "99999999999" (beyond int range) all give 0.
			Settings.Coop.Network.Port = int.TryParse(PortInputfield.text, out _) ? int.Parse(PortInputfield.text) : 0;
		}

        protected override void LoadSettings()
        {
            base.LoadSettings();
            ProxyServerInputfield.text = Settings.Coop.Cloud.ProxyServer;
            NameInputfield.text = Settings.Coop.Network.Name;
            ServerInputfield.text = Settings.Coop.Network.Server;
            // A stored port of 0 shows as "0", so an invalid entry comes back displayed as 0
            // rather than as the text that was typed.
            PortInputfield.text = Settings.Coop.Network.Port.ToString();
        }
    }
}
