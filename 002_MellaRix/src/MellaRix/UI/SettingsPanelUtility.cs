/*
 * Shared base for settings panels: it shows or hides the panel's GameObject, saves the
 * configuration, and converts between dropdown strings and the config enums and ints. The derived
 * panels here call base.UpdatePanel first. That call shows the panel only for formats in
 * ActiveOnlyAt, or for every format when the list is empty, and then runs the LocalUpdata hook.
 * Their change handlers turn a picked option string into a value with one of the Get...Type
 * methods, write it through Configuration and call SettingsSaveConfig. Each string-to-value method
 * has its own fallback for unmatched text: Y, 1, SplitMode.None, ScaleUnit.Unknown or
 * RotationOrder.XYZ.
 */
using System;
using System.Collections.Generic;
using CAD2VR.CADImport;
using CAD2VR.OBJImport;
using MellaRix.Configuration;
using MellaRix.Localization;
using UnityEngine;

namespace MellaRix.UI
{
    public class SettingsPanelUtility : MonoBehaviour
    {
        /// <summary>
        /// Formats for which the panel is shown; an empty list means every format.
        /// </summary>
        public List<FileFormat.FormatID> ActiveOnlyAt;

        /// <summary>
        /// Evaluated on each access rather than cached.
        /// </summary>
        public Config Configuration => ConfigManager.Instance;

        public virtual void InitializePanel()
        {
            // Initialization activates the panel; a later UpdatePanel may hide it again for
            // formats not in ActiveOnlyAt.
            PanelSetEnabled(true);
        }

        protected void SettingsSaveConfig()
        {
            // Saving is skipped when no ConfigManager instance exists.
            if (ConfigManager.Instance == null)
            {
                return;
            }

            ConfigManager.SaveConfig();
        }

        /// <summary>
        /// Display name for an axis, and the inverse of GetAxisType for the six listed members. For
        /// example, NegY gives "-Y" and "-Y" gives NegY; any other member gives "0".
        /// </summary>
        protected string GetAxisName(FormatConfig.Axis axis)
        {
            switch (axis)
            {
                case FormatConfig.Axis.X:
                {
                    return "X";
                }
                case FormatConfig.Axis.Y:
                {
                    return "Y";
                }
                case FormatConfig.Axis.Z:
                {
                    return "Z";
                }
                case FormatConfig.Axis.NegX:
                {
                    return "-X";
                }
                case FormatConfig.Axis.NegY:
                {
                    return "-Y";
                }
                case FormatConfig.Axis.NegZ:
                {
                    return "-Z";
                }
            }

            return "0";
        }

        protected FormatConfig.Axis GetAxisType(string axis)
        {
            switch (axis)
            {
                case "X":
                {
                    return FormatConfig.Axis.X;
                }
                case "Y":
                {
                    return FormatConfig.Axis.Y;
                }
                case "Z":
                {
                    return FormatConfig.Axis.Z;
                }
                case "-X":
                {
                    return FormatConfig.Axis.NegX;
                }
                case "-Y":
                {
                    return FormatConfig.Axis.NegY;
                }
                case "-Z":
                {
                    return FormatConfig.Axis.NegZ;
                }
            }

            // Unmatched text, including the "0" from GetAxisName, falls back to Y.
            return FormatConfig.Axis.Y;
        }

        /// <summary>
        /// Parses only the three tiling option strings. For example, "0" gives 0, and any other
        /// text gives 1.
        /// </summary>
        protected int GetTilingType(string tilingName)
        {
            switch (tilingName)
            {
                case "-1":
                {
                    return -1;
                }
                case "0":
                {
                    return 0;
                }
                case "1":
                {
                    return 1;
                }
            }

            return 1;
        }

        /// <summary>
        /// Matching is exact and case-sensitive; anything other than "Object" or "Material" gives
        /// None.
        /// </summary>
        protected SplitMode GetSplitModeType(string splitModeName)
        {
            switch (splitModeName)
            {
                case "Object":
                {
                    return SplitMode.Object;
                }
                case "Material":
                {
                    return SplitMode.Material;
                }
            }

            return SplitMode.None;
        }

        /// <summary>
        /// Maps each of the twelve listed names to the ScaleUnit member of that name. Anything
        /// else, including null, reaches the default and gives Unknown.
        /// </summary>
        protected ScaleUnit GetScalingFactorType(string scalingFactorName)
        {
            switch (scalingFactorName)
            {
                case "Unknown":
                {
                    return ScaleUnit.Unknown;
                }
                case "Millimeter":
                {
                    return ScaleUnit.Millimeter;
                }
                case "Centimeter":
                {
                    return ScaleUnit.Centimeter;
                }
                case "Decimeter":
                {
                    return ScaleUnit.Decimeter;
                }
                case "Meter":
                {
                    return ScaleUnit.Meter;
                }
                case "Decameter":
                {
                    return ScaleUnit.Decameter;
                }
                case "Hectometer":
                {
                    return ScaleUnit.Hectometer;
                }
                case "Kilometer":
                {
                    return ScaleUnit.Kilometer;
                }
                case "Foot":
                {
                    return ScaleUnit.Foot;
                }
                case "Yard":
                {
                    return ScaleUnit.Yard;
                }
                case "Mile":
                {
                    return ScaleUnit.Mile;
                }
                case "Inch":
                {
                    return ScaleUnit.Inch;
                }
                default:
                {
                    return ScaleUnit.Unknown;
                }
            }
        }

        /// <summary>
        /// Each of the six orders maps to itself. An unmatched name yields XYZ, the same result as
        /// choosing "XYZ".
        /// </summary>
        protected FormatConfig.RotationOrder GetRotationOrderType(string rotationOrderName)
        {
            switch (rotationOrderName)
            {
                case "XYZ":
                {
                    return FormatConfig.RotationOrder.XYZ;
                }
                case "XZY":
                {
                    return FormatConfig.RotationOrder.XZY;
                }
                case "YXZ":
                {
                    return FormatConfig.RotationOrder.YXZ;
                }
                case "YZX":
                {
                    return FormatConfig.RotationOrder.YZX;
                }
                case "ZXY":
                {
                    return FormatConfig.RotationOrder.ZXY;
                }
                case "ZYX":
                {
                    return FormatConfig.RotationOrder.ZYX;
                }
                default:
                {
                    return FormatConfig.RotationOrder.XYZ;
                }
            }
        }
        public virtual void UpdateLocalization() { }

        /// <summary>
        /// LocalUpdata runs whether or not the panel ends up visible.
        /// </summary>
        public virtual void UpdatePanel(FileFormat.FormatID format)
        {
            if (ActiveOnlyAt.Count > 0)
            {
                PanelSetEnabled(ActiveOnlyAt.Contains(format));
            }
            else
            {
                PanelEnabled();
            }

            LocalUpdata();
        }

        protected virtual void LocalUpdata() { }

        /// <summary>
        /// The private helpers call SetActive only when activeSelf differs from the requested
        /// state.
        /// </summary>
        public void PanelSetEnabled(bool enable)
        {
            if (enable)
            {
                PanelEnabled();
            }
            else
            {
                PanelDisabled();
            }
        }

        private void PanelDisabled()
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }

        private void PanelEnabled()
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
        }
    }
}
