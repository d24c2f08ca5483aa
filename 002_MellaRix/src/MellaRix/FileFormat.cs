using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace MellaRix
{
    /// <summary>
    /// A file format the app reads or writes: its licence ID and its file extensions (lower case,
    /// without the dot), grouped under display names. One static instance per readable format.
    /// </summary>
    public sealed class FileFormat
    {
        /// <summary>
        /// Licence IDs of the formats. The first 24 are the import formats that a full licence
        /// covers; then further import formats, export formats and the base/export bundles.
        /// </summary>
        public enum FormatID
        {
            XVR, OBJ, glTF, FBX, VRML, Stl, STEP, IGES, JT, ACIS, Parasolid, CatiaV4, CatiaV5, CatiaV6,
            CGR, _3DExperience, NX, Creo_ProE, CreoView, SolidWorks, SolidEdge, Inventor, Dwg, IFC,
            Revit, Rhino, USD, VDA, CADDS, PlmXml, Dental, X2R, X3R,
            OBJExport, glTFExport, FBXExport, STEPExport, JTExport, Export_1, Base_1, Base_2
        }

        /// <summary>
        /// Extensions shown together under one name in the file browser's filter.
        /// </summary>
        public sealed class ExtensionGroup
        {
            public string Name { get; }
            public ReadOnlyCollection<string> Extensions { get; }

            public ExtensionGroup(string name, params string[] extensions)
            {
                Name = name;
                Extensions = Array.AsReadOnly(extensions);
            }
        }

        private static readonly List<FileFormat> _all = new List<FileFormat>();

        public static readonly FileFormat XVR = new FileFormat(FormatID.XVR, new ExtensionGroup("MellaRix Scene", "xvr", "cc"));
        public static readonly FileFormat OBJ = new FileFormat(FormatID.OBJ, new ExtensionGroup("Wavefront OBJ", "obj"));
        public static readonly FileFormat glTF = new FileFormat(FormatID.glTF, new ExtensionGroup("glTF", "gltf"), new ExtensionGroup("glTF Binary", "glb"));
        public static readonly FileFormat FBX = new FileFormat(FormatID.FBX, new ExtensionGroup("Autodesk FBX", "fbx"));
        public static readonly FileFormat VRML = new FileFormat(FormatID.VRML, new ExtensionGroup("VRML", "wrl", "vrml"));
        public static readonly FileFormat Stl = new FileFormat(FormatID.Stl, new ExtensionGroup("STL", "stl"));
        public static readonly FileFormat STEP = new FileFormat(FormatID.STEP, new ExtensionGroup("STEP", "step", "stp"));
        public static readonly FileFormat IGES = new FileFormat(FormatID.IGES, new ExtensionGroup("IGES", "iges", "igs"));
        public static readonly FileFormat JT = new FileFormat(FormatID.JT, new ExtensionGroup("JT", "jt"));
        public static readonly FileFormat ACIS = new FileFormat(FormatID.ACIS, new ExtensionGroup("ACIS", "sat", "sab"));
        public static readonly FileFormat Parasolid = new FileFormat(FormatID.Parasolid, new ExtensionGroup("Parasolid", "x_t", "x_b", "xmt_txt", "xmt_bin"));
        public static readonly FileFormat CatiaV4 = new FileFormat(FormatID.CatiaV4, new ExtensionGroup("CATIA V4", "model", "exp", "session"));
        public static readonly FileFormat CatiaV5 = new FileFormat(FormatID.CatiaV5, new ExtensionGroup("CATIA V5", "catpart", "catproduct", "catshape"));
        public static readonly FileFormat CatiaV6 = new FileFormat(FormatID.CatiaV6, new ExtensionGroup("CATIA V6", "3dxml"));
        public static readonly FileFormat CGR = new FileFormat(FormatID.CGR, new ExtensionGroup("CATIA Graphical Representation", "cgr"));
        public static readonly FileFormat _3DExperience = new FileFormat(FormatID._3DExperience, new ExtensionGroup("3DEXPERIENCE", "3dxml"));
        public static readonly FileFormat NX = new FileFormat(FormatID.NX, new ExtensionGroup("Siemens NX", "prt"));
        public static readonly FileFormat Creo_ProE = new FileFormat(FormatID.Creo_ProE, new ExtensionGroup("Creo / Pro/E", "prt", "asm", "xpr", "xas"));
        public static readonly FileFormat CreoView = new FileFormat(FormatID.CreoView, new ExtensionGroup("Creo View", "pvs", "pvz", "ol"));
        public static readonly FileFormat SolidWorks = new FileFormat(FormatID.SolidWorks, new ExtensionGroup("SolidWorks", "sldprt", "sldasm"));
        public static readonly FileFormat SolidEdge = new FileFormat(FormatID.SolidEdge, new ExtensionGroup("Solid Edge", "par", "psm", "asm"));
        public static readonly FileFormat Inventor = new FileFormat(FormatID.Inventor, new ExtensionGroup("Inventor", "ipt", "iam"));
        public static readonly FileFormat Dwg = new FileFormat(FormatID.Dwg, new ExtensionGroup("DWG / DXF", "dwg", "dxf"));
        public static readonly FileFormat IFC = new FileFormat(FormatID.IFC, new ExtensionGroup("IFC", "ifc"));
        public static readonly FileFormat Revit = new FileFormat(FormatID.Revit, new ExtensionGroup("Revit", "rvt", "rfa"));
        public static readonly FileFormat Rhino = new FileFormat(FormatID.Rhino, new ExtensionGroup("Rhino", "3dm"));
        public static readonly FileFormat USD = new FileFormat(FormatID.USD, new ExtensionGroup("USD", "usd", "usda", "usdc", "usdz"));
        public static readonly FileFormat VDA = new FileFormat(FormatID.VDA, new ExtensionGroup("VDA-FS", "vda"));
        public static readonly FileFormat CADDS = new FileFormat(FormatID.CADDS, new ExtensionGroup("CADDS", "pd"));
        public static readonly FileFormat PlmXml = new FileFormat(FormatID.PlmXml, new ExtensionGroup("PLM XML", "plmxml"));

        /// <summary>
        /// Every format that has an instance, in declaration order.
        /// </summary>
        public static IReadOnlyList<FileFormat> All => _all;

        public FormatID ID { get; }
        public ExtensionGroup[] ExtensionGroups { get; }

        /// <summary>
        /// The extensions of all groups.
        /// </summary>
        public ReadOnlyCollection<string> Extensions { get; }

        private FileFormat(FormatID id, params ExtensionGroup[] groups)
        {
            ID = id;
            ExtensionGroups = groups;
            Extensions = Array.AsReadOnly(groups.SelectMany(g => g.Extensions).ToArray());
            _all.Add(this);
        }

        /// <summary>
        /// The instance of an ID, or null for IDs without a readable format (exports, bundles).
        /// </summary>
        public static FileFormat FromID(FormatID id)
        {
            return _all.FirstOrDefault(f => f.ID == id);
        }

        /// <summary>
        /// True when the path ends with one of this format's extensions (case-insensitive).
        /// </summary>
        public bool Matches(string path)
        {
            string extension = Path.GetExtension(path ?? string.Empty).TrimStart('.');
            return Extensions.Any(e => string.Equals(e, extension, StringComparison.OrdinalIgnoreCase));
        }

        public override string ToString()
        {
            return ID.ToString();
        }
    }

    /// <summary>
    /// Maps files to formats and tells which formats the active licence allows.
    /// </summary>
    public static class FileFormatUtility
    {
        /// <summary>
        /// The formats the app reads, whatever the licence grants: the import refuses a file whose
        /// format the active licence does not grant (see <see cref="IsSupported(FileFormat)"/>).
        /// </summary>
        public static List<FileFormat> SupportedFileFormats => FileFormat.All.ToList();

        /// <summary>
        /// The formats of the active licence that have an instance; XVR only when no licence manager
        /// is in the scene.
        /// </summary>
        private static List<FileFormat> LicensedFileFormats
        {
            get
            {
                var manager = Singleton<ILicenseManager>.Instance;
                List<FileFormat.FormatID> ids = manager != null
                    ? manager.GetSupportedFileFormats(manager.IsTeldevelLicense)
                    : new List<FileFormat.FormatID> { FileFormat.FormatID.XVR };
                var formats = new List<FileFormat>();
                foreach (FileFormat.FormatID id in ids ?? new List<FileFormat.FormatID>())
                {
                    FileFormat format = FileFormat.FromID(id);
                    if (format != null && !formats.Contains(format))
                    {
                        formats.Add(format);
                    }
                }
                return formats;
            }
        }

        /// <summary>
        /// The format of a file by its extension, or null when no format has it. Where several
        /// formats share an extension (prt, asm, 3dxml) a licensed one is preferred.
        /// </summary>
        public static FileFormat GetFormat(string path)
        {
            List<FileFormat> candidates = FileFormat.All.Where(f => f.Matches(path)).ToList();
            if (candidates.Count < 2)
            {
                return candidates.FirstOrDefault();
            }
            List<FileFormat> supported = LicensedFileFormats;
            return candidates.FirstOrDefault(supported.Contains) ?? candidates[0];
        }

        /// <summary>
        /// True when the active licence allows the file's format.
        /// </summary>
        public static bool IsSupported(string path)
        {
            return IsSupported(GetFormat(path));
        }

        /// <summary>
        /// True when the active licence allows the format.
        /// </summary>
        public static bool IsSupported(FileFormat format)
        {
            return format != null && LicensedFileFormats.Contains(format);
        }
    }
}
