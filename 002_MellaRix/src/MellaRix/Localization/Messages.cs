/*
 * Declares each localized UI text as a public Message field that XmlSerializer fills from the
 * language file loaded through the inherited InitializeMessages. Each field name is matched
 * case-sensitively against a child element of the Messages root, so renaming a field here means
 * renaming it in every language file. A field with no element stays null. A whole new object is
 * built on each language switch, so Message references cached from the old table keep the old
 * language.
 */
using System;

namespace MellaRix.Localization
{
    [Serializable]
    public class Messages : MessageFactory<Messages>
    {
        #region UI

        #region Buttons
        /// <summary>
        /// Each field expects the shape
        /// &lt;B_START&gt;&lt;Message&gt;text&lt;/Message&gt;&lt;/B_START&gt;; the inner element
        /// name comes from the XmlElement attribute on Message.Msg.
        /// </summary>
        public Message B_START;
        public Message B_NEW_SESSION;
        public Message B_LAST_SESSION;
        /// <summary>
        /// Names mix prefixed and plain styles, here and in later groups, and each XML element must
        /// copy its field's spelling exactly, including case.
        /// </summary>
        public Message COOPOffline;
        public Message B_LEAVE;
        public Message B_DOWNLOAD;
        public Message B_WEBSITE;
        public Message B_LOAD;
        public Message B_ADD;
        public Message B_BROWSE;
        public Message B_CHANGE;
        public Message B_SELECT;
        public Message B_CONFIRM;
        public Message B_BACK;
        public Message B_DELETE;
        public Message B_EDIT;
        public Message B_HOST;
        public Message B_JOIN;
        public Message B_YES;
        public Message B_NO;
        public Message B_DATA_SAVE;
        public Message B_DATA_COPY;
        public Message B_SETTINGS_P2P_RESET;
        public Message B_SETTINGS_COOP_WEBRTC;
        public Message B_SETTINGS_COOP_PHOTON;
        public Message B_EXPORT_DATA;
        public Message B_EXTRACT_FILE;
        public Message B_EXTRACT_FOLDER;
        public Message B_EXTRACT;
        #endregion

        #region Info
        /// <summary>
        /// Regions only group fields in the editor; they have no effect on element names or on
        /// loading.
        /// </summary>
        public Message I_NO_FILE_SELECTED;
        public Message I_NO_NAME_SET;
        public Message I_NO_ID_SET;
        public Message I_CONTROL_GRANTED;
        public Message I_TRANSFER_WORK_TO;
        public Message I_SETTINGS_IMPORT;
        #endregion

        #region Tooltips
        /// <summary>
        /// A new field needs an element in both the DEU and ENG files, the two languages the
        /// manager can select; otherwise reading .Msg on the null field throws.
        /// </summary>
        public Message TooltipHighBrightness;
        public Message T_SHADOWS;
        public Message T_COLLISION;
        public Message T_NOCOLLIDERS;
        public Message T_GRABBYDEFAULT;
        public Message T_LENGTHS;
        public Message T_LANGUAGE;
        public Message T_ANALYTICS;
        public Message T_CRASHREPORT;
        public Message T_CULLING;
        public Message T_OFFSET;
        public Message T_PRESERVATION;
        public Message TooltipOffsetGround;
        public Message T_ADD_MULTIPLE;
        public Message T_LOAD_MULTIPLE;
        public Message T_ORIGINAL_OFFSET_MODEL;
        public Message T_FILE;
        public Message T_COOP;
        public Message T_WORK;
        public Message T_TOOLS;
        public Message T_VRTOGGLE;
        public Message T_KNOWLEDGEBASE;
        public Message T_SETTINGS;
        public Message T_EXIT;
        public Message T_MUTE;
        public Message T_MICROPHONE_MUTE;
        public Message T_FOCUS_HAND;
        public Message T_AUTO_VR_DEVICES;
        public Message T_VR_DEVICES;
        public Message T_CUSTOM_DEVICES_HAND;
        public Message T_CUSTOM_DEVICES_HAND_POSITION_X;
        public Message T_CUSTOM_DEVICES_HAND_POSITION_Y;
        public Message T_CUSTOM_DEVICES_HAND_POSITION_Z;
        public Message T_CUSTOM_DEVICES_HAND_ROTATION_X;
        public Message T_CUSTOM_DEVICES_HAND_ROTATION_Y;
        public Message T_CUSTOM_DEVICES_HAND_ROTATION_Z;
        public Message T_ZERO_OFFSET;
        public Message T_GROUND_ZERO;
        public Message T_ZERO_GROUND_CAMERA;
        public Message T_STEAM_VR_AUTOSTART;
        public Message T_SCENE_LIGHT;
        public Message T_TEXTURE_RENDERING_TYPE;
        public Message T_EXPORT_SELECT;
        public Message T_SCALING_ABC;
        public Message T_SCALING_A;
        public Message T_SCALING_B;
        public Message T_SCALING_C;
        public Message T_TOOLS_MOTION;
        public Message T_TOOLS_ROTATION;
        public Message T_TOOLS_ON_VISIBLE;
        public Message T_TOOLS_OFF_VISIBLE;
        public Message T_TOOLS_GROUPIRUNG;
        public Message T_TOOLS_DELETE;
        public Message T_TOOLS_DUPLICATE;
        public Message T_TOOLS_RESET;
        public Message T_TOOLS_UNDO;
        public Message T_TOOLS_REDO;
        public Message T_TOOLS_FINISHED;
        public Message T_TOOLS_SCALING;
        public Message T_TOOLS_UPDATE;
        public Message T_TOOLS_INFO_BOUNDS;
        public Message T_TOOLS_ON_ISOLATION;
        public Message T_TOOLS_OFF_ISOLATION;
        public Message T_STATIC_HALLE;
        public Message T_LAST_SESSION;
        public Message T_SCALING_INPUT_FIELD;
        public Message T_CAD_FORMATS_EXPORT;
        public Message T_SCALING_FACTOR_EXPORT;
        public Message T_TELEPORT_PIVOT;
        public Message T_REMOVE_OLD_FILE;
        public Message T_RENAME_OLD_FILE;
        public Message T_GRASPABLE_EFFECT;
        public Message T_GRASPABLE_EFFECT_COLOR;
        public Message T_GRASPABLE_EFFECT_THICKNESS;
        public Message T_EXTRACT_FILE;
        public Message T_EXTRACT_FOLDER;
        public Message T_IMPORT_LIGHT;
        public Message T_ACTIVATE_LIGHT_FROM_FILE;
        public Message T_SETTINGS_MTM_BY_EMAIL;
        public Message T_SETTINGS_MTM_TO_EMAIL;
        #endregion

        #region HighlightedElements
        /// <summary>
        /// Fields with other naming, such as Grouping and DeleteMessage next to the H_ entries, are
        /// plain Message elements loaded the same way.
        /// </summary>
        public Message H_DEFAULT_MESSAGE;
        public Message H_DEFAULT_WARNING;
        public Message H_DEFAULT_ERROR;
        public Message H_PERMISSION_REQUEST;
        public Message H_CONFIGURATION;
        public Message H_TOOLS;
        public Message H_TOOLS_SPOTS;
        public Message H_TOOLS_GRASP;
        public Message H_TOOLS_ERGO;
        public Message H_TOOLS_MODIFY;
        public Message H_TOOLS_TOOLS;
        public Message Grouping;
        public Message GroupingMessage;
        public Message Delete;
        public Message DeleteMessage;
        public Message H_DATA;
        public Message H_DATA_IMPORT;
        public Message H_DATA_SAVE;
        public Message H_DATA_SAVE_AS;
        public Message H_DATA_EXPORT;
        public Message H_DATA_EXTRACT;
        public Message H_COOP;
        public Message H_SETTINGS;
        public Message H_SETTINGS_GENERAL;
        public Message H_SETTINGS_AUDIO;
        public Message H_SETTINGS_IMPORT;
        public Message H_SETTINGS_COOP;
        public Message H_SETTINGS_CONTROLS;
        public Message H_SETTINGS_INFO;
        public Message H_SETTINGS_MTM;
        public Message H_EXIT;
        #endregion

        #region Msg|Warn|Error
        /// <summary>
        /// XmlSerializer skips elements that match no field, so deleting a field here does not stop
        /// older language files from loading.
        /// </summary>
        public Message DEFAULT_MESSAGE;
        public Message DEFAULT_WARNING;
        public Message DEFAULT_ERROR;
        public Message VHACD_NOT_FOUND;
        public Message ANALYSIS_IS_OPEN;
        #endregion

        #region License
        /// <summary>
        /// Nested regions, such as License Error inside License, are editor-only as well.
        /// </summary>
        public Message LICENSE_CHECKING;
        public Message LICENSE_CONTINUE_FREE;
        public Message LICENSE_MVC2013;
        public Message LICENSE_MVC2019;
        public Message LICENSE_CONNECTOR;
        #region License Error
        public Message LICENSE_ERROR_DEFAULT;
        public Message LICENSE_ERROR_404;
        public Message LICENSE_ERROR_INVALID;
        public Message LICENSE_ERROR_MAC;
        public Message LICENSE_ERROR_EXPIRED;
        public Message LICENSE_ERROR_IDENTIFIER;
        public Message LICENSE_ERROR_PERMISSION;
        public Message LICENSE_ERROR_SYSTEMDATE;
        public Message LICENSE_ERROR_TELDEVEL_BOX_404;
        public Message LICENSE_ERROR_TELDEVEL_ENTRY_404;
        public Message LICENSE_ERROR_TELDEVEL_DONGLE_REMOVED;
        public Message LICENSE_ERROR_TELDEVEL_PRODUCT_OPTIONS_404;
        public Message LICENSE_ERROR_TELDEVEL_ERROR_OCCURRED;
        public Message LICENSE_ERROR_TELDEVEL_PROGRAMMING_ENGINE_FAILED;
        public Message LICENSE_ERROR_TELDEVEL_PRODUCT_ITEM_NOT_FOUND;
        public Message LICENSE_ERROR_TELDEVEL_UNSUPPORTED;
        #endregion
        #endregion

        #region Confirmation|Message
        /// <summary>
        /// Text that takes arguments should be read through Message.Format, which returns a copy;
        /// the shared field keeps its placeholders for the next caller.
        /// </summary>
        public Message WELCOME_HEADLINE;
        public Message WELCOME_SUBLINE;
        public Message CONFIGURATION_HEIGHT;
        public Message CONFIRMATION_VIEWPOINT;
        public Message CONFIRMATION_GRASPABLE;
        public Message CONFIRMATION_TOOLS;
        #endregion

        #region Data
        /// <summary>
        /// Blank lines only separate sub-groups in the source; each field still maps to its own
        /// top-level element.
        /// </summary>
        public Message IMPORT_LEAVE_BEFORE;
        public Message IMPORT_CLOSE_BEFORE;
        public Message IMPORT_SUCCEEDED;
        public Message IMPORT_FAILED;
        public Message IMPORT_ZERO_OFFSET;
        public Message IMPORT_SELECT_INCOMPATIBLE;
        public Message IMPORT_SELECT_AUTOMATED;
        public Message IMPORT_SELECT_MANUALLY;
        public Message IMPORT_SELECT_ABORTED;
        public Message IMPORT_SELECTED;
        public Message IMPORT_REQUIRED;

        public Message SAVE_OPEN_FILE;
        public Message SAVE_PROCESS;
        public Message SAVE_FAILED_LOCAL;
        public Message SAVE_FAILED_NETWORK;
        public Message SAVE_SUCCEEDED_LOCAL;
        public Message SAVE_SUCCEEDED_NETWORK;

        public Message EXPORT_CONFIRM;
        public Message EXPORT_FAILED;
        public Message EXPORT_SUCCEEDED;

        public Message EXPORT_DATA;
        public Message EXPORT_SELECT;
        public Message EXTRACT_FILE;
        public Message EXTRACT_FOLDER;
        #endregion
        #region Progress
        /// <summary>
        /// Fields are public and mutable. Assigning one changes its text only until the next
        /// language switch replaces the whole table.
        /// </summary>
        public Message PROGRESS_IMPORT_FILE;
        public Message PROGRESS_IMPORT_ELEMENT;
        public Message PROGRESS_IMPORT_PROCESS;
        public Message PROGRESS_IMPORT_PARSE;
        public Message PROGRESS_IMPORT_CREATE;
        public Message PROGRESS_SAVE_PROCESS;
        public Message PROGRESS_EXPORT_COLLECT;
        public Message PROGRESS_EXPORT_PROCESS;
        public Message PROGRESS_TRANSMIT_REQUEST;
        public Message PROGRESS_TRANSMIT_RECEIVE;
        public Message PROGRESS_TRANSMIT_KEEP;
        public Message PROGRESS_GENERAL_ABORT;
        #endregion

        #region Coop
        public Message COOP_PROCESS_HOST;
        public Message JoiningSuspended;
        public Message COOP_PROCESS_JOIN;
        public Message COOP_PROCESS_LEAVE;
        public Message COOP_SUCCEEDED_HOST;
        public Message COOP_SUCCEEDED_JOIN;
        public Message COOP_FAILED_HOST;
        public Message COOP_FAILED_JOIN;
        public Message COOP_LEAVE_BEFORE_HOST;
        public Message COOP_LEAVE_BEFORE_JOIN;
        public Message COOP_CLOSE_BEFORE;

        public Message COOP_JOIN_REQUEST;
        public Message COOP_JOIN_CLOSED;

        public Message COOP_SWITCH_BETWEEN;
        public Message COOP_NAME;
        public Message COOP_ID;
        public Message COOP_ID_NOTFOUND;
        public Message COOP_SERVER;

        public Message COOP_SERVER_CONNECTED;
        public Message COOP_SERVER_DISCONNECTED;
        public Message COOP_DISCONNECT_TIMEOUT;
        public Message COOP_DISCONNECT_HOSTQUIT;
        public Message COOP_P2P_RECONNECT_FAILED;
        #endregion

        #region SpotsTab
        public Message SPOTS_HEADLINE;
        public Message SPOTS_NAME;
        #endregion
        #region GraspTab
        public Message GRASP_HEADLINE;
        public Message GRASPELEMENTSTEXT;
        public Message GRASP_NAME;
        public Message GRASP_SELECTION_INADMISSIBLE;
        public Message GRASP_SELECTION_DISTURBING;
        public Message GRASP_SELECTION_HIERARCHY;
        #endregion

        #region ToolsTab
        public Message TOOLS_HEADLINE;
        public Message ToolsPanelText;
        public Message MODIFY_INSTRUCTION;
        public Message MODIFY_EXPLANATION;
        public Message MODIFY_STEP_UNDO;
        public Message MODIFY_STEP_REDO;
        #endregion

        #region SettingsTab
        #region Sections
        /// <summary>
        /// The inherited resource path prefix is private, so XmlSerializer never reads it from the
        /// file; only these public fields are filled.
        /// </summary>
        public Message SETTINGS_GENERAL_LIGHTING;
        public Message SettingsGeneralOffsetImport;
        public Message SettingsGeneralHighBrightness;
        public Message SETTINGS_GENERAL_SHADOWS;
        public Message SETTINGS_GENERAL_PHYSICS;
        public Message SETTINGS_GENERAL_COLLISION;
        public Message SETTINGS_GENERAL_NOCOLLIDERS;
        public Message SETTINGS_GENERAL_INTERACTIONS;
        public Message SETTINGS_GENERAL_GRABBYDEFAULT;
        public Message SETTINGS_GENERAL_UNITS;
        public Message SETTINGS_GENERAL_LENGTHS;
        public Message SETTINGS_GENERAL_LANGUAGE;
        public Message SETTINGS_GENERAL_REPORTS;
        public Message SETTINGS_GENERAL_ANALYTICS;
        public Message SETTINGS_GENERAL_CRASH;
        public Message SETTINGS_GENERAL_CULLING;

        public Message SettingsGeneralOffsetGround;
        public Message SETTINGS_GENERAL_IMPORTS;

        public Message SETTINGS_GENERAL_IMPORT_LIGHT;
        public Message SETTINGS_GENERAL_ACTIVATE_LIGHT_FROM_FILE;

        public Message SETTINGS_GENERAL_INTERACTIONS_FOCUS_HAND;
        public Message SETTINGS_GENERAL_INTERACTIONS_AUTO_VR_DEVICES;
        public Message SETTINGS_GENERAL_INTERACTIONS_VR_DEVICES;
        public Message SETTINGS_GENERAL_INTERACTIONS_CUSTOM_DEVICES_HAND;
        public Message SETTINGS_GENERAL_INTERACTIONS_CUSTOM_DEVICES_HAND_POSITION_X;
        public Message SETTINGS_GENERAL_INTERACTIONS_CUSTOM_DEVICES_HAND_POSITION_Y;
        public Message SETTINGS_GENERAL_INTERACTIONS_CUSTOM_DEVICES_HAND_POSITION_Z;
        public Message SETTINGS_GENERAL_INTERACTIONS_CUSTOM_DEVICES_HAND_ROTATION_X;
        public Message SETTINGS_GENERAL_INTERACTIONS_CUSTOM_DEVICES_HAND_ROTATION_Y;
        public Message SETTINGS_GENERAL_INTERACTIONS_CUSTOM_DEVICES_HAND_ROTATION_Z;

        public Message SETTINGS_GENERAL_STEAM_VR;
        public Message SETTINGS_GENERAL_STEAM_VR_AUTOSTART;

        public Message SETTINGS_GENERAL_SCENE_LIGHT;
        public Message SETTINGS_GENERAL_TEXTURE_RENDERING_TYPE;

        public Message SETTINGS_GENERAL_IMPORT_ON_START;
        public Message SETTINGS_GENERAL_IMPORT_STATIC_HALLE;
        public Message SETTINGS_GENERAL_IMPORT_LAST_SESSION;

        public Message SETTINGS_GENERAL_FINDING_OLD_FILE;
        public Message SETTINGS_GENERAL_REMOVE_OLD_FILE;
        public Message SETTINGS_GENERAL_RENAME_OLD_FILE;

        public Message SETTINGS_GENERAL_GRASPABLE_EFFECT;
        public Message SETTINGS_GENERAL_GRASPABLE_EFFECT_COLOR;
        public Message SETTINGS_GENERAL_GRASPABLE_EFFECT_THICKNESS;

        public Message SETTINGS_AUDIO_MICROPHONE;
        public Message SETTINGS_AUDIO_SPEAKER;
        public Message SETTINGS_AUDIO_MICROPHONE_MUTE;
        public Message SETTINGS_INFO;

        public Message SETTINGS_MTM;
        public Message SETTINGS_MTM_BY_EMAIL;
        public Message SETTINGS_MTM_TO_EMAIL;

        /// <summary>
        /// Text is trimmed when read, so leading or trailing spaces in any element here are lost.
        /// </summary>
        public Message SETTINGS_IMPORT_MESSAGE;
        public Message SETTINGS_IMPORT_ENVIRONMENT;
        public Message SETTINGS_IMPORT_PRESERVE;
        public Message SETTINGS_IMPORT_PLACEMENT;
        public Message SETTINGS_IMPORT_OFFSET_ORIGIN;
        public Message SETTINGS_IMPORT_OFFSET_GROUND_ZERO;
        public Message SETTINGS_IMPORT_OFFSET_ZERO_GROUND_CAMERA;

        public Message SETTINGS_IMPORT_ALIGNMENT;
        public Message SETTINGS_IMPORT_CAD_FORMATS;

        public Message SETTINGS_IMPORT_UP_AXIS_ORIENTATION;
        public Message SETTINGS_IMPORT_UP_AXIS;
        public Message SETTINGS_IMPORT_SCALING_FACTOR;

        public Message SETTINGS_IMPORT_SCALING_FACTOR_SELECT;

        public Message SETTINGS_IMPORT_MESH_TESSELLATION;
        public Message SETTINGS_IMPORT_MESH_SCALING_FACTOR;
        public Message SETTINGS_IMPORT_ORDER_ROTATION_MESH_TESSELLATION;
        public Message SETTINGS_IMPORT_MESH_TESSELLATION_LABEL;

        public Message SETTINGS_IMPORT_ORDER_ROTATION_MESH_GEOMETRY_TESSELLATION;
        public Message SETTINGS_IMPORT_MESH_GEOMETRY_TESSELLATION;
        public Message SETTINGS_IMPORT_SPLIT_MODE;

        public Message SETTINGS_IMPORT_TEXTURE_SETTINGS_TILING;
        public Message SETTINGS_IMPORT_TILING_X;
        public Message SETTINGS_IMPORT_TILING_Y;
        public Message SETTINGS_IMPORT_TEXTURE_SETTINGS_COLOR;
        public Message SETTINGS_IMPORT_ADDITIONAL_COLORING_TEXTURE;

        public Message SETTINGS_COOP_MESSAGE;
        public Message SETTINGS_COOP_CLOUD;
        public Message SETTINGS_COOP_PROXY;
        public Message SETTINGS_COOP_NETWORK;
        public Message SETTINGS_COOP_NETWORK_NAME;
        public Message SETTINGS_COOP_NETWORK_SERVER;
        public Message SETTINGS_COOP_NETWORK_PORT;

        public Message SETTINGS_CONTROLS_CAMERA;
        public Message SETTINGS_CONTROLS_FORWARD;
        public Message SETTINGS_CONTROLS_BACKWARD;
        public Message SETTINGS_CONTROLS_UP;
        public Message SETTINGS_CONTROLS_DOWN;
        public Message SETTINGS_CONTROLS_LEFT;
        public Message SETTINGS_CONTROLS_RIGHT;
        public Message SETTINGS_CONTROLS_ROTATE;
        public Message SETTINGS_CONTROLS_FASTER;
        public Message SETTINGS_CONTROLS_FLOOR;
        public Message SETTINGS_CONTROLS_VISIBILITY;
        public Message SETTINGS_CONTROLS_SCALE;
        public Message SETTINGS_CONTROLS_INCREASE;
        public Message SETTINGS_CONTROLS_DECREASE;
        public Message SETTINGS_CONTROLS_DEFAULT;

        public Message BROWSER_FORMATS_ALL;
        public Message BROWSER_TITLEBAR;
        public Message BROWSER_SEARCHING;
        public Message BROWSER_FILENAME;
        #endregion
        #endregion
        #endregion

        #region SteamVR
        /// <summary>
        /// XmlSerializer does not need [Serializable] on the class; it works from public fields and
        /// a public parameterless constructor, which Messages gets implicitly.
        /// </summary>
        public Message PERMISSION_REQUEST;
        public Message EXIT_GOODBYE;
        public Message IMPRINT;
        public Message EXIT_MELLARIX;
        #endregion

        #region MTM Hand
        public Message HandMenuButtonTeleport;
        public Message HandMenuButtonObject;
        public Message HandMenuButtonGeneral;
        public Message HandMenuButtonModul;
        public Message HandMenuButtonWorld;
        public Message HandMenuButtonErgonomics;
        public Message HandMenuButtonFree;
        public Message HandMenuButtonNext;
        public Message HandMenuButtonPrev;
        public Message HandMenuButtonBack;
        public Message HandMenuButtonReach;
        public Message HandMenuButtonView;
        public Message HandMenuButtonHeight;
        public Message HandMenuButtonF95;
        public Message HandMenuButtonF50;
        public Message HandMenuButtonF5;
        public Message HandMenuButtonM95;
        public Message HandMenuButtonM50;
        public Message HandMenuButtonM5;
        public Message HandMenuButtonMeasure;
        public Message HandMenuButtonSection;
        public Message HandMenuButtonPinch;
        public Message HandMenuButtonColor;
        public Message HandMenuButtonVisible;
        public Message HandMenuButtonDuplicate;
        public Message HandMenuButtonVisiblePanel;
        public Message HandMenuButtonAdd;
        public Message HandMenuButtonDelete;
        public Message HandMenuButtonMain;
        public Message HandMenuButtonColorTransparent;
        public Message HandMenuButtonColorReset;
        public Message HandMenuButtonOnVisible;
        public Message HandMenuButtonOffVisible;
        public Message HandMenuButtonGrab;
        public Message HandMenuButtonCalibration;
        public Message HandMenuTextCalibrationHeight;
        public Message HandMenuTextErgoCalibration;
        public Message HandMenuTextTeleportPoint;
        public Message HandMenuButtonIsolation;
        public Message HandMenuButtonAllVisible;
        public Message HandMenuButtonMyHeight;
        public Message HandMenuButtonScreenShot;
        public Message HandMenuButtonWorkVR;
        public Message HandMenuButtonSave;
        public Message HandMenuButtonImport;
        public Message HandMenuButtonCOOP;
        public Message HandMenuButtonSettings;
        public Message HandMenuButtonExit;
        public Message HandMenuButtonScaling;
        public Message HandMenuButtonInfoBounds;
        public Message HandMenuButtonMoveAll;
        /// <summary>
        /// From here the hand menu fields switch from PascalCase to upper case with underscores,
        /// and the XML must follow each field's own spelling.
        /// </summary>
        public Message HAND_MENU_BUTTON_ON_ISOLATION;
        public Message HAND_MENU_BUTTON_OFF_ISOLATION;
        public Message HAND_MENU_BUTTON_MTM_FREE;
        public Message HAND_MENU_BUTTON_MTM_GRAB;
        public Message HAND_MENU_BUTTON_MTM_MODUL;
        public Message HAND_MENU_BUTTON_MTM_REPORT;

        #endregion
    }
}
