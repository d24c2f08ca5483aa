/*
 * Serializable collision mesh for protobuf-net, holding a vertex array and an int array of
 * triangle data. XmlIgnore keeps both arrays out of XML output.
 */
using CAD2VR.DataModel.Data.Rendered;
using ProtoBuf;
using System.Xml.Serialization;

namespace CAD2VR.DataModel.Data.Collider
{
    [ProtoContract]
    public class InternalMeshCollider
    {
        [ProtoMember(1, OverwriteList = true)]
        [XmlIgnore]
        public InternalVector3[] Vertices { get; set; } 

        [ProtoMember(2, OverwriteList = true)]
        [XmlIgnore]
        public int[] Triangles { get; set; } 

        public InternalMeshCollider()
        {
            Vertices = new InternalVector3[0];
            Triangles = new int[0];
        }

        /// <summary>
        /// Stores the given arrays by reference, so later edits to them show through in the
        /// collider.
        /// </summary>
        public InternalMeshCollider(InternalVector3[] vertices, int[] tris)
        {
            Vertices = vertices;
            Triangles = tris;
        }
    }
}
