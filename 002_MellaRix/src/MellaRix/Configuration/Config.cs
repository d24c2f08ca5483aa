/*
 * Settings data tree: a root Config whose sections, and the sections nested in GeneralConfig, each
 * get a default instance at construction, so a new tree has no null branch. The classes are
 * [Serializable] holders of public fields with defaults and no behaviour. The exception is
 * VisualizationConfig, which stores the graspable highlight colour as a slash-separated string
 * that SetColor writes and GetColor parses back into a Unity Color.
 */
using System;
using CAD2VR.CADImport;
using UnityEngine;

namespace MellaRix.Configuration
{
    [Serializable]
    public class Config
    {
        /// <summary>
        /// Each section gets a fresh instance here, so paths such as
        /// General.Visualization.FloorTextureID can be walked on a newly constructed Config without
        /// null checks.
        /// </summary>
        public GeneralConfig General = new GeneralConfig();
        public AudioConfig Audio = new AudioConfig();
        public ImportConfig Import = new ImportConfig();
        public ExportConfig Export = new ExportConfig();
        public MTMModulConfig MTMModul = new MTMModulConfig();
        public CoopConfig Coop = new CoopConfig();
        public ControlsConfig Controls = new ControlsConfig();
        public ForbiddenConnections Connections = new ForbiddenConnections();
        public GeneralImportConfig GeneralImport = new GeneralImportConfig();
        public MTMConfig MTM = new MTMConfig();
    }

    [Serializable]
    public class MTMConfig
    {
        public bool ByЕmail;
        /// <summary>
        /// Starts empty; nothing in this class checks the address or ties it to the flag above.
        /// </summary>
        public string ToЕmail = "";
        /// <summary>SMTP server and port that mail the report.</summary>
        public string SmtpServer = "smtp.gmail.com";
        public int SmtpPort = 587;
    }

    [Serializable]
    public class GeneralImportConfig
    {
        public bool ImportLight = false;
        public bool ActivateLightFromFile = false;
    }

    [Serializable]
    public class MTMModulConfig
    {
        public bool TrackingHandSeparately = false;
    }

    [Serializable]
    public class ExportConfig
    {
        public bool ExportSelect = false;
        public ScaleUnit Unit = ScaleUnit.Meter;
    }

    [Serializable]
    public class GeneralConfig
    {
        public VisualizationConfig Visualization = new VisualizationConfig();
        public PhysicsConfig Physics = new PhysicsConfig();
        public UnitsConfig Units = new UnitsConfig();
        public DataConfig Data = new DataConfig();
        public SceneData Scene = new SceneData();
        public OffsetImport OffsetImport = new OffsetImport();
        public Interactions Interactions = new Interactions();
    }

    [Serializable]
    public class Interactions
    {
        public bool AutoVRDevices;
        public VRDevicesType VRDevice;
        public bool SteamVRAutostart;
        public bool CustomDevicesHand;
    }

    [Serializable]
    public class OffsetImport
    {
        public bool OriginOffset;
        public bool ZeroGround;
        public bool ZeroGroundCamera;
        public bool ImportInFrontOfCamera;
        /// <summary>
        /// Kept as free text, not a number; it is empty by default and is not parsed anywhere in
        /// this file.
        /// </summary>
        public string GroundOffset = "";

        public bool StaticHalle;
    }

    [Serializable]
    public class VisualizationConfig
    {
        public bool HighBrightness;
        public bool SceneLight = true;
        public bool Shadows;
        public bool VisibleFloor = true;
        public int FloorTextureID;
        /// <summary>
        /// Format is r/g/b/a as written by SetColor. The default "1/1/1/1" is opaque white, which
        /// is also what GetColor returns on bad data.
        /// </summary>
        public string GraspableColor = "1/1/1/1";
        public float GraspableThickness = 1f;
        public bool Culling;
        public TextureRenderingType TextureRenderingType;
        public int Mode;

        public void SetColor(Color color)
        {
            // string.Format here and float.Parse in GetColor both use the current culture, so
            // values round-trip when they are written and read under the same culture; for
            // example, pure red is stored as "1/0/0/1".
            GraspableColor = string.Format("{0}/{1}/{2}/{3}", color.r, color.g, color.b, color.a);
        }

        public Color GetColor()
        {
            if (GraspableColor != "")
            {
                var rgba = GraspableColor.Split('/');
                // Three or four parts are accepted, but only the first three are read and alpha is
                // always 1, so "0.2/0.4/0.6/0.5" yields (0.2, 0.4, 0.6, 1). A part that is not a
                // number makes float.Parse throw instead of falling back to white.
                if (rgba.Length == 4 || rgba.Length == 3)
                {
                    float r = float.Parse(rgba[0]);
                    float g = float.Parse(rgba[1]);
                    float b = float.Parse(rgba[2]);
                    float a = 1;
                    return new Color(r, g, b, a);
                }
                // Any other part count, such as "1/1", logs an error and returns white.
                Debug.LogError("Invalid color data in file");
                return Color.white;
            }
            else
            {
                // An empty string gets the same white fallback as a malformed one.
                Debug.LogError("Invalid color data in file");
                return Color.white;
            }
        }
    }
}
