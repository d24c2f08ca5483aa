namespace MellaRix.Module
{
    /// <summary>
    /// Licensed add-on modules; COOP_n allows co-op sessions of up to n users.
    /// </summary>
    public enum ModuleID
    {
        None,
        MTM,
        COOP_2,
        COOP_3,
        COOP_4,
        COOP_5,
        COOP_10,
        COOP_25,
        COOP_50,
        AddLoadMultiple,
        DesktopObjectMovement
    }
}
