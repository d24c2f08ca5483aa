namespace MellaRix.XRMode
{
    /// <summary>
    /// The vendor runtime that drives the connected headset.
    /// </summary>
    public enum ProcessType
    {
        None,
        Meta,
        Pico,
        Vive
    }
}
