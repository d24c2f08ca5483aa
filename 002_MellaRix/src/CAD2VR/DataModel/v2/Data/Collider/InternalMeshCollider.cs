using CAD2VR.DataModel.v2.Data.Rendered;
using ProtoBuf;

namespace CAD2VR.DataModel.v2.Data.Collider
{
    /// <summary>
    /// A simple triangle mesh with position vectors and triangles assigned to construct a single triangle mesh
    /// </summary>
    [ProtoContract]
    public class InternalMeshCollider
    {


        /// <summary>
        /// Positions of the vertices in the three dimensions
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        public InternalVector3[] Vertices { get; set; }
        /// <summary>
        /// Array to connect the vertices to triangles by grouping them in threes
        /// </summary>
        [ProtoMember(2, OverwriteList = true)]
        public int[] Triangles { get; set; }

        /// <summary>
        /// The default is an empty collider, with no vertices and no triangles.
        /// </summary>
        public InternalMeshCollider()
        {
            Vertices = new InternalVector3[0];
            Triangles = new int[0];
        }

        /// <summary>
        /// Stores the passed arrays without copying. Triangle indices refer to the Vertices array,
        /// three per triangle.
        /// </summary>
        public InternalMeshCollider(InternalVector3[] vertices, int[] tris)
        {
            Vertices = vertices;
            Triangles = tris;
        }

    }
}
