/*
 * Holds the convex-decomposition settings and turns them into a new V-HACD Parameters object on
 * each call. Integer settings are raised to their minimums before the unsigned casts, booleans
 * become 1 or 0 flags, and OpenCL acceleration is always off.
 */
using MellaRix;
using UnityEngine;
using VHACD_Sharp;

namespace CAD2VR.VHACD
{
    /// <summary>
    /// Scene settings of the convex decomposition of colliders; each computation gets its own
    /// native parameter object built from them.
    /// </summary>
    public class VHACDParameters : Singleton<VHACDParameters>
    {
        /// <summary>
        /// Values below 1 are sent as 1.
        /// </summary>
        [Tooltip("Upper limit of convex hulls per mesh.")]
        public int maxConvexHulls = 32;
        /// <summary>
        /// Values below 10000 are sent as 10000, so 5000 becomes 10000.
        /// </summary>
        [Tooltip("Voxels used in the decomposition.")]
        public int resolution = 100000;
        [Tooltip("Largest allowed concavity.")]
        public double concavity = 0.0025;
        /// <summary>
        /// Both downsampling values are raised to at least 1.
        /// </summary>
        public int planeDownsampling = 4;
        public int convexhullDownsampling = 4;
        [Tooltip("Bias toward clipping along symmetry planes.")]
        public double alpha = 0.05;
        [Tooltip("Bias toward clipping along revolution axes.")]
        public double beta = 0.05;
        /// <summary>
        /// Sent as 1 when true and 0 when false.
        /// </summary>
        public bool pca;
        /// <summary>
        /// Clamped into 0 to 1, so 2 is sent as 1 and -1 as 0.
        /// </summary>
        [Tooltip("0: voxel based, 1: tetrahedron based.")]
        public int mode;
        /// <summary>
        /// Values below 4 are sent as 4.
        /// </summary>
        public int maxNumVerticesPerCH = 64;
        public double minVolumePerCH = 0.0001;
        public bool convexhullApproximation = true;
        public bool projectHullVertices = true;

        /// <summary>A new native parameter object with these settings (OpenCL off).</summary>
        public Parameters GetParametersObject()
        {
            // Each integer is clamped before its cast to uint, so a negative setting cannot wrap
            // to a huge unsigned value. The double settings pass through unchanged.
            return new Parameters
            {
                MaxConvexHulls = (uint)Mathf.Max(1, maxConvexHulls),
                Resolution = (uint)Mathf.Max(10000, resolution),
                Concavity = concavity,
                PlaneDownsampling = (uint)Mathf.Max(1, planeDownsampling),
                ConvexhullDownsampling = (uint)Mathf.Max(1, convexhullDownsampling),
                Alpha = alpha,
                Beta = beta,
                PCA = pca ? 1u : 0u,
                Mode = (uint)Mathf.Clamp(mode, 0, 1),
                MaxNumVerticesPerCH = (uint)Mathf.Max(4, maxNumVerticesPerCH),
                MinVolumePerCH = minVolumePerCH,
                ConvexhullApproximation = convexhullApproximation ? 1u : 0u,
                OclAcceleration = 0u,
                ProjectHullVertices = projectHullVertices
            };
        }
    }
}
