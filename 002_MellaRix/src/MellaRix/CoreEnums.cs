using System;

namespace MellaRix
{
    /// <summary>
    /// Which hand (or both) an action or analysis refers to.
    /// </summary>
    public enum SideType
    {
        None,
        Left,
        Right,
        Both
    }

    /// <summary>
    /// Where a pointer comes from; the hands can be combined.
    /// </summary>
    [Flags]
    public enum PointerType
    {
        LeftHand = 1,
        RightHand = 2,
        Pivot = 4
    }

    /// <summary>
    /// The tools that ToolsManager registers.
    /// </summary>
    public enum ToolType
    {
        Measurement,
        Grab,
        PinchMovement,
        CrossSection
    }
}
