using System;
using CAD2VR.DataModel.Data.Collider;
using CAD2VR.DataModel.Data.Rendered;
using UnityEngine;
using VHACD_Sharp;

namespace CAD2VR.VHACD
{
    /// <summary>
    /// Convex decomposition of one mesh with the native V-HACD library: turns a Unity mesh into
    /// convex hulls stored as <see cref="InternalMeshCollider"/>s. The native object is created on
    /// the first computation and kept for the next ones until <see cref="Dispose"/>.
    /// </summary>
    public class VHACDComputer : IDisposable
    {
        private readonly object _lock = new object();
        private VHACD_Sharp.VHACD _vhacd;

        /// <summary>
        /// Decomposes the mesh (vertices and triangle indices, in mesh space) into convex hulls.
        /// An empty array is returned when the library found none or the run was cancelled.
        /// </summary>
        public InternalMeshCollider[] Compute(Vector3[] vertices, int[] triangles, Parameters parameters)
        {
            var points = new float[vertices.Length * 3];
            for (var i = 0; i < vertices.Length; i++)
            {
                points[i * 3] = vertices[i].x;
                points[i * 3 + 1] = vertices[i].y;
                points[i * 3 + 2] = vertices[i].z;
            }

            var indices = new uint[triangles.Length - triangles.Length % 3];
            for (var i = 0; i < indices.Length; i++)
                indices[i] = (uint)triangles[i];

            VHACD_Sharp.VHACD vhacd;
            lock (_lock)
            {
                if (_vhacd == null)
                    _vhacd = new VHACD_Sharp.VHACD();
                vhacd = _vhacd;
            }

            // A cancelled or failed run gives no hulls.
            if (!vhacd.Compute(points, (uint)vertices.Length, indices, (uint)(indices.Length / 3), parameters))
                return Array.Empty<InternalMeshCollider>();

            var count = vhacd.GetNConvexHulls();
            var result = new InternalMeshCollider[count];
            for (uint h = 0; h < count; h++)
            {
                using (var hull = vhacd.GetConvexHull(h))
                {
                    var hullPoints = hull.Points;
                    var hullVertices = new InternalVector3[hullPoints.Length / 3];
                    for (var i = 0; i < hullVertices.Length; i++)
                        hullVertices[i] = new InternalVector3((float)hullPoints[i * 3], (float)hullPoints[i * 3 + 1], (float)hullPoints[i * 3 + 2]);

                    var hullTriangles = hull.Triangles;
                    var tris = new int[hullTriangles.Length];
                    for (var i = 0; i < tris.Length; i++)
                        tris[i] = (int)hullTriangles[i];

                    result[h] = new InternalMeshCollider(hullVertices, tris);
                }
            }

            return result;
        }

        /// <summary>Frees the hulls of the last computation.</summary>
        public void Clean()
        {
            lock (_lock)
            {
                _vhacd?.Clean();
            }
        }

        /// <summary>Asks a running computation to stop (may be called from another thread).</summary>
        public void Cancel()
        {
            VHACD_Sharp.VHACD vhacd;
            lock (_lock)
            {
                vhacd = _vhacd;
            }
            vhacd?.Cancel();
        }

        public void Dispose()
        {
            lock (_lock)
            {
                _vhacd?.Dispose();
                _vhacd = null;
            }
        }
    }
}
