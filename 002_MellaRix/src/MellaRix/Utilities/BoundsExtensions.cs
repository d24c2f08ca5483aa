/*
 * Computes positions on an oriented bounding box from its local Bounds and its component's
 * transform: the centre of a face, one of the eight corners, and the four edge midpoints that run
 * parallel to a given axis. Face and edge results can be returned in the box's local space or
 * converted to world space through the component transform. The corner method always works in
 * world space. Axis indices come from AxisExtensions.GetIndex.
 */
using System;
using CAD2VR.UnityExport.ObjectScripts;
using UnityEngine;

namespace MellaRix.Utilities
{
    public static class BoundsExtensions
    {
        /// <summary>
        /// The result is the centre of a box face: the centre offset by the half extent along one
        /// axis. In World space the centre and the offset are both transformed, so the face turns
        /// and scales with the component.
        /// </summary>
        public static Vector3 GetFacePosition(this OrientedBoundingBox obb, Direction direction, Space space = Space.World)
        {
            var extents = obb.Bounds.extents;
            var center = obb.Bounds.center;
            // In Local space the centre is used unchanged, so the result stays in the same local
            // frame as Bounds.
            var worldCenter = space == Space.World ? obb.Component.transform.TransformPoint(center) : center;

            // An unlisted direction gives a zero offset, so the call returns the box centre.
            var relativeOffset = direction switch
            {
                Direction.UP => new Vector3(0f, extents.y, 0f),
                Direction.DOWN => new Vector3(0f, -extents.y, 0f),
                Direction.LEFT => new Vector3(-extents.x, 0f, 0f),
                Direction.RIGHT => new Vector3(extents.x, 0f, 0f),
                Direction.FORWARD => new Vector3(0f, 0f, extents.z),
                Direction.BACK => new Vector3(0f, 0f, -extents.z),
                _ => Vector3.zero
            };
            // TransformVector applies the component's rotation and scale to the offset but not its
            // position, which the centre already carries.
            return worldCenter + (space == Space.World ? obb.Component.transform.TransformVector(relativeOffset) : relativeOffset);
        }

        /// <summary>
        /// Corner offsets are the extents scaled by lossyScale and added along world axes, so the
        /// component's rotation is not applied to them as it is in GetFacePosition.
        /// </summary>
        public static Vector3 GetPoint(this OrientedBoundingBox obb, BoundsPoints point)
        {
            var scale = Vector3.Scale(obb.Bounds.extents, obb.Component.transform.lossyScale);
            var worldCenter = obb.Component.transform.TransformPoint(obb.Bounds.center);

            return point switch
            {
                BoundsPoints.XpYpZp => worldCenter + scale,
                BoundsPoints.XpYnZp => worldCenter + new Vector3(scale.x, -scale.y, scale.z),
                BoundsPoints.XpYnZn => worldCenter + new Vector3(scale.x, -scale.y, -scale.z),
                BoundsPoints.XpYpZn => worldCenter + new Vector3(scale.x, scale.y, -scale.z),
                BoundsPoints.XnYpZp => worldCenter + new Vector3(-scale.x, scale.y, scale.z),
                BoundsPoints.XnYnZp => worldCenter + new Vector3(-scale.x, -scale.y, scale.z),
                BoundsPoints.XnYnZn => worldCenter - scale,
                BoundsPoints.XnYpZn => worldCenter + new Vector3(-scale.x, scale.y, -scale.z),
                _ => worldCenter,
            };
        }

        public static void GetEdgePositions(this OrientedBoundingBox obb, Axis axis, out Vector3 e1, out Vector3 e2, out Vector3 e3, out Vector3 e4, Space space = Space.World)
        {
            // unpack variables
            var extents = obb.Bounds.extents;
            var center = obb.Bounds.center;

            // i and j are the two axes other than the given one, taken cyclically. For Axis.Y,
            // index 1 gives i = 2 (Z) and j = 0 (X).
            var i = (axis.GetIndex() + 1) % 3;
            var j = (i + 1) % 3;

            // Each point keeps the centre's coordinate on the given axis and takes a ± extent on
            // the other two, which gives the midpoints of the four box edges parallel to that
            // axis.
            e1 = center;
            e1[i] += extents[i];
            e1[j] += extents[j];
            e2 = center;
            e2[i] += extents[i];
            e2[j] -= extents[j];
            e3 = center;
            e3[i] -= extents[i];
            e3[j] += extents[j];
            e4 = center;
            e4[i] -= extents[i];
            e4[j] -= extents[j];

            if (space.Equals(Space.World))
            {
                e1 = obb.Component.transform.TransformPoint(e1);
                e2 = obb.Component.transform.TransformPoint(e2);
                e3 = obb.Component.transform.TransformPoint(e3);
                e4 = obb.Component.transform.TransformPoint(e4);
            }
        }
    }
}
