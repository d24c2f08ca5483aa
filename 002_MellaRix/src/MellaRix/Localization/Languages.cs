namespace MellaRix.Localization
{
    /// <summary>
    /// Languages of the user interface, in the order of the language dropdown.
    /// </summary>
    public enum Languages
    {
        ENG,
        DEU
    }
}
