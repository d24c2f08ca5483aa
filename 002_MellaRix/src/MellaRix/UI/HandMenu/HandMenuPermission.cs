using System;
using MellaRix.Licensing;
using MellaRix.Moduls;
using UnityEngine;

namespace MellaRix.UI.HandMenu
{
	/// <summary>
	/// Rebuilds the hand menus whenever the active module changes.
	/// </summary>
	[RequireComponent(typeof(HandMenuModuls))]
	public class HandMenuPermission : MonoBehaviour
	{
		private          HandMenuModuls    _menuModuls;
		public           Action            OnDestroyMenu = () => { };
		private          MenuItemContainer _container;
		private          HandMenuCommand   _handMenuCommand;
		private          HandMenuManager   _handMenuManager;

		/// <summary>
		/// Zerstört sämtliche aktuell vorhandenen Hand‑Menü‑GameObjects.
		/// </summary>
		private void DestroyMenu()
		{
			// Returns before the first build and when nothing is left to remove.
			if (_container == null) return;
			if (_container.Menus.Count == 0) return;

			foreach (var menu in _container.Menus)
			{
				// Destroyed immediately, so the old objects are gone before ModulChanged builds
				// their replacements in the same call.
				DestroyImmediate(menu.Value.gameObject);
			}

			_container.Menus.Clear();
			// DestroyMenu is itself subscribed to this action, so it runs again here. The second
			// run stops at the empty-dictionary check.
			OnDestroyMenu();
		}

		/// <summary>
		/// Initialisiert das <see cref="HandMenuPermission"/>-Manager‑Skript.
		/// </summary>
		public void Initialize(HandMenuManager handMenuManager, HandMenuCommand handMenuCommand)
		{
			// Runs only once, so events are never subscribed twice.
			if (_menuModuls != null) return;

			Singleton<ModulManager>.Instance.OnModuleChanged += ModulChanged;

			_handMenuCommand = handMenuCommand;
			_handMenuManager = handMenuManager;

			OnDestroyMenu    += DestroyMenu;

			_menuModuls = gameObject.GetComponent<HandMenuModuls>();
			// Builds the menu for the module that is already active, since the event reports only
			// later changes.
			ModulChanged(Singleton<ModulManager>.Instance.GetCurrentModus);
		}

		/// <summary>
		/// Callback, wenn das aktive Modul‑Element wechselt.
		/// Zerstört das bestehende Menü, erzeugt das neue Menü über
		/// <see cref="HandMenuModuls.GetHandMenuItems"/> und reicht
		/// es an <see cref="HandMenuManager.OnMenuCreating"/> weiter.
		/// </summary>
		private void ModulChanged(ModuleElement module)
		{
			if (module == null) return;

			DestroyMenu();

			// A None licence leaves no menu at all, because the old one is already destroyed.
			if (module.LicenseType == LicenseType.None) return;

			var data = _menuModuls.GetHandMenuItems(_handMenuCommand, module);

			InvokeItemContainer(data);
		}

		/// <summary>
		/// Setzt das Menü als aktives und benachrichtigt den
		/// <see cref="HandMenuManager"/> über die Menü‑Erzeugung.
		/// </summary>
		private void InvokeItemContainer(MenuItemContainer menuItemContainer)
		{
			_container = menuItemContainer;

			foreach (var menu in _container.Menus)
			{
				menu.Value.Initialize(_handMenuManager);
			}

			_handMenuManager.OnMenuCreating(_container.Menus);
		}
	}
}
