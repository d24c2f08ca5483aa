/*
 * Error dialog with a single confirm button and an imprint text, both filled from the current
 * localization.
 */
using MellaRix.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
	public class MessagingError : MessagingPage
	{
		public Button ConfirmButton;
		[Tooltip("The component displaying the imprint text of this dialog box.")]
		public TMPro.TMP_Text ImprintText;

		private void Awake()
		{
			PagesType = ScreenPages.MessagingError;
		}

		protected override void Initialize()
		{
			base.Initialize();

			// Registered once, on the first PreparePage. With no decline button, only the confirm
			// action can be started from this page.
			ConfirmButton.onClick.AddListener(ConfirmFunction);
		}
		public override void UpdateLocalization()
		{
			base.UpdateLocalization();

			ImprintText.text = LocalizationManager.Instance.Messages.IMPRINT.Msg;
			ConfirmButton.GetComponentInChildren<TMPro.TMP_Text>().text = LocalizationManager.Instance.Messages.B_CONFIRM.Msg;
		}
	}
}
