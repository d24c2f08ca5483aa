/*
 * Holds a frame's ID, time and Color32 pixel buffer, with equality and hashing that depend only on
 * the ID.
 */
using UnityEngine;
using Unity.Collections;
namespace MellaRix.GIF {
    public struct Frame
    {
        public int FrameID;
        public float FrameTime;
        public NativeArray<Color32> FrameBuffer;

        public Frame(int frameID, float frameTime, NativeArray<Color32> frameBuffer)
        {
            FrameID = frameID;
            FrameTime = frameTime;
            FrameBuffer = frameBuffer;
        }
        /// <summary>
        /// Frames with the same ID are equal even when their times or buffers differ.
        /// </summary>
        public static bool operator ==(Frame a, Frame b)
        {
            return (a.FrameID == b.FrameID);
        }

        public static bool operator !=(Frame a, Frame b)
        {
            return !(a==b);
        }

        /// <summary>
        /// Hashes only the ID to stay consistent with ==.
        /// </summary>
        public override int GetHashCode()
        {
            return FrameID.GetHashCode();
        }

        public override bool Equals(object other)
        {
            // Null or any non-Frame object compares unequal.
            if (!(other is Frame)){
                return false;
            }
            return (this == (Frame) other);
        }
    }
}
