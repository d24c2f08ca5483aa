namespace MellaRix.UI.HandMenu
{
	public class ToggleHandMenu : HandMenuButtonBase
	{
		protected override void InitializeLocal()
		{
			base.InitializeLocal();
			// State changes go through OnToggle, so any invoker of OnToggle also updates IsToggled
			// and sends the command.
			OnToggle         += ButtonToggle;
			_buttonType = ButtonType.Toggle;
		}

		/// <summary>
		/// Nachdem der IsToggled Wert geändert wurde
		/// wird der invoke _handMenuCommand.OnButtonToggle ausgeführt.
		/// </summary>
		private void ButtonToggle(bool enable)
		{
			IsToggled = enable;
			_handMenuCommand.OnButtonToggle(MenuButtonType, this, IsToggled);
		}

		/// <summary>
		/// Beim Klicken wird der Wert IsToggled gewechselt und
		/// OnToggle aufgerufen, wodurch <see cref="ButtonToggle"/> ausgeführt wird.
		/// </summary>
		protected override void OnPress()
		{
			base.OnPress();
			// Flipped before invoking. ButtonToggle then writes the same value back.
			IsToggled = !IsToggled;
			OnToggle(IsToggled);
		}

		protected override void OnReleased()
		{
			base.OnReleased();
		}
	}
}
