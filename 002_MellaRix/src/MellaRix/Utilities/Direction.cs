/*
 * Converts between Axis and Direction values, the matching unit vectors, component indices and
 * signs. X pairs with RIGHT/LEFT and index 0, Y with UP/DOWN and 1, and Z with FORWARD/BACK and 2.
 * For a value outside these cases, some methods throw ArgumentException and others return a
 * neutral result (zero vector, -1 or +1), as each switch shows.
 */
using System;
using CAD2VR.UnityExport.ObjectScripts;
using UnityEngine;

namespace MellaRix.Utilities
{
    public static class AxisExtensions
    {
        /// <summary>
        /// The returned index selects a component of a Vector3, as in
        /// BoundsExtensions.GetEdgePositions.
        /// </summary>
        public static int GetIndex(this Axis axis)
        {
            return axis switch
            {
                Axis.X => 0,
                Axis.Y => 1,
                Axis.Z => 2,
                _ => throw new ArgumentException("Invalid axis."),
            };
        }

        public static Direction GetPositive(this Axis axis)
        {
            return axis switch
            {
                Axis.X => Direction.RIGHT,
                Axis.Y => Direction.UP,
                Axis.Z => Direction.FORWARD,
                _ => throw new ArgumentException("Invalid axis."),
            };
        }

        public static Direction GetNegative(this Axis axis)
        {
            return axis switch
            {
                Axis.X => Direction.LEFT,
                Axis.Y => Direction.DOWN,
                Axis.Z => Direction.BACK,
                _ => throw new ArgumentException("Invalid axis."),
            };
        }
    }

    public static class DirectionExtensions
    {
        /// <summary>
        /// The result is the signed unit vector for the direction. For an unlisted value it is
        /// Vector3.zero rather than an exception.
        /// </summary>
        public static Vector3 GetDirectionVector(this Direction dir)
        {
            return dir switch
            {
                Direction.UP => Vector3.up,
                Direction.DOWN => Vector3.down,
                Direction.LEFT => Vector3.left,
                Direction.RIGHT => Vector3.right,
                Direction.FORWARD => Vector3.forward,
                Direction.BACK => Vector3.back,
                _ => Vector3.zero,
            };
        }

        /// <summary>
        /// Both directions on an axis map to that axis's positive unit vector. DOWN therefore gives
        /// (0,1,0), which is useful when only the axis matters and the sign does not.
        /// </summary>
        public static Vector3 GetAbsoluteDirectionVector(this Direction dir)
        {
            return dir switch
            {
                Direction.UP => Vector3.up,
                Direction.DOWN => Vector3.up,
                Direction.LEFT => Vector3.right,
                Direction.RIGHT => Vector3.right,
                Direction.FORWARD => Vector3.forward,
                Direction.BACK => Vector3.forward,
                _ => Vector3.zero,
            };
        }

        /// <summary>
        /// For an unlisted value this method throws, while GetDirectionVector returns zero.
        /// </summary>
        public static Direction GetInverse(this Direction dir)
        {
            return dir switch
            {
                Direction.UP => Direction.DOWN,
                Direction.DOWN => Direction.UP,
                Direction.LEFT => Direction.RIGHT,
                Direction.RIGHT => Direction.LEFT,
                Direction.FORWARD => Direction.BACK,
                Direction.BACK => Direction.FORWARD,
                _ => throw new ArgumentException("Invalid direction."),
            };
        }

        /// <summary>
        /// This returns the same index as GetAxis().GetIndex(), except that an unlisted value gives
        /// -1 instead of throwing.
        /// </summary>
        public static int GetDirectionIndex(this Direction dir)
        {
            return dir switch
            {
                Direction.LEFT or Direction.RIGHT => 0,
                Direction.UP or Direction.DOWN => 1,
                Direction.FORWARD or Direction.BACK => 2,
                _ => -1,
            };
        }

        /// <summary>
        /// Only DOWN, LEFT and BACK are negative. Every other value, including an unlisted one,
        /// gives +1.
        /// </summary>
        public static int Sign(this Direction direction)
        {
            return direction switch
            {
                Direction.DOWN or Direction.LEFT or Direction.BACK => -1,
                _ => 1,
            };
        }

        public static Axis GetAxis(this Direction dir)
        {
            return dir switch
            {
                Direction.LEFT or Direction.RIGHT => Axis.X,
                Direction.UP or Direction.DOWN => Axis.Y,
                Direction.FORWARD or Direction.BACK => Axis.Z,
                _ => throw new ArgumentException("Invalid direction."),
            };
        }
    }
}
