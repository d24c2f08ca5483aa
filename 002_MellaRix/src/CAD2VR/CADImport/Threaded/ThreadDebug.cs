using System.Collections.Generic;
using UnityEngine;

namespace CAD2VR.CADImport.Threaded
{
    /// <summary>
    /// Used to call UnityEngine.Debug.Log from a thread.
    /// </summary>
    public class ThreadDebug
    {
        private static readonly object _locker = new object();
        private static Queue<object> messages;

        /// <summary>
        /// Each new instance replaces the shared static queue, dropping unprinted messages; create
        /// one before any Log call.
        /// </summary>
        public ThreadDebug()
        {
            messages = new Queue<object>();
        }

        /// <summary>
        /// Call from main thread to print all messages from thread if any.
        /// </summary>
        public void Update()
        {
            var sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            lock (_locker)
            {
                // Stops after about 10 ms per call so a flood of messages cannot stall a frame;
                // the rest print on later calls.
                while (messages.Count > 0 && sw.ElapsedMilliseconds < 10)
                {
                    Debug.Log(messages.Dequeue());
                }
            }
            sw.Stop();
        }

        public static void Log(object message)
        {
            lock (_locker)
            {
                messages.Enqueue(message);
            }
        }
    }
}
