namespace MellaRix.Tools.DesktopMovement
{
    /// <summary>What the desktop movement handles change.</summary>
    public enum ModifyType
    {
        None,
        Position,
        Rotation
    }

    /// <summary>The axis a desktop movement handle works along (or around).</summary>
    public enum ModifyAxis
    {
        None,
        X,
        Y,
        Z
    }

    /// <summary>Which axis handle a handle object is.</summary>
    public enum HandleType
    {
        None,
        HandleX,
        HandleY,
        HandleZ
    }
}
