using CAD2VR.DataModel.Data.Collider;
using MellaRix;
using ProtoBuf;
using System.Collections.Generic;

namespace CAD2VR.DataModel.Data.Rendered
{    
    /// <summary>
    /// Represents a 3D geometry.
    /// </summary>
    [ProtoContract()]
    public class InternalMesh : IData
    {

        /// <summary>
        /// The vertices of the meshheld by this list are unique.They are not being shared by different faces.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        public InternalVector3[] Vertices { get; set; }

        /// <summary>
        /// A list containing the indices that make up the faces of mesh. Triangles are represented as 3 indexes.<br></br>
        /// All three values are next to each other.<br></br> 
        /// Indexes can be shared with multiple triangles.<br></br>
        /// Hence, one index can be contained multiple times in the triangle array.
        /// </summary>
        [ProtoMember(3, OverwriteList = true)]
        public int[] Triangles { get; set; }

        /// <summary>
        /// The normal and UV arrays are expected to line up with Vertices by index. The version
        /// converter only fills them when their lengths match the vertex count.
        /// </summary>
        [ProtoMember(4, OverwriteList = true)]
        public InternalVector3[] Normals { get; set; }

        [ProtoMember(5, OverwriteList = true)]
        public InternalVector2[] UVs { get; set; }

        [ProtoMember(6)]
        public bool IsSolid { get; set; }

        [ProtoMember(7)]
        public InternalColor Color { get; set; }

        [ProtoMember(8)]
        public InternalTexture Texture { get; set; }

        /// <summary>
        /// List of colliders that represent the meshes physical bounderies.
        /// </summary>
        [ProtoMember(9)]
        public List<InternalMeshCollider> Colliders { get; set; }

        /// <summary>
        /// Field numbers 2 and 11 are not used; keep all the numbers as they are for saved files.
        /// </summary>
        [ProtoMember(10)]
        public int AssemblyID { get; set; }

        [ProtoMember(12)]
        public InternalDataState DataState { get; set; }

        /// <summary>
        /// Only Colliders is set here. The geometry arrays, Color and Texture stay null until they
        /// are assigned or deserialized.
        /// </summary>
        public InternalMesh()
        {
            this.Colliders = new List<InternalMeshCollider>();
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
    }
}
