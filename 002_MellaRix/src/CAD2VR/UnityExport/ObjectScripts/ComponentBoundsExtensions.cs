/*
 * Computes a bounding box for a component in its own local space. It takes the bounds of each mesh
 * under the component, re-expresses each in the component's coordinates, merges them, and wraps
 * the result in an OrientedBoundingBox tied to that component.
 */
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using System.Collections.Generic;

namespace CAD2VR.UnityExport.ObjectScripts
{
    public static class ComponentBoundsExtensions
    {
        /// <summary>
        /// A shared scratch list that each call refills, so no new list is allocated per query.
        /// </summary>
        private static List<MeshFilter> _meshFilters = new List<MeshFilter>();

        public static OrientedBoundingBox GetOrientedBounds(this ComponentScript target)
        {
            target.GetComponentsInChildren(_meshFilters);
            // With no meshes the result is a zero-size box at the component's local origin.
            if (_meshFilters.Count == 0)
                return new OrientedBoundingBox(target, new Bounds());

            var resultBounds = new Bounds();
            for (var i = 0; i < _meshFilters.Count; i++)
            {
                if (_meshFilters[i].sharedMesh == null)
                    continue;
                var tmpBounds = TransformBounds(_meshFilters[i].transform, target.transform, _meshFilters[i].sharedMesh.bounds);
                if (i == 0)
                    resultBounds = tmpBounds;
                else
                    resultBounds.Encapsulate(tmpBounds);
            }

            return new OrientedBoundingBox(target, resultBounds);
        }

        /// <summary>
        /// Maps a mesh's local bounds into the target's space. The centre is carried through world
        /// space, and each of the three half-axis vectors is transformed the same way; summing
        /// their absolute components gives the extents of an axis-aligned box that encloses the
        /// rotated one. Example: extents (1,0,0) under a 45° turn about z become the target-space
        /// vector (0.707,0.707,0), so the new extents are (0.707,0.707,0).
        /// </summary>
        private static Bounds TransformBounds(Transform source, Transform target, Bounds localBounds)
        {
            // Transform local bounds to world space.
            var worldCenter = source.TransformPoint(localBounds.center);

            // Transform world space bounds to target local space.
            var localCenter = target.InverseTransformPoint(worldCenter);
            var localExtents = localBounds.extents;
            var worldRight = source.TransformVector(localExtents.x, 0, 0);
            var worldUp = source.TransformVector(0, localExtents.y, 0);
            var worldForward = source.TransformVector(0, 0, localExtents.z);
            var localRight = target.InverseTransformVector(worldRight);
            var localUp = target.InverseTransformVector(worldUp);
            var localForward = target.InverseTransformVector(worldForward);

            // Get extents (half size) of new bounds.
            localExtents.x = Mathf.Abs(localRight.x) + Mathf.Abs(localUp.x) + Mathf.Abs(localForward.x);
            localExtents.y = Mathf.Abs(localRight.y) + Mathf.Abs(localUp.y) + Mathf.Abs(localForward.y);
            localExtents.z = Mathf.Abs(localRight.z) + Mathf.Abs(localUp.z) + Mathf.Abs(localForward.z);

            return new Bounds(
                center: localCenter,
                size: localExtents * 2f
            );
        }
    }
}
