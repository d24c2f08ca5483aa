namespace MellaRix.UI
{
    /// <summary>
    /// A UI element whose texts follow the selected language.
    /// </summary>
    public interface ILocalization
    {
        void UpdateLocalization();
    }

    /// <summary>
    /// A page of the menu screen.
    /// </summary>
    public interface IScreenPage
    {
        bool IsActive { get; }
        void Initialize(MainMenu myMainMenu, MenuScreen menuScreen);
        void DeactivePage();
    }

    /// <summary>
    /// Marks a bar button styled as a plain (press) button.
    /// </summary>
    public interface IStyleButton
    {
    }

    /// <summary>
    /// Marks a bar button styled as a toggle, which is activated and deactivated.
    /// </summary>
    public interface IStyleToggle
    {
        void Activate();
        void Deactivate();
    }
}
