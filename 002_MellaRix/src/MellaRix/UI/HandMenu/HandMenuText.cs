/*
 * Connects a button's ChangeText event to this label, so each string the button raises replaces
 * Name.text.
 */
using UnityEngine;

namespace MellaRix.UI.HandMenu
{
	public class HandMenuText : HandMenuButtonComponentBase
	{
		private HandMenuButtonBase _buttonBase;

		protected override void InitializeLokal(HandMenuButtonBase buttonBase)
		{
			base.InitializeLokal(buttonBase);
			_buttonBase            =  buttonBase;
			_buttonBase.ChangeText += ChangeText;
		}

		private void ChangeText(string text)
		{
			Name.text = text;
		}
	}
}
