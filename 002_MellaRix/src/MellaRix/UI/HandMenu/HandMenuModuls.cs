using System.Collections.Generic;
using MellaRix.Licensing;
using MellaRix.Moduls;
using UnityEngine;

namespace MellaRix.UI.HandMenu
{
	/// <summary>
	/// Builds the hand menu objects for one module: one main menu, plus one submenu for each
	/// Button-type entry whose button list is not empty.
	/// </summary>
	public class HandMenuModuls : MonoBehaviour
	{
		private HandMenuCommand _handMenuCommand;
		private ModuleElement   _actualModul;
		
		private MenuItemContainer _container;

		/// <summary>
		/// Bestimmt welches Set an Hand‑Menu‑Buttons für den aktuell angemeldeten Benutzer sichtbar ist.
		/// Die Logik hängt vom Lizenz‑Typ des Benutzers und von dem aktuell aktiven Modul ab..
		/// </summary>
		private List<HandMenuButtonTypes> GetCurentMenu(out HandMenuTypes menuType)
		{
			// The root menu is always keyed as Main. Submenu keys come from ModusHandMenu instead.
			menuType = HandMenuTypes.Main;
			// A licence type not listed here yields an empty list. The main menu object is still
			// created, but it holds no buttons.
			return _actualModul.LicenseType switch
			{
				LicenseType.Viewer   => HandMenuModulContainer.FreeMenu(_actualModul),
				LicenseType.Studio   => HandMenuModulContainer.StudioMenu(_actualModul),
				LicenseType.Showroom => HandMenuModulContainer.ShowroomMenu(_actualModul),
				LicenseType.Pro      => HandMenuModulContainer.ProMenu(_actualModul),
				LicenseType.ProPlus  => HandMenuModulContainer.ProPlusMenu(_actualModul),
				_                    => new List<HandMenuButtonTypes>()
			};
		}

		/// <summary>
		/// Erzeugt alle Menü‑Buttons für ein gegebenes Modul und liefert sie
		/// als <see cref="MenuItemContainer"/> an den Aufrufer zurück.
		/// </summary>
		public MenuItemContainer GetHandMenuItems(HandMenuCommand handMenuCommand, ModuleElement modul)
		{
			// Stored in fields because the recursive build steps read these values instead of
			// receiving them as parameters.
			_handMenuCommand = handMenuCommand;
			_actualModul     = modul;
			return GetItemContainer();
		}

		/// <summary>
		/// Erzeugt alle Menü‑Buttons für ein gegebenes Modul und liefert sie
		/// als <see cref="MenuItemContainer"/> an den Aufrufer zurück.
		/// </summary>
		private MenuItemContainer GetItemContainer()
		{
			// A new container is made on every call. Removing the previous menus is left to the
			// caller.
			_container = new MenuItemContainer
			{
				Modul = _actualModul,
				Menus = new Dictionary<HandMenuTypes, HandMenuScript>()
			};

			CreatingMainMenu();

			return _container;
		}

		/// <summary>
		/// Baut das Hauptmenü und ruft anschließend <see cref="CreateMenus"/> auf.
		/// </summary>
		private void CreatingMainMenu()
		{
			var list = GetCurentMenu(out var menuType);
			var handMenu = CreateHandMenuObject(menuType, HandMenuTypes.Main);
			_container.Menus.Add(menuType, handMenu);
			CreateMenus(handMenu, list);
		}

		/// <summary>
		/// Legt das GameObject für ein <see cref="HandMenuScript"/> an
		/// und fügt die Komponente hinzu.
		/// </summary>
		private HandMenuScript CreateHandMenuObject(HandMenuTypes type, HandMenuTypes typeParentMenu)
		{
			var handMenuObject = new GameObject($"{type} Menu");
			handMenuObject.transform.SetParent(transform);
			handMenuObject.transform.localPosition = Vector3.zero;
			handMenuObject.transform.localRotation = Quaternion.identity;
			handMenuObject.transform.localScale    = Vector3.one;

			var handMenu = handMenuObject.AddComponent<HandMenuScript>();
			handMenu.ParentMenuType = typeParentMenu;
			handMenu.MenuType       = type;
			return handMenu;
		}

		/// <summary>
		/// Iteriert über die gelieferten Button‑Typen
		/// und erzeugt für jeden nicht‑zu‑überspringenden Typ ein
		/// GameObject über <see cref="CreateGameObject(HandMenuButtonTypes,HandMenuScript)" />
		/// </summary>
		private void CreateMenus(HandMenuScript menu, List<HandMenuButtonTypes> menuButtons)
		{
			if (menuButtons.Count > 0)
			{
				foreach (var t in menuButtons)
				{
					// None entries are placeholders and create no object.
					if (t == HandMenuButtonTypes.None) continue;

					CreateGameObject(t, menu);
				}
			}
		}

		/// <summary>
		/// Lädt das Button‑Prefab aus den Resources, instanziiert es im Menü
		/// und entscheidet je nach <see cref="HandMenuButtonBase.ButtonType" />,
		/// ob ein Unter‑Menü erzeugt werden soll.
		/// </summary>
		private void CreateGameObject(HandMenuButtonTypes buttonType, HandMenuScript menu)
		{
			// The prefab name is the enum name plus "HandMenuButton". A missing prefab is logged
			// and skipped, and the rest of the menu still builds.
			if (Resources.Load($"{buttonType}HandMenuButton") is not GameObject menuButton)
			{
				CCLogger.LogError("The requested button type ( " + $"{buttonType}HandMenuButton" + " ) does not exist.");
				return;
			}

			var handMenu = Instantiate(menuButton, menu.transform).GetComponent<HandMenuButtonBase>();
			handMenu.Initialize(_handMenuCommand, menu);

			switch (handMenu.ButtonType)
			{
				// Only Button-type entries can lead to a submenu. The recursion is depth-first, so
				// a submenu is built before the parent's remaining buttons are instantiated.
				case ButtonType.Button:
					CreatingMenu(buttonType, menu.MenuType);
					break;
				case ButtonType.Toggle: break;
				case ButtonType.Text:   break;
				case ButtonType.None:
				default:
					Debug.LogError(buttonType + " - the button does not have the required script to work properly.");
					break;
			}
		}

		/// <summary>
		/// Rekursiv erstellt ein neues Untermenü, wenn ein Button auf die
		/// Unter‑Menü‑Ebene führt.
		/// </summary>
		private void CreatingMenu(HandMenuButtonTypes menuButtonType, HandMenuTypes parentMenuType)
		{
			var list = GetCurentMenu(menuButtonType, out var menuType);

			// An empty list creates no submenu object.
			if (list.Count > 0)
			{
				var handMenu = CreateHandMenuObject(menuType, parentMenuType);
				// Dictionary.Add throws on a repeated key. Each HandMenuTypes value may therefore
				// be produced only once per build.
				_container.Menus.Add(menuType, handMenu);
				CreateMenus(handMenu, list);
			}
		}

		private List<HandMenuButtonTypes> GetCurentMenu(HandMenuButtonTypes type, out HandMenuTypes menuType)
		{
			return HandMenuModulContainer.ModusHandMenu(type, out menuType);
		}
	}
}
