using UnityEngine;

namespace MellaRix
{
    /// <summary>
    /// A class that offers several kind of useful mesh operations
    /// </summary>
    public static class MeshUtility
    {
        /// <summary>
        /// Flips a mesh
        /// </summary>
        /// <param name="mesh">The mesh to flip</param>
        public static void FlipMesh(ref Mesh mesh)
        {
            Vector3[] normals = mesh.normals;
            int[] triangles = mesh.triangles;

            // Swapping the last two indices of each triangle reverses its winding, so faces render
            // from the other side. Normals are negated to keep lighting consistent.
            for (int i = 2; i < triangles.Length; i += 3)
            {
                var temp = triangles[i];
                triangles[i] = triangles[i - 1];
                triangles[i - 1] = temp;
            }

            for (int i = 0; i < normals.Length; i++)
            {
                normals[i] = -normals[i];
            }

            // Unity's mesh arrays are copies, so the edited arrays must be assigned back.
            mesh.triangles = triangles;
            mesh.normals = normals;
        }
    }
}
