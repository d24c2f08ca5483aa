using CAD2VR.CADImport;
using CAD2VR.CADImport.Conversion;
using MellaRix;
using MellaRix.Configuration;

namespace CAD2VR.FBXImport
{
    /// <summary>
    /// Knows the conventions of the tools that write FBX files (from the file's creator text):
    /// their unit, up axis and rotation orders. Files of other tools follow the FBX format
    /// settings of the configuration.
    /// </summary>
    public class FBXUtility
    {
        private FBXUtility(SoftwareType software)
        {
            Software = software;
        }

        public SoftwareType Software { get; }

        /// <summary>Finds the tool from the creator text of the file header.</summary>
        public static FBXUtility Detect(string software)
        {
            var text = (software ?? "").ToLowerInvariant();
            if (text.Contains("unity"))
                return new FBXUtility(SoftwareType.UnityTechnologies);
            if (text.Contains("blender"))
                return new FBXUtility(SoftwareType.Blender);
            if (text.Contains("xreasy") || text.Contains("xr-easy"))
                return new FBXUtility(SoftwareType.XREasy);
            return new FBXUtility(SoftwareType.Unknown);
        }

        private static FormatConfig Config => ConfigManager.Instance.Import.Format(FileFormat.FormatID.FBX);

        /// <summary>The rotation (x, y, z, w) that brings the file's up axis to Y.</summary>
        public float[] GetDefaultRotation()
        {
            return Software == SoftwareType.Unknown
                ? DefaultRotationConverter.GetDefaultRotation(Config.UpAxis)
                : DefaultRotationConverter.GetDefaultRotation(FormatConfig.Axis.Y);
        }

        /// <summary>The unit of the file's coordinates (Unity and Blender write centimetres).</summary>
        public ScaleUnit GetDefaultScale()
        {
            switch (Software)
            {
                case SoftwareType.UnityTechnologies:
                case SoftwareType.Blender:
                    return ScaleUnit.Centimeter;
                case SoftwareType.XREasy:
                    return ScaleUnit.Meter;
                default:
                    return Config.Unit;
            }
        }

        /// <summary>An extra factor on the mesh coordinates (1 for known tools).</summary>
        public ScaleUnit GetDefaultMeshScale()
        {
            return Software == SoftwareType.Unknown ? Config.MeshScalingFactor : ScaleUnit.Meter;
        }

        public FormatConfig.RotationOrder GetDefaultRotationOrder()
        {
            return Software == SoftwareType.Unknown ? Config.RotOrder : FormatConfig.RotationOrder.XYZ;
        }

        public FormatConfig.RotationOrder GetDefaultRotationGeometricOrder()
        {
            return Software == SoftwareType.Unknown ? Config.RotOrderGeometric : FormatConfig.RotationOrder.XYZ;
        }
    }
}
