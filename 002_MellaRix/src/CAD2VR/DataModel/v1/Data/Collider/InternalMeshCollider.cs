/*
 * Collision geometry made of a vertex array and a flat triangle-index array. With OverwriteList,
 * protobuf-net replaces the empty default arrays on read instead of appending to them.
 */
using ProtoBuf;
using CAD2VR.DataModel.v1.Data.Rendered;

namespace CAD2VR.DataModel.v1.Data.Collider
{
    [ProtoContract]
    public class InternalMeshCollider 
    {
        [ProtoMember(1, OverwriteList = true)]
        public InternalVertex[] vertices { get; set; }

        [ProtoMember(2, OverwriteList = true)]
        public int[] tris { get; set; }

        public InternalMeshCollider()
        {
            vertices = new InternalVertex[0];
            tris = new int[0];
        }

        public InternalMeshCollider(InternalVertex[] vertices, int[] tris)
        {
            this.vertices = vertices;
            this.tris = tris;
        }
    }
}
