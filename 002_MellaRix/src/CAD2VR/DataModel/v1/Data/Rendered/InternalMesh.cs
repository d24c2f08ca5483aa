/*
 * Renderable mesh data for the v1 model, serialized by protobuf-net: vertices, a flat
 * triangle-index array, an integer color, a solid flag and colliders. InternalVertex holds one
 * position of three floats.
 */
using CAD2VR.DataModel.v1.Data.Collider;
using ProtoBuf;
using System.Collections.Generic;

namespace CAD2VR.DataModel.v1.Data.Rendered
{
    [ProtoContract]
    public class InternalMesh : MellaRix.IData
    {
        [ProtoMember(1)]
        public int AssemblyID { get; set; }

        [ProtoMember(2, OverwriteList = true)]
        public InternalVertex[] vertices { get; set; }

        [ProtoMember(3, OverwriteList = true)]
        public int[] tris { get; set; }

        [ProtoMember(4, OverwriteList = true)]
        public int[] color { get; set; }

        /// <summary>
        /// As with the other true-defaulted flags, only false is written, and the constructor's
        /// true covers an absent field.
        /// </summary>
        [ProtoMember(5)]
        [System.ComponentModel.DefaultValue(true)]
        public bool isSolid { get; set; }

        /// <summary>
        /// This member is a public field rather than a property, but protobuf-net still serializes
        /// it as member 6 and replaces the list on read.
        /// </summary>
        [ProtoMember(6, OverwriteList = true)]
        public List<InternalMeshCollider> colliders;


        public InternalMesh()
        {
            vertices = new InternalVertex[0];
            tris = new int[0];
            // The default color has three components, all zero.
            color = new int[3];
            isSolid = true;
            colliders = new List<InternalMeshCollider>();
        }

        /// <summary>
        /// The arrays and collider list are stored by reference, so the caller and this mesh share
        /// them.
        /// </summary>
        public InternalMesh(int assemblyId, InternalVertex[] vertices, int[] tris, int[] color, bool isSolid, List<InternalMeshCollider> colliders)
        {
            AssemblyID = assemblyId;
            this.vertices = vertices;
            this.tris = tris;
            this.color = color;
            this.isSolid = isSolid;
            this.colliders = colliders;
        }

    }

    [ProtoContract]
    public class InternalVertex
    {
        [ProtoMember(1, OverwriteList = true)]
        public float[] position { get; set; }

        /// <summary>
        /// Both constructors allocate exactly three floats. On read, OverwriteList replaces that
        /// array, so its length then follows the stored data.
        /// </summary>
        public InternalVertex()
        {
            position = new float[3];
        }

        public InternalVertex(float x, float y, float z)
        {
            position = new float[3];
            position[0] = x;
            position[1] = y;
            position[2] = z;
        }
    }
}
