/*
 * Base page for settings screens that keeps input widgets and the shared config in step. On local
 * initialization it subscribes to the config manager's change event, so a change made elsewhere
 * re-localizes and reloads the page, but only while it is active. Enabling copies config values
 * into the widgets. Disabling copies the widgets back and then saves. Subclasses fill in
 * LoadSettings and SettingsChanged.
 */
namespace MellaRix.UI
{
	using UnityEngine;
	using TMPro;
	using MellaRix.Configuration;

	public class SettingsBase : ScreenPage
    {

		protected Config Settings => ConfigManager.Instance;
		protected override void InitializeLocal()
        {
			base.InitializeLocal();

			ConfigManager.OnSettingsChanged += UpdateView;
		}

		private void UpdateView()
        {
			if (IsActive)
            {
				UpdateLocalization();
				LoadSettings();
            }
        }

		protected void OnEnable()
        {
			LoadSettings();
        }
		private void OnDisable()
		{
			// Widget values must be written into the config before saving; with the order
			// reversed, the last edits would not be saved.
			SettingsChanged();
			SettingsSaveConfig();
		}

		public virtual void SettingsChanged(Object caller = null)
        {
        }

		protected virtual void SettingsSaveConfig()
        {
			ConfigManager.SaveConfig();
        }

		protected virtual void LoadSettings()
        {
        }

		/// <summary>
		/// Compares case-insensitively and returns the index of the first matching option, or -1 if
		/// none match. For example, "high" with Contains finds "Very High".
		/// </summary>
		protected virtual int FindRightOption(TMP_Dropdown dropdown, string search, CheckFor checkFor = CheckFor.Equals)
        {
			foreach (TMP_Dropdown.OptionData option in dropdown.options)
            {
				switch (checkFor)
				{
					case CheckFor.Contains:
						if (option.text.ToLower().Contains(search.ToLower()))
						{
							return dropdown.options.IndexOf(option);
						}
						break;

					case CheckFor.Equals:
						if (option.text.ToLower().Equals(search.ToLower()))
						{
							return dropdown.options.IndexOf(option);
						}
						break;

					default:
						break;
				}
			}
			return -1;
        }
    }
}
