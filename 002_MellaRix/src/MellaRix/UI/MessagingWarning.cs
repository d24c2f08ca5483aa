/*
 * Warning dialog whose single button runs the confirm action, with its caption taken from the
 * current localization.
 */
using MellaRix.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
	public class MessagingWarning : MessagingPage
	{
		public Button ConfirmButton;

		private void Awake()
		{
			PagesType = ScreenPages.MessagingWarning;
		}

		protected override void Initialize()
		{
			base.Initialize();

			// Added once, on the first PreparePage.
			ConfirmButton.onClick.AddListener(ConfirmFunction);
		}

		public override void UpdateLocalization()
		{
			base.UpdateLocalization();

			ConfirmButton.GetComponentInChildren<TMPro.TMP_Text>().text = LocalizationManager.Instance.Messages.B_CONFIRM.Msg;
		}
	}
}
