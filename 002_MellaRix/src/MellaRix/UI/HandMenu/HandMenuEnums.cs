namespace MellaRix.UI.HandMenu
{
    /// <summary>
    /// The buttons of the hand menus; a button's type picks the action HandMenuCommand runs.
    /// </summary>
    public enum HandMenuButtonTypes
    {
        None,
        Back, Next, Prev, Main, World, Teleport, General, Object, Modul, MoveAll, COOP, Free, Exit, Settings, Import,
        WorkVR, TextPanel, ScreenShot,
        Grab, Pinch, Measure, Section, Scaling, Duplicate, Delete, Reset, Undo, Redo, InfoBounds, Add,
        Visible, VisiblePanel, OnVisible, OffVisible, AllVisible, Isolation, OnIsolation, OffIsolation,
        Color, ColorRed, ColorGreen, ColorBlue, ColorYellow, ColorWhite, ColorTransparent, ColorReset,
        MTMGrab, MTMFree, MTMModul, MTMReport,
        Ergonomics, Calibration, Height, MyHeight, Reach, View, F5, F50, F95, M5, M50, M95
    }

    /// <summary>
    /// The hand menus (pages of buttons) the hand menu manager switches between.
    /// </summary>
    public enum HandMenuTypes
    {
        None,
        Main,
        Teleport,
        ObjectTools,
        GeneralTools,
        VisibleTool,
        ColorTool,
        Session,
        ModulSelection,
        MTM,
        Ergo,
        ErgoCalibration,
        ErgoHeight
    }

    /// <summary>
    /// The colour a hand menu button shows.
    /// </summary>
    public enum HandMenuColorSwitchType
    {
        DefaultColor,
        PressedColor
    }

    /// <summary>
    /// The kind of a hand menu button.
    /// </summary>
    public enum ButtonType
    {
        None,
        Button,
        Toggle,
        Text
    }

    /// <summary>
    /// Where a button sits in its row of the hand menu.
    /// </summary>
    public enum ButtonPositionType
    {
        None,
        Left,
        Middle,
        Right
    }

    /// <summary>
    /// The shape and size of a button's place in the hand menu layout.
    /// </summary>
    public enum ButtonPlaceSizeType
    {
        None,
        SmallRound,
        SmallElliptical,
        LargeElliptical
    }

    /// <summary>
    /// State of the hand menu's open/close animation.
    /// </summary>
    public enum Direction
    {
        None,
        Opening,
        Closing
    }
}
