/*
 * Identifies which program exported an OBJ file from its first lines and derives import defaults
 * from that. Detect reads up to seven lines, tests fixed marker texts in a fixed order and keeps
 * the lines that are not null. DetectImportSettings takes the unit from the detected name or,
 * failing that, from known header texts. GetDefaultRotation picks the axis from the name or from
 * the OBJ format configuration.
 */
using CAD2VR.CADImport.Conversion;
using MellaRix;
using MellaRix.Configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace CAD2VR.OBJImport
{
    public static class OBJUtility
    {

        public class ThirdPartySoftware
        {
            public enum SoftwareName
            {
                Unknown,
                Pytha,
                KPSDesignStudio,
                Raumplan,
                pConPlanner,
                FBXConverterOrSDK,
                Maya,
                FreeCAD,
                XR_Easy,
                ThreeDsMax
            }

            public SoftwareName Name { get; private set; }

            public List<string> HeaderLines { get; private set; }

            /// <summary>
            /// Private, so instances come only from Detect.
            /// </summary>
            private ThirdPartySoftware(SoftwareName name, List<string> headerlines)
            {
                this.Name = name;
                this.HeaderLines = headerlines;
            }

            /// <summary>
            /// The checks run in order and the first match wins; every test but one reads line0,
            /// and the FBX converter marker is looked for on line2.
            /// </summary>
            public static ThirdPartySoftware Detect(string filePath)
            {
                try
                {
                    using (var fs = File.OpenRead(filePath))
                    using (var reader = new StreamReader(fs, Encoding.UTF8))
                    {
                        string line0 = reader.ReadLine();
                        string line1 = reader.ReadLine();
                        string line2 = reader.ReadLine();
                        string line3 = reader.ReadLine();
                        string line4 = reader.ReadLine();
                        string line5 = reader.ReadLine();
                        string line6 = reader.ReadLine();

                        // A file shorter than seven lines reads null past its end: those are no header lines.
                        var lines = new List<string>() { line0, line1, line2, line3, line4, line5, line6 }.FindAll(line => line != null);

                        if (line0.Contains("# Wavefront OBJ exported by PYTHA"))
                        {
                            return new ThirdPartySoftware(SoftwareName.Pytha, lines);
                        }
                        if (line0.Contains("#KPS designstudio"))
                        {
                            return new ThirdPartySoftware(SoftwareName.KPSDesignStudio, lines);
                        }
                        if (line0.Contains("created by SSG"))
                        {
                            return new ThirdPartySoftware(SoftwareName.Raumplan, lines);
                        }
                        if (line0.Contains("# created with pCon.planner"))
                        {
                            return new ThirdPartySoftware(SoftwareName.pConPlanner, lines);
                        }
                        if (line2.Contains("# Created with Kaydara FBX"))
                        {
                            return new ThirdPartySoftware(SoftwareName.FBXConverterOrSDK, lines);
                        }
                        if (line0.Contains("# This file uses centimeters as units for non-parametric coordinates"))
                        {
                            return new ThirdPartySoftware(SoftwareName.Maya, lines);
                        }
                        if (line0.Contains("Created by FreeCAD"))
                        {
                            return new ThirdPartySoftware(SoftwareName.FreeCAD, lines);
                        }
                        if (line0.Contains("# 3ds Max Wavefront OBJ Exporter"))
                        {
                            return new ThirdPartySoftware(SoftwareName.ThreeDsMax, lines);
                        }
                        if (line0.Contains("XR-EASY"))
                        {
                            return new ThirdPartySoftware(SoftwareName.XR_Easy, lines);
                        }

                        // No marker matched, but the lines are still kept for the unit checks in
                        // DetectImportSettings.
                        return new ThirdPartySoftware(SoftwareName.Unknown, lines);
                    }
                }
                catch (Exception e)
                {
                    // Any exception while opening or reading ends here: it is logged, and the null
                    // HeaderLines makes DetectImportSettings return the default settings.
                    CCLogger.LogError(e);
                    return new ThirdPartySoftware(SoftwareName.Unknown, null);
                }
            }

            public ImportSettings DetectImportSettings()
            {
                // Null header lines come only from Detect's catch path, so the default
                // ImportSettings is returned.
                if (HeaderLines == null)
                {
                    return new ImportSettings();
                }
                // Five names return a fixed unit, four of them millimetres and one metres, and the
                // FBX converter name reads its own unit line. The names that break out of the
                // switch, Unknown among them, fall through to the header-text checks below.
                switch (Name)
                {
                    case SoftwareName.Pytha:
                        return new ImportSettings(Unit.Millimeter);
                    case SoftwareName.KPSDesignStudio:
                        return new ImportSettings(Unit.Millimeter);
                    case SoftwareName.Raumplan:
                        break;
                    case SoftwareName.pConPlanner:
                        break;
                    case SoftwareName.FBXConverterOrSDK:
                        // Example: a file with "# File units = millimeters" among its first seven
                        // lines gets millimetres; without that line it gets centimetres.
                        if (HeaderLines.Any(line => line.Contains("# File units = millimeters")))
                        {
                            return new ImportSettings(Unit.Millimeter);
                        }
                        else
                        {
                            return new ImportSettings(Unit.Centimeter);
                        }
                    case SoftwareName.FreeCAD:
                        return new ImportSettings(Unit.Millimeter);
                    case SoftwareName.ThreeDsMax:
                        return new ImportSettings(Unit.Millimeter);
                    case SoftwareName.XR_Easy:
                        return new ImportSettings(Unit.Meter);
                    default:
                        break;
                }

                // A non-null HeaderLines comes from Detect's main path, where line0 was already
                // tested, so index 0 exists. A file that Detect named by this same line0 text
                // always matches here.
                if (HeaderLines[0].Contains("# This file uses centimeters as units for non-parametric coordinates"))
                {
                    return new ImportSettings(Unit.Centimeter);
                }

                // This text may appear on any of the kept lines, not only the first.
                if (HeaderLines.Any(line => line.Contains("# The units used in this file are Centimeters")))
                {
                    return new ImportSettings(Unit.Centimeter);
                }
                // A name without a fixed unit and without either text gets the parameterless
                // ImportSettings.
                return new ImportSettings();
            }

            /// <summary>
            /// Reads the OBJ format configuration only, so the detected name has no effect on the
            /// result.
            /// </summary>
            public bool GetAdditionalColoringTexture()
            {
                return ConfigManager.Instance.Import.Format(MellaRix.FileFormat.FormatID.OBJ).AdditionalColoringTexture;
            }

            /// <summary>
            /// Three names use the Y axis and two use Z; every other name, Unknown included, takes
            /// the up axis configured for the OBJ format.
            /// </summary>
            public float[] GetDefaultRotation()
            {
                switch (Name)
                {
                    case SoftwareName.Raumplan:
                        return DefaultRotationConverter.GetDefaultRotation(FormatConfig.Axis.Y);
                    case SoftwareName.KPSDesignStudio:
                        return DefaultRotationConverter.GetDefaultRotation(FormatConfig.Axis.Z);
                    case SoftwareName.Pytha:
                        return DefaultRotationConverter.GetDefaultRotation(FormatConfig.Axis.Z);
                    case SoftwareName.pConPlanner:
                        return DefaultRotationConverter.GetDefaultRotation(FormatConfig.Axis.Y);
                    case SoftwareName.XR_Easy:
                        return DefaultRotationConverter.GetDefaultRotation(FormatConfig.Axis.Y);
                }

                return DefaultRotationConverter.GetDefaultRotation(ConfigManager.Instance.Import.Format(MellaRix.FileFormat.FormatID.OBJ).UpAxis);
            }
        }
    }
}
