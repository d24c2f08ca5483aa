using CAD2VR.DataModel.Data.Collider;
using MellaRix;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace CAD2VR.DataModel.Data.Rendered
{
    /// <summary>
    /// Binary contract for one rendered mesh; tag numbers, not declaration order, fix the wire
    /// layout, so existing tags must keep their numbers.
    /// </summary>
    [ProtoContract]
    public class InternalMesh : IData
    {
        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        /// <summary>
        /// OverwriteList makes deserialization replace the constructor's empty array instead of
        /// appending to it.
        /// </summary>
        [ProtoMember(2, OverwriteList = true)]
        [XmlIgnore]
        public InternalVector3[] Vertices { get; set; } 

        [ProtoMember(3, OverwriteList = true)]
        [XmlIgnore]
        public int[] Triangles { get; set; }

        [ProtoMember(7, OverwriteList = true)]
        [XmlIgnore]
        public InternalVector3[] Normals { get; set; }

        [ProtoMember(8, OverwriteList = true)]
        public InternalVector2[] UVs { get; set; }

        [ProtoMember(4, OverwriteList = true)]
        public InternalColor Color { get; set; }

        /// <summary>
        /// DefaultValue(true) lets protobuf-net skip writing true, so the constructor must also set
        /// true or a missing field would read back as false.
        /// </summary>
        [ProtoMember(5)]
        [DefaultValue(true)]
        public bool IsSolid { get; set; }

        [ProtoMember(6, OverwriteList = true)]
        public List<InternalMeshCollider> Colliders { get; set; }

        [ProtoMember(9)]
        public InternalTexture Texture { get; set; }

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
