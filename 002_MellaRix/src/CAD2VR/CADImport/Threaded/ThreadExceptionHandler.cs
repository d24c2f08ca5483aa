/*
 * Worker threads hand exceptions to the static Enqueue, and Update logs at most one per call. The
 * queue is static and created by the constructor, so an instance must exist before Enqueue is
 * called, and each new instance drops any pending exceptions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CAD2VR.CADImport.Threaded
{
    public class ThreadExceptionHandler
    {
        private static readonly object _locker = new object();
        private static Queue<Exception> exceptions;

        public ThreadExceptionHandler()
        {
            exceptions = new Queue<Exception>();
        }

        public void Update()
        {
            lock (_locker)
            {
                if (exceptions.Count > 0)
                {
                    Debug.LogException(exceptions.Dequeue());
                }
            }
        }

        public static void Enqueue(Exception ex)
        {
            lock (_locker)
            {
                exceptions.Enqueue(ex);
            }
        }
    }
}
