/*
 * Yes/no dialog page. Yes runs the confirm action and No runs the decline action, and both
 * captions come from the current localization.
 */
using MellaRix.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
	public class MessagingConfirmation : MessagingPage
	{
		public Button YesButton;
		public Button NoButton;

		private void Awake()
		{
			PagesType = ScreenPages.MessagingConfirmation;
		}

		protected override void Initialize()
		{
			base.Initialize();

			// Initialize runs only on the first PreparePage, so each button gets exactly one
			// listener.
			YesButton.onClick.AddListener(ConfirmFunction);
			NoButton.onClick.AddListener(DeclineFunction);
		}

		public override void UpdateLocalization()
		{
			base.UpdateLocalization();

			YesButton.GetComponentInChildren<TMPro.TMP_Text>().text = LocalizationManager.Instance.Messages.B_YES.Msg;
			NoButton.GetComponentInChildren<TMPro.TMP_Text>().text = LocalizationManager.Instance.Messages.B_NO.Msg;
		}
	}
}
