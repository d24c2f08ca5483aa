/*
 * Keeps the TextHandMenu passed to Initialize and exposes a ChangeText action that starts as a
 * no-op, so invoking it with no subscribers is harmless.
 */
using System;
using UnityEngine;

namespace MellaRix.UI.HandMenu
{
	public class HandMenuTextContainer : MonoBehaviour
	{
		public Action<string> ChangeText = (string x) => { };
		private TextHandMenu  _textHandMenu;

		public void Initialize(TextHandMenu textHandMenu)
		{
			_textHandMenu = textHandMenu;
			SetReferenceToText();
		}

		private void SetReferenceToText() { }
	}
}
