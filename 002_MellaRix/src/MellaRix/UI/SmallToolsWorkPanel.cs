/*
 * Work panel built on the message page. Its finished button runs the confirm action and is shown
 * only when PreparePage received one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
	public class SmallToolsWorkPanel : MessagingPage
	{
		[SerializeField] private Button _finishedButton;

		private void Awake()
		{
			this.PagesType = ScreenPages.GeneralToolsWorkPanel;
		}

		protected override void Initialize()
		{
			base.Initialize();

			this._finishedButton.onClick.AddListener(ConfirmFunction);
		}

		protected override void EnableButtons(bool value)
		{
			base.EnableButtons(value);

			this._finishedButton.gameObject.SetActive(value);
		}
	}
}
