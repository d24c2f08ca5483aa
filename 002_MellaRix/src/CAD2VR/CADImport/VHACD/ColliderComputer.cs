/*
 * Runs a VHACD convex decomposition as a RoutineThread. The caller fills inVertices, inTriangles
 * and inParameters, starts the thread, and reads outColliders afterwards. OnFinished cleans the
 * computer, Reset prepares the object for another mesh, and Abort, WaitForAbort and Dispose cancel
 * a running computation.
 */
using CAD2VR.CADImport.Threaded;
using CAD2VR.DataModel.Data.Collider;
using CAD2VR.VHACD;
using System;
using System.Collections;
using System.Threading;
using UnityEngine;
using VHACD_Sharp;

namespace CAD2VR.CADImport.VHACD
{
    public class ColliderComputer : RoutineThread, IDisposable
    {
        public Vector3[] inVertices;
        public int[] inTriangles;
        public Parameters inParameters;

        private VHACDComputer _vhacd = new VHACDComputer();
        private bool _isAborting = false;
        private bool _isDisposing = false;

        // mutex to wait, not really needed now, because we use Join
        private static readonly object _lock = new object();
        public InternalMeshCollider[] outColliders;

        public override void Start(MonoBehaviour observer)
        {
            // The abort flag is cleared on every start so that a reused instance does not carry
            // over an earlier abort.
            _isAborting = false;
            base.Start(observer);
        }

        public override IEnumerator StartAndWait()
        {
            _isAborting = false;
            yield return base.StartAndWait();
        }

        protected override void ThreadFunction()
        {
            if (inVertices == null)
                throw new ArgumentNullException(nameof(inVertices));
            if (inTriangles == null)
                throw new ArgumentNullException(nameof(inTriangles));
            if (inParameters == null)
                throw new ArgumentNullException(nameof(inParameters));

            // The lock is static, so across all instances only one Compute runs at a time.
            lock (_lock)
            {
                outColliders = _vhacd.Compute(inVertices, inTriangles, inParameters);
            }
        }

        protected override void OnFinished()
        {
            base.OnFinished();
            _vhacd.Clean();
            // When Dispose has set the flag, the computer is released here once the computation
            // finishes.
            if (_isDisposing)
                _vhacd.Dispose();
        }

        public void Reset()
        {
            // inParameters is kept, so a reused instance needs only new vertices and triangles.
            IsDone = false;

            inVertices = null;
            inTriangles = null;

            outColliders = null;

            ExceptionThrown = null;
        }

        public IEnumerator WaitForAbort()
        {
            // Abort blocks in Join, so it runs on its own thread while this coroutine yields each
            // frame until that thread ends.
            Thread abortThread = new Thread(Abort);
            abortThread.Start();
            while (abortThread.IsAlive)
            {
                yield return null;
            }
        }

        public override void Abort()
        {
            // Does nothing unless the worker thread is running; Cancel asks VHACD to stop before
            // the base abort, and Join then blocks until the thread has ended.
            if (_thread != null && _thread.IsAlive)
            {
                _isAborting = true;
                _vhacd.Cancel();
                base.Abort();
                _thread.Join();
            }
        }

        #region Dispose

#pragma warning disable CA1065 // Nicht aus dem finally-Block auslösen

        public virtual void Dispose()
        {
            // _isAborting is reset so that the check below shows whether Abort actually ran.
            _isDisposing = true;
            _isAborting = false;
            if (_thread != null && _thread.IsAlive)
                Abort();

            // 2nd check if thread is already finished and didn't call Dispose because of the flag
            if (!_isAborting)
                _vhacd.Dispose();
        }

#pragma warning restore CA1065 // Nicht aus dem finally-Block auslösen

        #endregion
    }
}
