using System.Collections.Generic;

namespace CAD2VR.FBXImport
{
    /// <summary>
    /// The mesh data of an FBX "Geometry" object: the flat coordinate lists as in the file
    /// (a polygon's last vertex index is stored as -(index) - 1) and the per-polygon materials.
    /// </summary>
    public class GeometryProperties : PropertiesBase
    {
        public string Type;

        public List<double> Vertices { get; set; } = new List<double>();

        public List<int> PolygonVertexIndex { get; set; } = new List<int>();

        public List<int> Edges { get; set; } = new List<int>();

        public List<double> Normals { get; set; } = new List<double>();

        public List<double> UV { get; set; } = new List<double>();

        public List<int> UVIndex { get; set; } = new List<int>();

        /// <summary>Ids of the materials of the model that uses the geometry, in its child order.</summary>
        public List<long> MaterialsID { get; set; } = new List<long>();

        /// <summary>Per polygon: the index into <see cref="MaterialsID"/>.</summary>
        public List<int> MaterialsMeshID { get; set; } = new List<int>();

        public int GeometryVersion { get; set; }

        public GeometryProperties(string name, long id, string type)
        {
            Name = name;
            ID = id;
            Type = type;
        }

        public override string ToString()
        {
            return $"GeometryProperties {ID};{Name};{Type};v={Vertices?.Count / 3};p={PolygonVertexIndex?.Count}";
        }
    }

    /// <summary>
    /// One FBX connection: its kind ("OO" object to object, "OP" object to property), the child
    /// and the parent id, and the property name of "OP" links.
    /// </summary>
    public class ConnectionsProperties
    {
        public string Name { get; set; }

        public long ChildrenID { get; set; }

        public long ParentID { get; set; }

        public string Comment { get; set; }

        public string Comment2 { get; set; }

        public ConnectionsProperties(string name, long childrenID, long parentID, string comment = "", string comment2 = "")
        {
            Name = name ?? "";
            ChildrenID = childrenID;
            ParentID = parentID;
            Comment = comment ?? "";
            Comment2 = comment2 ?? "";
        }

        public override string ToString()
        {
            return $"ConnectionsProperties {Name};{ChildrenID}->{ParentID};{Comment};{Comment2}";
        }
    }
}
