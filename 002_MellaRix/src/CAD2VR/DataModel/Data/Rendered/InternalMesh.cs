using CAD2VR.DataModel.Data.Collider;
using MellaRix;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace CAD2VR.DataModel.Data.Rendered
{    
    /// <summary>
    /// Represents a 3D geometry.
    /// Binary contract for one rendered mesh; tag numbers, not declaration order, fix the wire
    /// layout, so existing tags must keep their numbers.
    /// </summary>
    [ProtoContract()]
    public class InternalMesh : IData
    {

        /// <summary>
        /// The vertices of the meshheld by this list are unique.They are not being shared by different faces.
        /// OverwriteList makes deserialization replace the constructor's empty array instead of
        /// appending to it.
        /// </summary>
        [ProtoMember(2, OverwriteList = true)]
        [XmlIgnore]
        public InternalVector3[] Vertices { get; set; }

        /// <summary>
        /// A list containing the indices that make up the faces of mesh. Triangles are represented as 3 indexes.<br></br>
        /// All three values are next to each other.<br></br> 
        /// Indexes can be shared with multiple triangles.<br></br>
        /// Hence, one index can be contained multiple times in the triangle array.
        /// </summary>
        [ProtoMember(3, OverwriteList = true)]
        [XmlIgnore]
        public int[] Triangles { get; set; }

        /// <summary>
        /// The normal and UV arrays are expected to line up with Vertices by index. The version
        /// converter only fills them when their lengths match the vertex count.
        /// </summary>
        [ProtoMember(7, OverwriteList = true)]
        [XmlIgnore]
        public InternalVector3[] Normals { get; set; }

        [ProtoMember(8, OverwriteList = true)]
        public InternalVector2[] UVs { get; set; }

        /// <summary>
        /// DefaultValue(true) lets protobuf-net skip writing true, so the constructor must also set
        /// true or a missing field would read back as false.
        /// </summary>
        [ProtoMember(5)]
        [DefaultValue(true)]
        public bool IsSolid { get; set; }

        [ProtoMember(4, OverwriteList = true)]
        public InternalColor Color { get; set; }

        [ProtoMember(9)]
        public InternalTexture Texture { get; set; }

        /// <summary>
        /// List of colliders that represent the meshes physical bounderies.
        /// </summary>
        [ProtoMember(6, OverwriteList = true)]
        public List<InternalMeshCollider> Colliders { get; set; }

        /// <summary>
        /// Field numbers 10 and 11 are not used; keep all the numbers as they are for saved files
        /// (1 to 9 as in the v2 layout, which VersionConverter2To3 reads).
        /// </summary>
        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        [ProtoMember(12)]
        public InternalDataState DataState { get; set; }

        /// <summary>
        /// Parameterless constructor used by the serializers; it leaves arrays empty rather than
        /// null and Texture null.
        /// </summary>
        public InternalMesh()
        {
            Vertices = new InternalVector3[0];
            Triangles = new int[0];
            Color = new InternalColor();
            IsSolid = true;
            Colliders = new List<InternalMeshCollider>();
            Normals = new InternalVector3[0];
            UVs = new InternalVector2[0];
            Texture = null;
        }

        /// <summary>
        /// This constructor does not create Colliders, so that list stays null.
        /// </summary>
        public InternalMesh(InternalVector3[] vertices, int[] triangles, InternalVector3[] normals, InternalVector2[] uvs, bool isSolid, InternalColor color, InternalTexture texture)
        {
            this.Vertices = vertices;
            this.Triangles = triangles;
            this.Normals = normals;
            this.UVs = uvs;
            this.IsSolid = isSolid;
            this.Color = color;
            this.Texture = texture;
        }

        /// <summary>
        /// Stores the given references as they are, with no null checks or copies.
        /// </summary>
        public InternalMesh(int assemblyId, InternalVector3[] vertices, int[] tris, InternalVector3[] normals, InternalVector2[] uvs, InternalColor color, InternalTexture texture,
            bool isSolid, List<InternalMeshCollider> colliders)
        {
            AssemblyID = assemblyId;
            Vertices = vertices;
            Triangles = tris;
            Color = color;
            IsSolid = isSolid;
            Colliders = colliders;
            Normals = normals;
            UVs = uvs;
            Texture = texture;
        }
    }
}
