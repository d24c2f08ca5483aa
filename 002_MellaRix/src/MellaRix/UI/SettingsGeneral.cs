/*
 * Settings page for general options. It binds on-screen toggles, dropdowns and input fields to
 * fields of the shared Settings object, and it saves the configuration after every change routed
 * through SettingsChanged. Awake registers for hand-calibration updates. InitializeLocal fills the
 * enum-driven dropdowns, subscribes to floor, localization and module events, and attaches a
 * listener to each control that passes the control itself as the caller. LoadSettings pushes
 * stored values into the controls, and SettingsChanged goes the other way by matching the caller
 * reference, while UpdateModulConfiguration shows or hides rows and sets fixed section heights,
 * mostly depending on whether the app runs on Android. Floor texture controls bypass the save path
 * and drive the Floor singleton directly.
 */
using CAD2VR.CADImport.HalleImporter;
using MellaRix.Audio;
using MellaRix.Configuration;
using MellaRix.Environment;
using MellaRix.Interaction;
using MellaRix.Localization;
using MellaRix.Moduls;
using MellaRix.XRMode;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MellaRix.UI
{
    /// <summary>
    /// Each referenced control must be assigned in the scene, because the methods below dereference
    /// the fields directly.
    /// </summary>
    public class SettingsGeneral : SettingsBase
    {
        /// <summary>
        /// Texts in the sections below are overwritten by UpdateLocalization each time it runs, so
        /// text set on them in the scene only shows until then.
        /// </summary>
        [Header("Localization Elements")]
        public TMP_Text Headline;

        [Space(5)]
        [Header("Units")]
        public TMP_Text UnitsLabel;
        /// <summary>
        /// For the labels used in the layout code, the label's parent is the row that gets shown or
        /// hidden. The label's grandparent is the section panel whose height is set.
        /// </summary>
        public TMP_Text MeasurementsLabel;
        public TMP_Text MeasurementsTooltip;
        public TMP_Dropdown MeasurementsDropdown;
        public TMP_Text LanguageLabel;
        public TMP_Text LanguageTooltip;
        public TMP_Dropdown LanguageDropdown;
        /// <summary>
        /// The mute row is visible only on Android. MuteToggle both stores the microphone state and
        /// mutes the voice devices directly.
        /// </summary>
        public TMP_Text MuteLabel;
        public TMP_Text MuteTooltip;
        public Toggle MuteToggle;

        [Space(5)]
        [Header("Offset Import")]
        public TMP_Text OriginalOffsetModelLabel;
        /// <summary>
        /// UpdateModulConfiguration always hides this row. Its toggle still takes part in the
        /// mutual exclusion with the two ground toggles in SettingsChanged.
        /// </summary>
        public TMP_Text OriginalOffsetModelooltip;
        public Toggle OriginalOffsetModelToggle;
        public TMP_Text GroundZeroPositionLabel;
        public TMP_Text GroundZeroPositionTooltip;
        public Toggle GroundZeroPositionToggle;
        public TMP_Text ZeroFloorCameraPositionLabel;
        public TMP_Text ZeroFloorCameraPositionTooltip;
        public Toggle ZeroFloorCameraPositionToggle;
        public TMP_Text OffsetImportLabel;
        public TMP_Text OffsetGroundLabel;
        public TMP_Text OffsetGroundTooltip;
        public TMP_Dropdown OffsetGroundDropdown;

        [Space(5)]
        [Header("Import On Start")]
        public TMP_Text ImportOnStartLabel;
        public TMP_Text StaticHalleLabel;
        public TMP_Text StaticHalleTooltip;
        public Toggle StaticHalleToggle;
        public TMP_Text LastSesionLabel;
        public TMP_Text LastSesionTooltip;
        public Toggle LastSesionToggle;

        [Space(5)]
        [Header("Visualization")]
        public TMP_Text VisualizationLabel;
        public TMP_Text ShowShadowsLabel;
        public TMP_Text ShowShadowsTooltip;
        public Toggle ShowShadowsToggle;
        public TMP_Text SceneLightLabel;
        public TMP_Text SceneLightTooltip;
        public Toggle SceneLightToggle;
        public TMP_Text HighBrightnessLabel;
        public TMP_Text HighBrightnessTooltip;
        public Toggle HighBrightnessToggle;
        public TMP_Text OcclusionCullingLabel;
        public TMP_Text OcclusionCullingTooltip;
        public Toggle OcclusionCullingToggle;
        public TMP_Text TextureRenderingTypeLabel;
        public TMP_Text TextureRenderingTypeTooltip;
        public TMP_Dropdown TextureRenderingTypeDropdown;
        public TMP_Text FloorTextureLabel;
        public TMP_Text FloorTextureTooltip;
        public Toggle FloorTextureToggle;
        public Button FloorTextureNextButton;
        public Button FloorTexturePreviousButton;
        /// <summary>
        /// These sub-components have their own InitializeLocal, called from this class's
        /// InitializeLocal. This class only sets their label and tooltip texts.
        /// </summary>
        public GraspableEffectThickness GraspableEffectThickness;
        public GraspableEffect GraspableEffect;
        public TMP_Text GraspableEffectLabel;
        public TMP_Text GraspableEffectTooltip;
        public TMP_Text GraspableEffectColorLabel;
        public TMP_Text GraspableEffectColorTooltip;
        public TMP_Text GraspableEffectThicknessLabel;
        public TMP_Text GraspableEffectThicknessTooltip;

        [Space(5)]
        [Header("Physics")]
        public TMP_Text PhysicsLabel;
        public TMP_Text PartToPartCollisionLabel;
        public TMP_Text PartToPartCollisionTooltip;
        public Toggle PartToPartCollisionToggle;
        public TMP_Text CollidersEnabledLabel;
        public TMP_Text CollidersEnabledTooltip;
        public Toggle CollidersEnabledToggle;

        [Space(5)]
        [Header("Finding Old File")]
        public TMP_Text FindingOldFileLabel;
        public TMP_Text RemoveOldFileLabel;
        public TMP_Text RemoveOldFileTooltip;
        public Toggle RemoveOldFileToggle;
        public TMP_Text RenameOldFileLabel;
        public TMP_Text RenameOldFileTooltip;
        public Toggle RenameOldFileToggle;

        [Space(5)]
        [Header("Interactions")]
        public TMP_Text InteractionsLabel;
        public TMP_Text AutoVRDevicesLabel;
        public TMP_Text AutoVRDevicesTooltip;
        public Toggle AutoVRDevicesToggle;
        public TMP_Text VRDevicesLabel;
        public TMP_Text VRDevicesTooltip;
        public TMP_Dropdown VRDevicesDropdown;
        public TMP_Text CustomDevicesHandLabel;
        public TMP_Text CustomDevicesHandTooltip;
        public Toggle CustomDevicesHandToggle;
        /// <summary>
        /// Shown only when not on Android and Settings.General.Interactions.CustomDevicesHand is
        /// true. Its visibility switches the Interactions panel height between 1100 and 460.
        /// </summary>
        public GameObject CustomHandPanel;
        public TMP_Text SteamVRAutostartLabel;
        public TMP_Text SteamVRAutostartTooltip;
        public Toggle SteamVRAutostartToggle;

        /// <summary>
        /// The six hand fields map onto XRDeviceHandCalibration. Position X, Y, Z go to SIDE, UP,
        /// FORE, and rotation X, Y, Z go to NICK, GIER, ROLL. ManufacturerChange fills them and
        /// SettingsChanged parses them back.
        /// </summary>
        public TMP_Text HandPositionXLabel;
        public TMP_Text HandPositionXTooltip;
        public TMP_InputField HandPositionXInputField;
        public TMP_Text HandPositionYLabel;
        public TMP_Text HandPositionYTooltip;
        public TMP_InputField HandPositionYInputField;
        public TMP_Text HandPositionZLabel;
        public TMP_Text HandPositionZTooltip;
        public TMP_InputField HandPositionZInputField;
        public TMP_Text HandRotationXLabel;
        public TMP_Text HandRotationXTooltip;
        public TMP_InputField HandRotationXInputField;
        public TMP_Text HandRotationYLabel;
        public TMP_Text HandRotationYTooltip;
        public TMP_InputField HandRotationYInputField;
        public TMP_Text HandRotationZLabel;
        public TMP_Text HandRotationZTooltip;
        public TMP_InputField HandRotationZInputField;

        [Space(5)]
        [Header("General Import")]
        public TMP_Text GeneralImportLabel;
        public TMP_Text ImportLightLabel;
        public TMP_Text ImportLightTooltip;
        public Toggle ImportLightToggle;
        public TMP_Text ActivateLightFromFileLabel;
        public TMP_Text ActivateLightFromFileTooltip;
        public Toggle ActivateLightFromFileToggle;

        [Space(5)]
        [Header("Reports")]
        public TMP_Text ReportsLabel;
        public TMP_Text AnalyticsLabel;
        public TMP_Text AnalyticsTooltip;
        public Toggle AnalyticsToggle;
        public TMP_Text CrashReportLabel;
        public TMP_Text CrashReportTooltip;
        public Toggle CrashReportToggle;

        /// <summary>
        /// Rebuilt right after the custom hand toggle resizes the Interactions panel, so the
        /// sections below move at once instead of on a later layout pass.
        /// </summary>
        [Space(5)]
        [Header("Layout Group")]
        public RectTransform VerticalLayoutGroup;

        /// <summary>
        /// Subscribing here rather than in InitializeLocal connects the hand fields to calibration
        /// events as soon as the component awakes.
        /// </summary>
        private void Awake()
        {
            PagesType = ScreenPages.SettingsGeneral;
            Singleton<XRDeviceHandCalibration>.Instance.OnManufacturerChange += ManufacturerChange;
        }

        /// <summary>
        /// Builds the texture-rendering and VR-device option lists from their enums, then attaches
        /// the listeners. From then on, every value change fires a listener, including changes made
        /// by code such as LoadSettings, FloorChanges or ManufacturerChange.
        /// </summary>
        protected override void InitializeLocal()
        {
            base.InitializeLocal();
            GraspableEffectThickness.InitializeLocal();
            GraspableEffect.InitializeLocal();
            // Floor visibility changes raised elsewhere reach the floor toggle and buttons through
            // FloorChanges, which ignores them while this page is inactive.
            Singleton<Floor>.Instance.OnFloorChanges += FloorChanges;
            AddTextureRenderingType(TextureRenderingTypeDropdown);
            AddVRDevicesType(VRDevicesDropdown);
            // Language switches re-run UpdateLocalization. Module switches re-run
            // UpdateModulConfiguration, the same layout pass OnEnable uses.
            Singleton<LocalizationManager>.Instance.OnLocalizationChanged += UpdateLocalization;
            Singleton<ModulManager>.Instance.OnModuleChanged += UpdateModulConfiguration;

            LanguageDropdown.ClearOptions();
            // Enum.GetNames returns the names ordered by their underlying values, so the options
            // follow that order.
            string[] deviceArray = Enum.GetNames(typeof(Languages));
            foreach (string name in deviceArray)
            {
                LanguageDropdown.options.Add(new TMP_Dropdown.OptionData(name));
            }
            // The index equals the enum value only when the Languages values run 0, 1, 2 without
            // gaps. With that, a Language whose value is 2 selects the third option.
            LanguageDropdown.value = (int)Singleton<LocalizationManager>.Instance.Language;
            
            // Each listener drops the new value and passes the control itself. SettingsChanged
            // then reads the current state from the control it receives.
            MuteToggle.onValueChanged.AddListener(i => SettingsChanged(MuteToggle));
            MeasurementsDropdown.onValueChanged.AddListener(i => SettingsChanged(MeasurementsDropdown));
            LanguageDropdown.onValueChanged.AddListener(i => SettingsChanged(LanguageDropdown));
            OffsetGroundDropdown.onValueChanged.AddListener(i => SettingsChanged(OffsetGroundDropdown));
            OriginalOffsetModelToggle.onValueChanged.AddListener(i => SettingsChanged(OriginalOffsetModelToggle));
            GroundZeroPositionToggle.onValueChanged.AddListener(i => SettingsChanged(GroundZeroPositionToggle));
            ZeroFloorCameraPositionToggle.onValueChanged.AddListener(i => SettingsChanged(ZeroFloorCameraPositionToggle));
            StaticHalleToggle.onValueChanged.AddListener(i => SettingsChanged(StaticHalleToggle));
            LastSesionToggle.onValueChanged.AddListener(i => SettingsChanged(LastSesionToggle));
            // On Android the shadow toggle is made non-interactive and gets no listener, so
            // Shadows cannot be changed from this page there. When a SlideToggle sits on the same
            // object, its own Interactable flag is used instead of the Toggle's.
            if(UserPermissions.IsAndroid)
            {
                var ToggleComp = ShowShadowsToggle.GetComponent<SlideToggle>();
                if(ToggleComp == null)
                {
                    ShowShadowsToggle.interactable = false;
                }
                else
                {
                    ToggleComp.Interactable = false;
                }
            }
            else
            {
                ShowShadowsToggle.onValueChanged.AddListener(i => SettingsChanged(ShowShadowsToggle));
            }
            
            HighBrightnessToggle.onValueChanged.AddListener(i => SettingsChanged(HighBrightnessToggle));
            OcclusionCullingToggle.onValueChanged.AddListener(i => SettingsChanged(OcclusionCullingToggle));
            SceneLightToggle.onValueChanged.AddListener(i => SettingsChanged(SceneLightToggle));
            TextureRenderingTypeDropdown.onValueChanged.AddListener(i => SettingsChanged(TextureRenderingTypeDropdown));
            // The floor toggle and arrow buttons go to SettingsFloorChanged, so they act on the
            // Floor singleton at once and do not call SettingsSaveConfig.
            FloorTextureToggle.onValueChanged.AddListener(i => SettingsFloorChanged(FloorTextureToggle));
            FloorTextureNextButton.onClick.AddListener(() => SettingsFloorChanged(FloorTextureNextButton));
            FloorTexturePreviousButton.onClick.AddListener(() => SettingsFloorChanged(FloorTexturePreviousButton));
            PartToPartCollisionToggle.onValueChanged.AddListener(i => SettingsChanged(PartToPartCollisionToggle));
            CollidersEnabledToggle.onValueChanged.AddListener(i => SettingsChanged(CollidersEnabledToggle));
            RemoveOldFileToggle.onValueChanged.AddListener(i => SettingsChanged(RemoveOldFileToggle));
            RenameOldFileToggle.onValueChanged.AddListener(i => SettingsChanged(RenameOldFileToggle));
            VRDevicesDropdown.onValueChanged.AddListener(i => SettingsChanged(VRDevicesDropdown));
            AutoVRDevicesToggle.onValueChanged.AddListener(i => SettingsChanged(AutoVRDevicesToggle));
            CustomDevicesHandToggle.onValueChanged.AddListener(i => SettingsChanged(CustomDevicesHandToggle));
            HandPositionXInputField.onValueChanged.AddListener(i => SettingsChanged(HandPositionXInputField));
            HandPositionYInputField.onValueChanged.AddListener(i => SettingsChanged(HandPositionYInputField));
            HandPositionZInputField.onValueChanged.AddListener(i => SettingsChanged(HandPositionZInputField));
            HandRotationXInputField.onValueChanged.AddListener(i => SettingsChanged(HandRotationXInputField));
            HandRotationYInputField.onValueChanged.AddListener(i => SettingsChanged(HandRotationYInputField));
            HandRotationZInputField.onValueChanged.AddListener(i => SettingsChanged(HandRotationZInputField));
            ImportLightToggle.onValueChanged.AddListener(i => SettingsChanged(ImportLightToggle));
            ActivateLightFromFileToggle.onValueChanged.AddListener(i => SettingsChanged(ActivateLightFromFileToggle));
            AnalyticsToggle.onValueChanged.AddListener(i => SettingsChanged(AnalyticsToggle));
            CrashReportToggle.onValueChanged.AddListener(i => SettingsChanged(CrashReportToggle));
            SteamVRAutostartToggle.onValueChanged.AddListener(i => SettingsChanged(SteamVRAutostartToggle));
        }

        /// <summary>
        /// Raised by XRDeviceHandCalibration.OnManufacturerChange with a position and a rotation
        /// vector. Writing each text fires that input field's onValueChanged, so once listeners are
        /// attached, each value is parsed back in SettingsChanged, written to the calibration and
        /// saved, one save per field.
        /// </summary>
        private void ManufacturerChange(Vector3 pos, Vector3 rot)
        {
            // ToString uses the current culture, the same culture float.TryParse uses when the
            // text is read back. For example, 0.05 shows as "0,05" under a German culture and
            // still parses.
            HandPositionXInputField.text = pos.x.ToString();
            HandPositionYInputField.text = pos.y.ToString();
            HandPositionZInputField.text = pos.z.ToString();
            HandRotationXInputField.text = rot.x.ToString();
            HandRotationYInputField.text = rot.y.ToString();
            HandRotationZInputField.text = rot.z.ToString();
        }

        /// <summary>
        /// Handles only the floor controls. The checks are independent, but at most one can match
        /// because the caller is a single object. A null caller does nothing.
        /// </summary>
        private void SettingsFloorChanged(UnityEngine.Object caller = null)
        {
            if (caller == FloorTextureToggle) 
            {
                Singleton<Floor>.Instance.SwitchFloor(FloorTextureToggle.isOn);
            }
            if (caller == FloorTextureNextButton)
            {
                Singleton<Floor>.Instance.FloorMaterials.NextMaterial();
            }
            if (caller == FloorTexturePreviousButton)
            {
                Singleton<Floor>.Instance.FloorMaterials.PreviousMaterial();
            }
        }

        private void FloorChanges(bool enable)
        {
            // While the page is hidden the update is skipped. OnEnable calls this again with the
            // current floor visibility to catch up.
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            // Setting isOn fires the toggle's listener when the value differs, and that listener
            // calls SwitchFloor with this same state. The arrow buttons are usable only while the
            // floor is shown.
            FloorTextureToggle.isOn = enable;
            FloorTextureNextButton.interactable = enable;
            FloorTexturePreviousButton.interactable = enable;
        }

        /// <summary>
        /// Refreshes state that may have changed while the page was hidden: first the floor
        /// controls, then the module-dependent layout.
        /// </summary>
        private void OnEnable()
        {
            base.OnEnable();
            FloorChanges(Singleton<Floor>.Instance.IsFloorVisible);
            UpdateModulConfiguration(Singleton<ModulManager>.Instance.GetCurrentModus);
        }

        /// <summary>
        /// Sets row visibility and fixed sizeDelta heights, keeping each panel's width. For
        /// example, the Units panel gets 460 on Android, where the mute row is active, and 350
        /// elsewhere. Interactions gets 0 on Android, and otherwise 1100 with the custom hand panel
        /// or 460 without it.
        /// </summary>
        private void UpdateModulConfiguration(ModuleElement module)
        {
            MuteLabel.transform.parent.gameObject.SetActive(UserPermissions.IsAndroid);
            MeasurementsLabel.transform.parent.gameObject.SetActive(true);
            // The cast requires the label's grandparent to carry a RectTransform, and it throws
            // InvalidCastException otherwise. The same holds for every panel cast below.
            RectTransform rectTransform = (RectTransform)UnitsLabel.transform.parent.parent;
            // The mute row's active state was set just above from IsAndroid, so this picks 460 on
            // Android and 350 elsewhere.
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, MuteLabel.transform.parent.gameObject.activeSelf ? 460 : 350);

            OriginalOffsetModelLabel.transform.parent.gameObject.SetActive(false);
            rectTransform = (RectTransform)OffsetImportLabel.transform.parent.parent;
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, 460);

            rectTransform = (RectTransform)ImportOnStartLabel.transform.parent.parent;
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, 350);

            HighBrightnessLabel.transform.parent.gameObject.SetActive(true);
            ShowShadowsLabel.transform.parent.gameObject.SetActive(true);
            rectTransform = (RectTransform)GraspableEffectLabel.transform.parent.parent;
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, 900);
            rectTransform = (RectTransform)VisualizationLabel.transform.parent.parent;
            // The shadow row was activated a few lines above, so this condition is true and the
            // Visualization panel gets 1720.
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, ShowShadowsLabel.transform.parent.gameObject.activeSelf ? 1720 : 1610);

            // Re-enables the Physics panel itself (the grandparent), shows the colliders row and
            // makes its toggle interactive again.
            PhysicsLabel.transform.parent.parent.gameObject.SetActive(true);
            CollidersEnabledLabel.transform.parent.gameObject.SetActive(true);
            rectTransform = (RectTransform)PhysicsLabel.transform.parent.parent;
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, 350);
            CollidersEnabledToggle.interactable = true;

            FindingOldFileLabel.transform.parent.gameObject.SetActive(true);
            rectTransform = (RectTransform)FindingOldFileLabel.transform.parent.parent;
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, 350);

            // On Android the whole Interactions section is hidden and its height below becomes 0.
            // Elsewhere its rows are shown.
            InteractionsLabel.transform.parent.gameObject.SetActive(!UserPermissions.IsAndroid);
            AutoVRDevicesLabel.transform.parent.gameObject.SetActive(!UserPermissions.IsAndroid);
            VRDevicesLabel.transform.parent.gameObject.SetActive(!UserPermissions.IsAndroid);
            SteamVRAutostartLabel.transform.parent.gameObject.SetActive(!UserPermissions.IsAndroid);
            // The custom hand row is always hidden, so CustomDevicesHandToggle cannot be used from
            // here. The hand panel and the panel height still follow the stored CustomDevicesHand
            // value.
            CustomDevicesHandLabel.transform.parent.gameObject.SetActive(false);
            CustomHandPanel.SetActive(!UserPermissions.IsAndroid && Settings.General.Interactions.CustomDevicesHand);
            rectTransform = (RectTransform)InteractionsLabel.transform.parent.parent;
            if (Settings.General.Interactions.CustomDevicesHand)
            {
                rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, UserPermissions.IsAndroid ? 0 : 1100);
            }
            else
            {
                rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, UserPermissions.IsAndroid ? 0 : 460);
            }

            rectTransform = (RectTransform)GeneralImportLabel.transform.parent.parent;
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, 350);

            rectTransform = (RectTransform)ReportsLabel.transform.parent.parent;
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, 350);
        }
        
        /// <summary>
        /// Runs on LocalizationManager.OnLocalizationChanged and reads each string from the
        /// manager's current Messages at call time, so it shows whatever message set is active when
        /// it is called.
        /// </summary>
        public override void UpdateLocalization()
        {
            base.UpdateLocalization();
            MuteLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_AUDIO_MICROPHONE_MUTE.Msg;
            MuteTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_MICROPHONE_MUTE.Msg;
            UnitsLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_UNITS.Msg;
            MeasurementsLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_LENGTHS.Msg;
            MeasurementsTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_LENGTHS.Msg;
            LanguageLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_LANGUAGE.Msg;
            LanguageTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_LANGUAGE.Msg;
            OffsetImportLabel.text = Singleton<LocalizationManager>.Instance.Messages.SettingsGeneralOffsetImport.Msg;
            OffsetGroundLabel.text = Singleton<LocalizationManager>.Instance.Messages.SettingsGeneralOffsetGround.Msg;
            OffsetGroundTooltip.text = Singleton<LocalizationManager>.Instance.Messages.TooltipOffsetGround.Msg;
            OriginalOffsetModelLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_IMPORT_OFFSET_ORIGIN.Msg;
            OriginalOffsetModelooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_OFFSET.Msg;
            GroundZeroPositionLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_IMPORT_OFFSET_GROUND_ZERO.Msg;
            GroundZeroPositionTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_GROUND_ZERO.Msg;
            ZeroFloorCameraPositionLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_IMPORT_OFFSET_ZERO_GROUND_CAMERA.Msg;
            ZeroFloorCameraPositionTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_ZERO_GROUND_CAMERA.Msg;
            ImportOnStartLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_IMPORT_ON_START.Msg;
            StaticHalleLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_IMPORT_STATIC_HALLE.Msg;
            StaticHalleTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_STATIC_HALLE.Msg;
            LastSesionLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_IMPORT_LAST_SESSION.Msg;
            LastSesionTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_LAST_SESSION.Msg;
            VisualizationLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_LIGHTING.Msg;
            ShowShadowsLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_SHADOWS.Msg;
            ShowShadowsTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_SHADOWS.Msg;
            HighBrightnessLabel.text = Singleton<LocalizationManager>.Instance.Messages.SettingsGeneralHighBrightness.Msg;
            HighBrightnessTooltip.text = Singleton<LocalizationManager>.Instance.Messages.TooltipHighBrightness.Msg;
            OcclusionCullingLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_CULLING.Msg;
            OcclusionCullingTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_CULLING.Msg;
            SceneLightLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_SCENE_LIGHT.Msg;
            SceneLightTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_SCENE_LIGHT.Msg;
            TextureRenderingTypeLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_TEXTURE_RENDERING_TYPE.Msg;
            TextureRenderingTypeTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_TEXTURE_RENDERING_TYPE.Msg;
            GraspableEffectLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_GRASPABLE_EFFECT.Msg;
            GraspableEffectTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_GRASPABLE_EFFECT.Msg;
            GraspableEffectColorLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_GRASPABLE_EFFECT_COLOR.Msg;
            GraspableEffectColorTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_GRASPABLE_EFFECT_COLOR.Msg;
            GraspableEffectThicknessLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_GRASPABLE_EFFECT_THICKNESS.Msg;
            GraspableEffectThicknessTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_GRASPABLE_EFFECT_THICKNESS.Msg;
            PhysicsLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_PHYSICS.Msg;
            PartToPartCollisionLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_COLLISION.Msg;
            PartToPartCollisionTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_COLLISION.Msg;
            CollidersEnabledLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_NOCOLLIDERS.Msg;
            CollidersEnabledTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_NOCOLLIDERS.Msg;
            Headline.text = Singleton<LocalizationManager>.Instance.Messages.H_SETTINGS.Msg;
            FindingOldFileLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_FINDING_OLD_FILE.Msg;
            RemoveOldFileLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_REMOVE_OLD_FILE.Msg;
            RemoveOldFileTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_REMOVE_OLD_FILE.Msg;
            RenameOldFileLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_RENAME_OLD_FILE.Msg;
            RenameOldFileTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_RENAME_OLD_FILE.Msg;
            InteractionsLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_INTERACTIONS.Msg;
            AutoVRDevicesLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_INTERACTIONS_AUTO_VR_DEVICES.Msg;
            AutoVRDevicesTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_AUTO_VR_DEVICES.Msg;
            VRDevicesLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_INTERACTIONS_VR_DEVICES.Msg;
            VRDevicesTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_VR_DEVICES.Msg;
            CustomDevicesHandLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_INTERACTIONS_CUSTOM_DEVICES_HAND.Msg;
            CustomDevicesHandTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_CUSTOM_DEVICES_HAND.Msg;
            SteamVRAutostartLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_STEAM_VR_AUTOSTART.Msg;
            SteamVRAutostartTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_STEAM_VR_AUTOSTART.Msg;
            HandPositionXLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_INTERACTIONS_CUSTOM_DEVICES_HAND_POSITION_X.Msg;
            HandPositionXTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_CUSTOM_DEVICES_HAND_POSITION_X.Msg;
            HandPositionYLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_INTERACTIONS_CUSTOM_DEVICES_HAND_POSITION_Y.Msg;
            HandPositionYTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_CUSTOM_DEVICES_HAND_POSITION_Y.Msg;
            HandPositionZLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_INTERACTIONS_CUSTOM_DEVICES_HAND_POSITION_Z.Msg;
            HandPositionZTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_CUSTOM_DEVICES_HAND_POSITION_Z.Msg;
            HandRotationXLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_INTERACTIONS_CUSTOM_DEVICES_HAND_ROTATION_X.Msg;
            HandRotationXTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_CUSTOM_DEVICES_HAND_ROTATION_X.Msg;
            HandRotationYLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_INTERACTIONS_CUSTOM_DEVICES_HAND_ROTATION_Y.Msg;
            HandRotationYTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_CUSTOM_DEVICES_HAND_ROTATION_Y.Msg;
            HandRotationZLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_INTERACTIONS_CUSTOM_DEVICES_HAND_ROTATION_Z.Msg;
            HandRotationZTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_CUSTOM_DEVICES_HAND_ROTATION_Z.Msg;
            GeneralImportLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_IMPORTS.Msg;
            ImportLightLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_IMPORT_LIGHT.Msg;
            ImportLightTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_IMPORT_LIGHT.Msg;
            ActivateLightFromFileLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_ACTIVATE_LIGHT_FROM_FILE.Msg;
            ActivateLightFromFileTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_ACTIVATE_LIGHT_FROM_FILE.Msg;
            ReportsLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_REPORTS.Msg;
            AnalyticsLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_ANALYTICS.Msg;
            AnalyticsTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_ANALYTICS.Msg;
            CrashReportLabel.text = Singleton<LocalizationManager>.Instance.Messages.SETTINGS_GENERAL_CRASH.Msg;
            CrashReportTooltip.text = Singleton<LocalizationManager>.Instance.Messages.T_CRASHREPORT.Msg;
        }

        /// <summary>
        /// Calls the base first, then writes the one setting whose control matches the caller by
        /// reference. It always saves at the end, even when no control matches, for example with a
        /// null caller.
        /// </summary>
        public override void SettingsChanged(UnityEngine.Object caller = null)
        {
            base.SettingsChanged(caller);
            if (caller == MuteToggle)
            {
                // Updates both the stored microphone state and the live voice device mute.
                Settings.Audio.MicrophoneState = MuteToggle.isOn;
                Singleton<VoicePUNDevices>.Instance.SetMute(MuteToggle.isOn);
            }

            if (caller == MeasurementsDropdown)
            {
                // Stores the selected option's text rather than its index. LoadSettings maps that
                // text back to an index, so changing option texts breaks the match for values
                // already saved.
                Settings.General.Units.Lengths = MeasurementsDropdown.options[MeasurementsDropdown.value].text;
            }

            if (caller == LanguageDropdown)
            {
                // Stores the option text, which is an enum name because the Language options come
                // from Enum.GetNames.
                Settings.General.Units.Language = LanguageDropdown.options[LanguageDropdown.value].text;
            }

            // The three offset modes: turning one on clears the other two in Settings, while
            // turning one off clears only itself, so after a change through here at most one is
            // true. For example, switching GroundZero on while OriginOffset is true gives
            // ZeroGround true, OriginOffset false and ZeroGroundCamera false. The other two
            // toggles' displays are not changed here.
            if (caller == OriginalOffsetModelToggle)
            {
                Settings.General.OffsetImport.OriginOffset = OriginalOffsetModelToggle.isOn;
                if (OriginalOffsetModelToggle.isOn)
                {
                    Settings.General.OffsetImport.ZeroGroundCamera = !OriginalOffsetModelToggle.isOn;
                    Settings.General.OffsetImport.ZeroGround = !OriginalOffsetModelToggle.isOn;
                }
            }
            if (caller == GroundZeroPositionToggle)
            {
                Settings.General.OffsetImport.ZeroGround = GroundZeroPositionToggle.isOn;
                if (GroundZeroPositionToggle.isOn)
                {
                    Settings.General.OffsetImport.ZeroGroundCamera = !GroundZeroPositionToggle.isOn;
                    Settings.General.OffsetImport.OriginOffset = !GroundZeroPositionToggle.isOn;
                }
            }
            if (caller == ZeroFloorCameraPositionToggle)
            {
                Settings.General.OffsetImport.ZeroGroundCamera = ZeroFloorCameraPositionToggle.isOn;
                if (ZeroFloorCameraPositionToggle.isOn)
                {
                    Settings.General.OffsetImport.OriginOffset = !ZeroFloorCameraPositionToggle.isOn;
                    Settings.General.OffsetImport.ZeroGround = !ZeroFloorCameraPositionToggle.isOn;
                }
            }
            if (caller == OffsetGroundDropdown)
            {
                Settings.General.OffsetImport.GroundOffset = OffsetGroundDropdown.options[OffsetGroundDropdown.value].text;
            }
            // Besides storing the flag, this creates or destroys the static hall right away
            // through HalleImporter.
            if (caller == StaticHalleToggle)
            {
                Settings.General.OffsetImport.StaticHalle = StaticHalleToggle.isOn;
                ActiveStaticHalle(Settings.General.OffsetImport.StaticHalle);
            }
            if (caller == LastSesionToggle)
            {
                // The last-session toggle writes into the Scene group, not OffsetImport.
                Settings.General.Scene.ScenePathEnable = LastSesionToggle.isOn;
            }
            if (caller == ShowShadowsToggle)
            {
                Settings.General.Visualization.Shadows = ShowShadowsToggle.isOn;
            }
            if (caller == SceneLightToggle)
            {
                Settings.General.Visualization.SceneLight = SceneLightToggle.isOn;
            }
            if (caller == HighBrightnessToggle)
            {
                Settings.General.Visualization.HighBrightness = HighBrightnessToggle.isOn;
            }
            if (caller == OcclusionCullingToggle)
            {
                Settings.General.Visualization.Culling = OcclusionCullingToggle.isOn;
            }
            if (caller == TextureRenderingTypeDropdown)
            {
                // Converts the option text back to the enum. Text that matches no name gives
                // TextureRenderingType.None.
                Settings.General.Visualization.TextureRenderingType = GetTextureRenderingType(TextureRenderingTypeDropdown);
            }
            if (caller == PartToPartCollisionToggle)
            {
                Settings.General.Physics.Collision = PartToPartCollisionToggle.isOn;
            }
            if (caller == CollidersEnabledToggle)
            {
                Settings.General.Physics.CollidersEnabled = CollidersEnabledToggle.isOn;
            }
            // Remove and Rename are kept as complements of whichever toggle fired. Remove on gives
            // Rename false, and Remove off gives Rename true. The other toggle's display is not
            // changed here.
            if (caller == RemoveOldFileToggle)
            {
                Settings.Coop.RemoveExistingFile = RemoveOldFileToggle.isOn;
                Settings.Coop.RenameExistingFile = !RemoveOldFileToggle.isOn;
            }
            if (caller == RenameOldFileToggle)
            {
                Settings.Coop.RenameExistingFile = RenameOldFileToggle.isOn;
                Settings.Coop.RemoveExistingFile = !RenameOldFileToggle.isOn;
            }
            if (caller == VRDevicesDropdown)
            {
                Settings.General.Interactions.VRDevice = GetVRDevicesType(VRDevicesDropdown);
            }
            if (caller == AutoVRDevicesToggle)
            {
                Settings.General.Interactions.AutoVRDevices = AutoVRDevicesToggle.isOn;
            }
            if (caller == SteamVRAutostartToggle)
            {
                Settings.General.Interactions.SteamVRAutostart = SteamVRAutostartToggle.isOn;
            }
            // Shows or hides the hand panel, resizes the Interactions panel (1100 with the panel,
            // 460 without, 0 on Android) and forces an immediate layout rebuild so the sections
            // below move at once.
            if (caller == CustomDevicesHandToggle)
            {
                Settings.General.Interactions.CustomDevicesHand = CustomDevicesHandToggle.isOn;
                CustomHandPanel.SetActive(!UserPermissions.IsAndroid && Settings.General.Interactions.CustomDevicesHand);
                RectTransform rectTransform = (RectTransform)InteractionsLabel.transform.parent.parent;
                if (Settings.General.Interactions.CustomDevicesHand)
                {
                    rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, UserPermissions.IsAndroid ? 0 : 1100);
                }
                else
                {
                    rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, UserPermissions.IsAndroid ? 0 : 460);
                }
                LayoutRebuilder.ForceRebuildLayoutImmediate(VerticalLayoutGroup);
            }
            // Empty or unparseable text sets the value to 0. For example, "" or a lone "-" typed
            // on the way to a negative number sets SIDE to 0 until parseable text arrives. Parsing
            // uses the current culture.
            if (caller == HandPositionXInputField)
            {
                if (float.TryParse(HandPositionXInputField.text, out float x))
                {
                    Singleton<XRDeviceHandCalibration>.Instance.SIDE = x;
                }
                else
                {
                    Singleton<XRDeviceHandCalibration>.Instance.SIDE = 0f;
                }
            }
            if (caller == HandPositionYInputField)
            {
                if (float.TryParse(HandPositionYInputField.text, out float y))
                {
                    Singleton<XRDeviceHandCalibration>.Instance.UP = y;
                }
                else
                {
                    Singleton<XRDeviceHandCalibration>.Instance.UP = 0f;
                }
            }
            if (caller == HandPositionZInputField)
            {
                if (float.TryParse(HandPositionZInputField.text, out float z))
                {
                    Singleton<XRDeviceHandCalibration>.Instance.FORE = z;
                }
                else
                {
                    Singleton<XRDeviceHandCalibration>.Instance.FORE = 0f;
                }
            }
            // Rotations follow the same rule as positions: NICK, GIER and ROLL fall back to 0 when
            // the text does not parse.
            if (caller == HandRotationXInputField)
            {
                if (float.TryParse(HandRotationXInputField.text, out float nick))
                {
                    Singleton<XRDeviceHandCalibration>.Instance.NICK = nick;
                }
                else
                {
                    Singleton<XRDeviceHandCalibration>.Instance.NICK = 0f;
                }
            }
            if (caller == HandRotationYInputField)
            {
                if (float.TryParse(HandRotationYInputField.text, out float gier))
                {
                    Singleton<XRDeviceHandCalibration>.Instance.GIER = gier;
                }
                else
                {
                    Singleton<XRDeviceHandCalibration>.Instance.GIER = 0f;
                }
            }
            if (caller == HandRotationZInputField)
            {
                if (float.TryParse(HandRotationZInputField.text, out float roll))
                {
                    Singleton<XRDeviceHandCalibration>.Instance.ROLL = roll;
                }
                else
                {
                    Singleton<XRDeviceHandCalibration>.Instance.ROLL = 0f;
                }
            }
            // The light import flags live in Settings.GeneralImport, not in Settings.General.
            if (caller == ImportLightToggle)
            {
                Settings.GeneralImport.ImportLight = ImportLightToggle.isOn;
            }
            if (caller == ActivateLightFromFileToggle)
            {
                Settings.GeneralImport.ActivateLightFromFile = ActivateLightFromFileToggle.isOn;
            }
            if (caller == AnalyticsToggle)
            {
                Settings.General.Data.Analytics = AnalyticsToggle.isOn;
            }
            if (caller == CrashReportToggle)
            {
                Settings.General.Data.CrashReport = CrashReportToggle.isOn;
            }

            // Runs after every change routed here, so each keystroke in a hand input field also
            // triggers a save.
            SettingsSaveConfig();
        }

        /// <summary>
        /// Searches the enum values one by one and compares each name with the selected option
        /// text, returning None when nothing matches. An empty option list makes options[value]
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        private VRDevicesType GetVRDevicesType(TMP_Dropdown vrDevicesDropdown)
        {
            foreach (var test in Enum.GetValues(typeof(VRDevicesType)))
            {
                if (vrDevicesDropdown.options[vrDevicesDropdown.value].text == test.ToString())
                {
                    return (VRDevicesType)test;
                }
            }
            return VRDevicesType.None;
        }

        /// <summary>
        /// Replaces any options defined in the scene with one entry per enum value, in
        /// Enum.GetValues order, which sorts by value. GetVRDevicesType maps back by name, so this
        /// order does not affect it.
        /// </summary>
        private void AddVRDevicesType(TMP_Dropdown vRDevicesDropdown)
        {
            vRDevicesDropdown.options = new List<TMP_Dropdown.OptionData>();
            foreach (var test in Enum.GetValues(typeof(VRDevicesType)))
            {
                TMP_Dropdown.OptionData newData = new TMP_Dropdown.OptionData(test.ToString());
                vRDevicesDropdown.options.Add(newData);
            }
        }

        /// <summary>
        /// Creates the static hall when the flag is true and destroys it otherwise. It is reached
        /// from SettingsChanged, including when LoadSettings changes StaticHalleToggle while
        /// listeners are attached.
        /// </summary>
        private void ActiveStaticHalle(bool staticHalle)
        {
            if (staticHalle)
            {
                Singleton<HalleImporter>.Instance.CreatingHale();
            }
            else
            {
                Singleton<HalleImporter>.Instance.DestroyingHale();
            }
        }

        /// <summary>
        /// Maps the selected option text back to the enum by name in the same way as
        /// GetVRDevicesType. It returns None on no match and needs a non-empty option list.
        /// </summary>
        private TextureRenderingType GetTextureRenderingType(TMP_Dropdown textureRenderingTypeDropdown)
        {
            foreach (var test in Enum.GetValues(typeof(TextureRenderingType)))
            {
                if (textureRenderingTypeDropdown.options[textureRenderingTypeDropdown.value].text == test.ToString())
                {
                    return (TextureRenderingType)test;
                }
            }
            return TextureRenderingType.None;
        }

        /// <summary>
        /// Rebuilds the options from the enum names, sorted by value, discarding any options set in
        /// the scene.
        /// </summary>
        private void AddTextureRenderingType(TMP_Dropdown textureRenderingTypeDropdown)
        {
            textureRenderingTypeDropdown.options = new List<TMP_Dropdown.OptionData>();
            foreach (var test in Enum.GetValues(typeof(TextureRenderingType)))
            {
                TMP_Dropdown.OptionData newData = new TMP_Dropdown.OptionData(test.ToString());
                textureRenderingTypeDropdown.options.Add(newData);
            }
        }

        /// <summary>
        /// Pushes stored values into the controls. With listeners attached, each control whose
        /// value actually changes fires SettingsChanged, which writes the value back, saves, and
        /// for mute and the static hall also runs their side effects.
        /// </summary>
        protected override void LoadSettings()
        {
            base.LoadSettings();
            MuteToggle.isOn = Settings.Audio.MicrophoneState;
            // Dropdowns are matched by option text through the base FindRightOption, the same text
            // SettingsChanged stores.
            MeasurementsDropdown.value = FindRightOption(MeasurementsDropdown, Settings.General.Units.Lengths.ToString(), CheckFor.Equals);
            LanguageDropdown.value = FindRightOption(LanguageDropdown, Settings.General.Units.Language.ToString(), CheckFor.Equals);
            
            // Order matters here. With listeners attached, switching OriginalOffsetModelToggle on
            // clears ZeroGround and ZeroGroundCamera in Settings before the next two lines read
            // them.
            OriginalOffsetModelToggle.isOn = Settings.General.OffsetImport.OriginOffset;
            GroundZeroPositionToggle.isOn = Settings.General.OffsetImport.ZeroGround;
            ZeroFloorCameraPositionToggle.isOn = Settings.General.OffsetImport.ZeroGroundCamera;
            OffsetGroundDropdown.value = FindRightOption(OffsetGroundDropdown, Settings.General.OffsetImport.GroundOffset.ToString(), CheckFor.Equals);
            StaticHalleToggle.isOn = Settings.General.OffsetImport.StaticHalle;
            LastSesionToggle.isOn = Settings.General.Scene.ScenePathEnable;
           
            // On Android this toggle has no listener, so loading only changes its display.
            ShowShadowsToggle.isOn = Settings.General.Visualization.Shadows;
            HighBrightnessToggle.isOn = Settings.General.Visualization.HighBrightness;
            OcclusionCullingToggle.isOn = Settings.General.Visualization.Culling;
            SceneLightToggle.isOn = Settings.General.Visualization.SceneLight;
            TextureRenderingTypeDropdown.value = FindRightOption(TextureRenderingTypeDropdown, Settings.General.Visualization.TextureRenderingType.ToString(), CheckFor.Equals);

            PartToPartCollisionToggle.isOn = Settings.General.Physics.Collision;
            CollidersEnabledToggle.isOn = Settings.General.Physics.CollidersEnabled;

            // If neither Remove nor Rename is set, Remove becomes the choice and is saved at once,
            // so at least one of the two toggles loads as on.
            if(!Settings.Coop.RemoveExistingFile && !Settings.Coop.RenameExistingFile)
            {
                Settings.Coop.RemoveExistingFile = true;
                SettingsSaveConfig();
            }
            RemoveOldFileToggle.isOn = Settings.Coop.RemoveExistingFile;
            RenameOldFileToggle.isOn = Settings.Coop.RenameExistingFile;

            AutoVRDevicesToggle.isOn = Settings.General.Interactions.AutoVRDevices;
            // The stored enum name is matched against the option texts built by AddVRDevicesType.
            VRDevicesDropdown.value = FindRightOption(VRDevicesDropdown, Settings.General.Interactions.VRDevice.ToString(), CheckFor.Equals);
            CustomDevicesHandToggle.isOn = Settings.General.Interactions.CustomDevicesHand;
            SteamVRAutostartToggle.isOn = Settings.General.Interactions.SteamVRAutostart;

            // Resized here as well, because CustomDevicesHandToggle fires no listener when the
            // loaded value equals its current one. The heights are the same as in SettingsChanged:
            // 1100, 460, or 0 on Android.
            RectTransform rectTransform = (RectTransform)InteractionsLabel.transform.parent.parent;
            if (Settings.General.Interactions.CustomDevicesHand)
            {
                rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, UserPermissions.IsAndroid ? 0 : 1100);
            }
            else
            {
                rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, UserPermissions.IsAndroid ? 0 : 460);
            }

            // Like every load above, these trigger SettingsChanged and a save only when the stored
            // value differs from the toggle's current state.
            ImportLightToggle.isOn = Settings.GeneralImport.ImportLight;
            ActivateLightFromFileToggle.isOn = Settings.GeneralImport.ActivateLightFromFile;

            AnalyticsToggle.isOn = Settings.General.Data.Analytics;
            CrashReportToggle.isOn = Settings.General.Data.CrashReport;
        }
    }
}
