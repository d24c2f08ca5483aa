using System.Collections.Generic;

namespace CAD2VR.VRMLImport
{
    /// <summary>
    /// A node of the VRML tree as the reader builds it: its keyword, DEF/USE with the name, its
    /// property lines and its child nodes.
    /// </summary>
    public class VRMLNode
    {
        public string Name { get; set; } = "";

        public VRMLNodeType Type { get; set; }

        public VRMLUseType UseType { get; set; } = VRMLUseType.None;

        /// <summary>The DEF/USE name (or a description text).</summary>
        public string Description { get; set; } = "";

        public List<VRMLNodeProperty> Propertys { get; set; } = new List<VRMLNodeProperty>();

        public List<VRMLNode> Nodes { get; set; } = new List<VRMLNode>();

        public override string ToString()
        {
            return $"{Type} {UseType} {Description} ({Propertys.Count} properties, {Nodes.Count} nodes)";
        }
    }

    /// <summary>
    /// One field of a VRML node: its name and values, numbers as float arrays (one per line or
    /// group) and texts as strings.
    /// </summary>
    public class VRMLNodeProperty
    {
        public string Name { get; set; } = "";

        public VRMLPropType Type { get; set; }

        public List<string> PropName { get; set; } = new List<string>();

        public List<float[]> PropData { get; set; } = new List<float[]>();

        /// <summary>All numbers of the field in order.</summary>
        public List<float> Flatten()
        {
            var values = new List<float>();
            foreach (var data in PropData)
                values.AddRange(data);
            return values;
        }

        public override string ToString()
        {
            return $"{Name}: {PropData.Count} data, {PropName.Count} texts";
        }
    }
}
