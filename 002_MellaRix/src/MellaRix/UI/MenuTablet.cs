namespace MellaRix.UI
{
    /// <summary>
    /// The tablet part of the VR main menu, registered under MainMenuType.Tablet.
    /// </summary>
    public class MenuTablet : MenuComponent
    {
    }
}
