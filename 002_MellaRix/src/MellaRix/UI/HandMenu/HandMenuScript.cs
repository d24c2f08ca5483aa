using System;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.UI.HandMenu
{
	[RequireComponent(typeof(MenuCustomLayout))]
	public class HandMenuScript : HandMenuBase
	{
		/// <summary>
		/// Keyed by button type, so each type can exist only once per menu.
		/// </summary>
		[SerializeField]              private Dictionary<HandMenuButtonTypes, HandMenuButtonBase> _buttonsBase;
		                              public  List<HandMenuButtonTypes>                           Type;
		                              public  HandMenuTypes                                       ParentMenuType;
		private                       MenuCustomLayout                                            _menuLayout;
		private                       HandMenuManager                                             _handMenuManager;
		public Action OnToggle = () => { };

		public void Initialize(HandMenuManager handMenuManager)
		{
			_handMenuManager           =  handMenuManager;
			_handMenuManager.OnOpenMenu += SetActive;
			InitializeMainMenu();
		}

		private void InitializeMainMenu()
		{
			_menuLayout   = GetComponent<MenuCustomLayout>();
			_buttonsBase  = new Dictionary<HandMenuButtonTypes, HandMenuButtonBase>();
			Type          = new List<HandMenuButtonTypes>();
			// The parameterless overload skips inactive children, so only active buttons are
			// collected.
			var handMenus = GetComponentsInChildren<HandMenuButtonBase>();

			foreach (var buttonBase in handMenus)
			{
				if (_buttonsBase.ContainsKey(buttonBase.MenuButtonType))
				{
					CCLogger.LogError("Something is wrong with type prefabs (" + buttonBase.MenuButtonType + ") there is already such a button in this menu.");
				}

				// Button, Toggle and Text are registered the same way. Any other ButtonType is
				// logged and left out of the dictionary and the layout.
				switch (buttonBase.ButtonType)
				{
					case ButtonType.Button:
						AddButtons(buttonBase);
						break;
					case ButtonType.Toggle:
						AddButtons(buttonBase);
						break;
					case ButtonType.Text:
						AddButtons(buttonBase);
						break;
					default:
						Debug.LogError("buttonBase.ButtonType = " + buttonBase.ButtonType);
						break;
				}
			}

			// Wird verwendet damit kein LayoutGroup nötig ist.
			_menuLayout.Initialize(_buttonsBase);
			
			// HandMenü Permission
			_handMenuManager.HandMenuButtonPermission.AddMenuButtons(base.MenuType, _buttonsBase);
		}

		/// <summary>
		/// Fügt einen neuen Button zum Buttons-Dictionary und der Typenliste hinzu.
		/// </summary>
		private void AddButtons(HandMenuButtonBase buttonBase)
		{
			// Type keeps the insertion order, which the dictionary does not promise.
			_buttonsBase.Add(buttonBase.MenuButtonType, buttonBase);
			Type.Add(buttonBase.MenuButtonType);
		}

		/// <summary>
		/// Prüft, ob ein Button des angegebenen Typs existiert (also im _buttonsBase-Dictionary vorhanden ist).
		/// </summary>
		public bool IsButtonExist(HandMenuButtonTypes buttonType)
		{
			// Null until InitializeMainMenu has run, so a menu that is not initialised reports no
			// buttons.
			if (_buttonsBase == null)                return false;
			if (_buttonsBase.ContainsKey(buttonType) == false) return false;

			return true;
		}

		/// <summary>
		/// Liefert das HandMenuButtonBase-Element für den gesuchten Button.
		/// Falls der Button nicht existiert, wird null zurückgegeben.
		/// </summary>
		public HandMenuButtonBase GetButtonBase(HandMenuButtonTypes buttonType, out ButtonType type)
		{
			if (IsButtonExist(buttonType))
			{
				var buttonBase = _buttonsBase[buttonType];
				type = buttonBase.ButtonType;
				return buttonBase;
			}

			// An unknown type gives null together with ButtonType.None.
			type = ButtonType.None;
			return null;
		}

		/// <summary>
		/// Liefert den Typ des übergeordneten Menüs (ParentMenuType).
		/// </summary>
		public HandMenuTypes GetParentMenu()
		{
			return ParentMenuType;
		}
	}
}
