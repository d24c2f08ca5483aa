using System.Collections.Generic;
using System.ComponentModel;
using CAD2VR.DataModel.v2.Data.Collider;
using MellaRix;
using ProtoBuf;

namespace CAD2VR.DataModel.v2.Data.Rendered
{
    /// <summary>
    /// Mesh of a node in the scenegraph
    /// </summary>
    [ProtoContract]
    public class InternalMesh : IData
    {


        /// <summary>
        /// Positions of the vertices
        /// </summary>
        [ProtoMember(2, OverwriteList = true)]
        public InternalVector3[] Vertices { get; set; }

        /// <summary>
        /// Vertices belonging to a triangle (grouped in threes)
        /// </summary>
        [ProtoMember(3, OverwriteList = true)]
        public int[] Triangles{ get; set; }

        /// <summary>
        /// Normals where "smoothed" data is unavailable
        /// </summary>
        [ProtoMember(7, OverwriteList = true)]
        public InternalVector3[] Normals { get; set; }

        /// <summary>
        /// UVs where "smoothed" data is unavailable
        /// </summary>
        [ProtoMember(8, OverwriteList = true)]
        public InternalVector2[] UVs { get; set; }

        /// <summary>
        /// Color of the mesh if no texture provided (will be visible in wireframe mode)
        /// </summary>
        [ProtoMember(4, OverwriteList = true)]
        public InternalColor Color { get; set; }

        /// <summary>
        /// Show the mesh in solid form?
        /// </summary>
        [ProtoMember(5), DefaultValue(true)]
        public bool IsSolid { get; set; }

        /// <summary>
        /// Simple triangle collider for grabbing
        /// </summary>
        [ProtoMember(6, OverwriteList = true)]
        public List<InternalMeshCollider> Colliders { get; set; }

        /// <summary>
        /// Texture to be applied to the mesh
        /// </summary>
        [ProtoMember(9)]
        public InternalTexture Texture { get; set; }

        /// <summary>
        /// Assembly ID of the mesh if it was imported (-1 if it originated in this class)
        /// </summary>
        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        /// <summary>
        /// IsSolid is true here to match DefaultValue(true): with that default, protobuf-net does
        /// not write a true value, and a reader relies on the default to get it back.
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
        /// Stores every argument as given, without copying. Null arrays or a null collider list
        /// stay null.
        /// </summary>
        public InternalMesh(int assemblyId, InternalVector3[] vertices, int[] tris, InternalVector3[] normals, InternalVector2[] uvs, InternalColor color, InternalTexture texture, bool isSolid, List<InternalMeshCollider> colliders)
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
