/*
 * Information dialog with one confirm button whose caption can be overridden on each PreparePage.
 * The chosen caption is kept, so a later language refresh shows it again instead of the default
 * confirm text.
 */
using MellaRix.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
	public class MessagingInformation : MessagingPage
	{
		public Button ConfirmButton;

		private bool _overrideButtonName = false;
		private Localization.Message _buttonName;


		private void Awake()
		{
			PagesType = ScreenPages.MessagingInformation;
		}

		protected override void Initialize()
		{
			base.Initialize();

			ConfirmButton.onClick.AddListener(ConfirmFunction);
        }

        /// <summary>
        /// The caption is cleared first, so a call without names falls back to the default. When
        /// both names are given, b2 wins because it is checked last.
        /// </summary>
        protected override void CustomButtonsName(Message b1, Message b2)
        {
			base.CustomButtonsName(b1, b2);
			
			_buttonName = null;
            if (b1 != null)
            {
				_buttonName = b1;
            }
			if (b2 != null)
			{
				_buttonName = b2;
            }
			// The custom name applies only to this dialog; without one the default confirm text is shown.
			if (_buttonName != null)
            {
				ConfirmButton.GetComponentInChildren<TMPro.TMP_Text>().text = _buttonName.Msg;
			}
			else
			{
				ConfirmButton.GetComponentInChildren<TMPro.TMP_Text>().text = LocalizationManager.Instance.Messages.B_CONFIRM.Msg;
			}
        }

        /// <summary>
        /// Hides the confirm button when PreparePage got no confirm action.
        /// </summary>
        protected override void EnableButtons(bool value)
		{
			base.EnableButtons(value);

			ConfirmButton.gameObject.SetActive(value);
		}

		public override void UpdateLocalization()
		{
			base.UpdateLocalization();

			if (_buttonName != null)
            {
				ConfirmButton.GetComponentInChildren<TMPro.TMP_Text>().text = _buttonName.Msg;

			}
			else
            {
				ConfirmButton.GetComponentInChildren<TMPro.TMP_Text>().text = LocalizationManager.Instance.Messages.B_CONFIRM.Msg;
			}
		}

	}
}
