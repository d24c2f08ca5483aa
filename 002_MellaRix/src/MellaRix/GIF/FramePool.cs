/*
 * Keeps a separate stack of reusable pixel buffers for each thread. Get hands out a pooled buffer
 * or allocates a new one of GIFRecorder.WIDTH × GIFRecorder.HEIGHT pixels. Recycle returns a
 * buffer to the calling thread's stack, and DisposeAll frees every buffer that thread holds.
 */
using System.Collections.Generic;
using Unity.Collections;
using UnityEngine;

namespace MellaRix.GIF
{
    public class FramePool
    {
        /// <summary>
        /// With ThreadStatic, the field initializer runs only for the first thread that touches the
        /// class, and other threads see null. The lazy null checks in Get and Recycle create their
        /// stacks, and a buffer recycled on one thread can't be taken from another.
        /// </summary>
        [System.ThreadStatic]
        private static Stack<NativeArray<Color32>> _pool = new Stack<NativeArray<Color32>>();

        public static NativeArray<Color32> Get()
        {
            if (_pool == null)
            {
                _pool = new Stack<NativeArray<Color32>>();
            }

            NativeArray<Color32> frameBuffer;

            if (_pool.Count > 0)
            {
                frameBuffer = _pool.Pop();
            }
            else
            {
                // Persistent memory stays until it is disposed, for example by DisposeAll. Because
                // the memory is uninitialized, a fresh buffer holds undefined pixels until the
                // caller writes all of them.
                frameBuffer = new NativeArray<Color32>(GIFRecorder.WIDTH * GIFRecorder.HEIGHT, Allocator.Persistent, NativeArrayOptions.UninitializedMemory);
            }

            return frameBuffer;
        }

        public static void Recycle(NativeArray<Color32> frameBuffer)
        {
            if (_pool == null)
            {
                _pool = new Stack<NativeArray<Color32>>();
            }

            _pool.Push(frameBuffer);
        }

        public static void DisposeAll()
        {
            while (_pool != null && _pool.Count > 0)
            {
                _pool.Pop().Dispose();
            }
        }
    }
}
