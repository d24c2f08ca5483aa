/*
 * Defines the setting sections of the saved configuration file, each a plain class whose field
 * initializers are the defaults. Json.NET constructs each object before filling it, so a key
 * missing from the file keeps its initializer value and older files still load. ImportConfig holds
 * one FormatConfig per CAD file format and hands out the live instance through Format, so edits
 * made through it are saved by the next write.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CAD2VR.OBJImport;
using CAD2VR.CADImport;
using UnityEngine;

namespace MellaRix.Configuration {

    /// <summary>
    /// Both physics flags start enabled, and a file may turn either off on its own.
    /// </summary>
    [System.Serializable]
	public class PhysicsConfig {
        public bool Collision = true;
        public bool CollidersEnabled = true;
    }

    [System.Serializable]
    public class UnitsConfig
    {
        /// <summary>
        /// Stored as a unit symbol string rather than an enum, so any text is accepted on load.
        /// </summary>
        public string Lengths = "m";

        // Empty if not selected
        public string Language = "";
    }

    /// <summary>
    /// Both flags default to true, so a file that lacks them loads with both enabled.
    /// </summary>
    [System.Serializable]
    public class DataConfig
    {
        public bool Analytics = true;
        public bool CrashReport = true;
    }

    [System.Serializable]
    public class SceneData
    {
        /// <summary>
        /// Defaults to on even while ScenePath is empty.
        /// </summary>
        public bool ScenePathEnable = true;

        // Empty if not selected
        public string ScenePath = "";
    }

    [System.Serializable]
    public class AudioConfig
    {
        public bool MicrophoneState = false;

        // Empty if default Microphone
        public string Microphone = "";
    }

    [System.Serializable]
    public class ImportConfig
    {
        /// <summary>
        /// [JsonProperty] makes Json.NET read and write these private readonly fields, so each
        /// format gets its own section in the file while code reaches them only through Format.
        /// </summary>
        [JsonProperty]
        private readonly FormatConfig Default = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig _3DExperience = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig ACIS = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig Base_1 = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig Base_2 = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig CADDS = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig CatiaV4 = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig CatiaV5 = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig CatiaV6 = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig CGR = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig Creo_ProE = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig CreoView = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig Dental = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig Dwg = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig Export_1 = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig FBX = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig FBXExport = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig glTF = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig glTFExport = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig IFC = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig IGES = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig Inventor = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig JT = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig JTExport = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig NX = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig OBJ = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig OBJExport = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig Parasolid = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig PlmXml = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig Revit = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig Rhino = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig SolidEdge = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig SolidWorks = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig Stl = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig STEP = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig STEPExport = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig USD = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig VDA = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig VRML = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig X2R = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig X3R = new FormatConfig();
        [JsonProperty]
        private readonly FormatConfig XVR = new FormatConfig();

        /// <summary>
        /// Returns the stored instance itself, not a copy, so changing its fields changes the saved
        /// settings once the configuration is written. For example,
        /// Format(FileFormat.FormatID.STEP) returns the STEP field, while an ID with no case here
        /// falls to default and receives the Default instance.
        /// </summary>
        public FormatConfig Format(FileFormat.FormatID formatID)
        {
            switch (formatID)
            {
                case FileFormat.FormatID._3DExperience:
                    return _3DExperience;
                case FileFormat.FormatID.ACIS:
                    return ACIS;
                case FileFormat.FormatID.Base_1:
                    return Base_1;
                case FileFormat.FormatID.Base_2:
                    return Base_2;
                case FileFormat.FormatID.CADDS:
                    return CADDS;
                case FileFormat.FormatID.CatiaV4:
                    return CatiaV4;
                case FileFormat.FormatID.CatiaV5:
                    return CatiaV5;
                case FileFormat.FormatID.CatiaV6:
                    return CatiaV6;
                case FileFormat.FormatID.CGR:
                    return CGR;
                case FileFormat.FormatID.Creo_ProE:
                    return Creo_ProE;
                case FileFormat.FormatID.CreoView:
                    return CreoView;
                case FileFormat.FormatID.Dental:
                    return Dental;
                case FileFormat.FormatID.Dwg:
                    return Dwg;
                case FileFormat.FormatID.Export_1:
                    return Export_1;
                case FileFormat.FormatID.FBX:
                    return FBX;
                case FileFormat.FormatID.FBXExport:
                    return FBXExport;
                case FileFormat.FormatID.glTF:
                    return glTF;
                case FileFormat.FormatID.glTFExport:
                    return glTFExport;
                case FileFormat.FormatID.IFC:
                    return IFC;
                case FileFormat.FormatID.IGES:
                    return IGES;
                case FileFormat.FormatID.Inventor:
                    return Inventor;
                case FileFormat.FormatID.JT:
                    return JT;
                case FileFormat.FormatID.JTExport:
                    return JTExport;
                case FileFormat.FormatID.NX:
                    return NX;
                case FileFormat.FormatID.OBJ:
                    return OBJ;
                case FileFormat.FormatID.OBJExport:
                    return OBJExport;
                case FileFormat.FormatID.Parasolid:
                    return Parasolid;
                case FileFormat.FormatID.PlmXml:
                    return PlmXml;
                case FileFormat.FormatID.Revit:
                    return Revit;
                case FileFormat.FormatID.Rhino:
                    return Rhino;
                case FileFormat.FormatID.SolidEdge:
                    return SolidEdge;
                case FileFormat.FormatID.SolidWorks:
                    return SolidWorks;
                case FileFormat.FormatID.Stl:
                    return Stl;
                case FileFormat.FormatID.STEP:
                    return STEP;
                case FileFormat.FormatID.STEPExport:
                    return STEPExport;
                case FileFormat.FormatID.USD:
                    return USD;
                case FileFormat.FormatID.VDA:
                    return VDA;
                case FileFormat.FormatID.VRML:
                    return VRML;
                case FileFormat.FormatID.X2R:
                    return X2R;
                case FileFormat.FormatID.X3R:
                    return X3R;
                case FileFormat.FormatID.XVR:
                	return null;
                // Every ID not matched above, including enum members added later, shares this one
                // object, so a change made for one of them applies to all of them.
                default:
                    return Default;
            }
        }
    }

    /// <summary>
    /// Per-format import settings; the enums below and ScaleUnit are stored in the file as strings
    /// through the serializer's StringEnumConverter.
    /// </summary>
    [System.Serializable]
    public class FormatConfig
    {
        /// <summary>
        /// EnumMember values set the file text, so NegX is written and read as "-x"; renaming a
        /// member keeps the file format, but changing a Value breaks existing files.
        /// </summary>
        public enum Axis
        {
            [EnumMember(Value = "x")]
            X,
            [EnumMember(Value = "y")]
            Y,
            [EnumMember(Value = "z")]
            Z,
            [EnumMember(Value = "-x")]
            NegX,
            [EnumMember(Value = "-y")]
            NegY,
            [EnumMember(Value = "-z")]
            NegZ
        }

        /// <summary>
        /// Without EnumMember attributes, these are written under their member names; for example,
        /// ZYX is written as "ZYX".
        /// </summary>
        public enum RotationOrder
        {
            XYZ,
            XZY,
            YXZ,
            YZX,
            ZXY,
            ZYX
        }

        /// <summary>
        /// Y is the default up axis, written to the file as "y" through its EnumMember value.
        /// </summary>
        public Axis UpAxis = Axis.Y;
        /// <summary>
        /// ScaleUnit is stored by member name, so renaming a member of that enum makes saved files
        /// fail to load.
        /// </summary>
        public ScaleUnit Unit = ScaleUnit.Meter; //"Unified Scaling Factor [m]"
        public ScaleUnit MeshScalingFactor = ScaleUnit.Meter; //"Mesh Scaling Factor [m]"
        /// <summary>
        /// Range only shapes the Unity Inspector slider; values read from JSON are not clamped to
        /// -1..1.
        /// </summary>
        [Range(-1, 1)] public int TilingX = -1; // Image Y-invert
        [Range(-1, 1)] public int TilingY = 1; // Image X-invert
        /// <summary>
        /// Without an initializer, both orders default to XYZ, the first member, and SplitMode
        /// defaults to its zero value.
        /// </summary>
        public RotationOrder RotOrder;
        public RotationOrder RotOrderGeometric;
        public bool AdditionalColoringTexture = false;
        public SplitMode SplitMode;
    }

    [System.Serializable]
    public class CoopConfig
    {
        public bool RemoveExistingFile = false;
        public bool RenameExistingFile = false;
        /// <summary>
        /// Nested sections are created up front, so they are non-null after construction and after
        /// loading a file that omits them; an explicit null in the file would still replace them.
        /// </summary>
        public CloudConfig Cloud = new CloudConfig();
        public NetworkConfig Network = new NetworkConfig();

        // Select default Cloud system
        public string FixedRegion = "eu";
    }

    [System.Serializable]
    public class CloudConfig
    {
        // Empty if not selected
        public string ProxyServer = "";
    }

    [System.Serializable]
    public class NetworkConfig
    {
        public string Name = "My Company Server";
        // Empty if not selected
        public string Server = "";
        /// <summary>
        /// Used as given, with no range check on load.
        /// </summary>
        public int Port = 5055;
    }

    /// <summary>
    /// Has no fields, so it serializes as an empty object, and any keys found on load are ignored
    /// without error.
    /// </summary>
    [System.Serializable]
    public class ControlsConfig
    {

	}
    [System.Serializable]
    public class ForbiddenConnections
    {
        /// <summary>
        /// Json.NET fills an existing list in place when deserializing, so these start empty; any
        /// default entries added here would have the file's entries appended after them rather than
        /// replacing them.
        /// </summary>
        public List<string> SuppressConnections = new List<string>();
        public List<string> AutoConnectConnections = new List<string>();
        /// <summary>The address the LAN announces (UDPNetwork.Send) go to; the broadcast address unless set.</summary>
        public string AnnounceAddress = "255.255.255.255";
        /// <summary>The address LocalIPAddress routes towards to find this machine's address; a public one unless set.</summary>
        public string RouteProbeAddress = "8.8.8.8";
    }

}
