namespace MellaRix.UI
{
    /// <summary>
    /// Which mode a menu serves: headset, desktop, both, or mixed reality; Left is the left-hand menu.
    /// </summary>
    public enum MenuTypes
    {
        VR,
        PC,
        Both,
        XR,
        Left
    }

    /// <summary>
    /// The places of the main menu: the side panels, the screen, the menu bar and the VR tablet.
    /// </summary>
    public enum MainMenuType
    {
        Left,
        Right,
        Screen,
        Bar,
        Tablet
    }

    /// <summary>
    /// Buttons of the desktop menu bar.
    /// </summary>
    public enum MenuBarType
    {
        None,
        Data,
        Mode,
        Coop,
        Exit,
        Tools,
        Work,
        Mute,
        Info,
        Settings
    }

    /// <summary>
    /// Submenus of the left menu panel.
    /// </summary>
    public enum LeftSubMenuType
    {
        None,
        ToolsSubMenu,
        SettingsSubMenu,
        DataSubMenu
    }

    /// <summary>
    /// Panels of the import settings page.
    /// </summary>
    public enum ImportSettingsMenusType
    {
        CADFormat,
        CAXOption,
        NXOption,
        SmartElecteDesign,
        SmartElecteDraft,
        SmartElecteSchematic,
        SmartElectricSchematicLine,
        SmartElectricSchematicConnection
    }

    /// <summary>
    /// Tabs of the network settings page.
    /// </summary>
    public enum NetworkButtonType
    {
        None,
        WebRTCSettings,
        CoopSettings
    }

    /// <summary>
    /// Length units of the scaling panel, in dropdown order.
    /// </summary>
    public enum MeasuringUnitsType
    {
        mm,
        cm,
        m
    }

    /// <summary>
    /// Look of a message page.
    /// </summary>
    public enum PageStyle
    {
        Information,
        Confirmation,
        Warning
    }

    /// <summary>
    /// How a dropdown option is matched against a searched text.
    /// </summary>
    public enum CheckFor
    {
        Equals,
        Contains
    }

    /// <summary>
    /// Which button closed a message page.
    /// </summary>
    public enum ClosingFunctionType
    {
        Confirm,
        Decline
    }

    /// <summary>
    /// Buttons of the desktop tool bar.
    /// </summary>
    public enum ToolBarButton
    {
        None,
        Motion,
        Rotation,
        Scaling,
        OnVisible,
        OffVisible,
        OnIsolation,
        OffIsolation,
        Groupirung,
        Delete,
        Duplicate,
        Reset,
        Undo,
        Redo,
        Finished,
        Update,
        InfoBounds
    }

    /// <summary>
    /// Whether a tool bar button acts once or toggles.
    /// </summary>
    public enum ToolBarButtonType
    {
        Button,
        Toggle
    }

    /// <summary>
    /// Look of a styled menu button.
    /// </summary>
    public enum ButtonStyles
    {
        Normal,
        Toggle
    }

    /// <summary>
    /// Why the desktop menus are suppressed.
    /// </summary>
    public enum MenuSuppressType
    {
        CoopSession,
        ExportProcess,
        SaveProcess
    }

    /// <summary>
    /// The pages of the menu screen.
    /// </summary>
    public enum ScreenPages
    {
        None,
        WelcomeGreeting,
        DataImport,
        DataSave,
        DataExport,
        DataExtract,
        DataProgress,
        Tools,
        ToolsBar,
        ToolsPanel,
        ToolSelection,
        GraspableSelection,
        TeleportPoints,
        TeleportPointsSelection,
        GeneralToolsWorkPanel,
        ModificationActivation,
        ModificationWorkPanel,
        ScalingToolPanel,
        PersonConfiguration,
        ErgoCalibration,
        SettingsGeneral,
        SettingsAudio,
        SettingsImport,
        SettingsNetwork,
        SettingsControls,
        SettingsInfo,
        SettingsMTM,
        MessagingConfirmation,
        MessagingInformation,
        MessagingWarning,
        MessagingError,
        CoopSessionStart,
        CoopHostSelection,
        RuntimeBrowser
    }
}
