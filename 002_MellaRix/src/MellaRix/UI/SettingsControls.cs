/*
 * Static page listing camera, floor and scene-scale controls, with every label text taken from the
 * localization manager's message set. It derives from ScreenPage rather than SettingsBase, so it
 * neither loads nor saves config. Its only behavior is tagging its page type on Awake and
 * refreshing labels when localization is updated.
 */
namespace MellaRix.UI
{
	using MellaRix.Localization;
	using TMPro;
	using UnityEngine;
	public class SettingsControls : ScreenPage
    {
		/// <summary>
		/// Each text field must be assigned in the inspector, because UpdateLocalization writes to
		/// it without a null check.
		/// </summary>
		[Header("Localization")]
		public TMP_Text Headline;

		[Header("Camera")]
		public TMP_Text DesktopCameraLabel;

		[Space(5)]
		public TMP_Text Forward;
		public TMP_Text Backward;
		public TMP_Text Up;
		public TMP_Text Down;
		public TMP_Text Left;
		public TMP_Text Right;
		public TMP_Text Rotate;
		public TMP_Text Faster;

		[Header("Floor")]
		public TMP_Text GridFloorLabel;

		[Space(5)]
		public TMP_Text Visibility;

		[Header("Scene")]
		public TMP_Text SceneScaleLabel;

		[Space(5)]
		public TMP_Text Increase;
		public TMP_Text Decrease;
		public TMP_Text Default;

		private void Awake()
        {
			// Set in Awake, which runs before other pages can query the type of this page.
			PagesType = ScreenPages.SettingsControls;
		}

		public override void UpdateLocalization()
        {
			// The base labels are filled first, then this page's own labels.
			base.UpdateLocalization();
			Headline.text = LocalizationManager.Instance.Messages.H_SETTINGS.Msg;
			DesktopCameraLabel.text = LocalizationManager.Instance.Messages.SETTINGS_CONTROLS_CAMERA.Msg;
			GridFloorLabel.text = LocalizationManager.Instance.Messages.SETTINGS_CONTROLS_FLOOR.Msg;
			SceneScaleLabel.text = LocalizationManager.Instance.Messages.SETTINGS_CONTROLS_SCALE.Msg;
			Forward.text = LocalizationManager.Instance.Messages.SETTINGS_CONTROLS_FORWARD.Msg;
			Backward.text = LocalizationManager.Instance.Messages.SETTINGS_CONTROLS_BACKWARD.Msg;
			Up.text = LocalizationManager.Instance.Messages.SETTINGS_CONTROLS_UP.Msg;
			Down.text = LocalizationManager.Instance.Messages.SETTINGS_CONTROLS_DOWN.Msg;
			Left.text = LocalizationManager.Instance.Messages.SETTINGS_CONTROLS_LEFT.Msg;
			Right.text = LocalizationManager.Instance.Messages.SETTINGS_CONTROLS_RIGHT.Msg;
			Rotate.text = LocalizationManager.Instance.Messages.SETTINGS_CONTROLS_ROTATE.Msg;
			Faster.text = LocalizationManager.Instance.Messages.SETTINGS_CONTROLS_FASTER.Msg;
			Visibility.text = LocalizationManager.Instance.Messages.SETTINGS_CONTROLS_VISIBILITY.Msg;
			Increase.text = LocalizationManager.Instance.Messages.SETTINGS_CONTROLS_INCREASE.Msg;
			Decrease.text = LocalizationManager.Instance.Messages.SETTINGS_CONTROLS_DECREASE.Msg;
			Default.text = LocalizationManager.Instance.Messages.SETTINGS_CONTROLS_DEFAULT.Msg;
		}
    }
}
