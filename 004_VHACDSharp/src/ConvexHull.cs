/*
 * Wraps one native convex hull object from VHACD.dll in managed properties. Every accessor first
 * calls CheckInitialized and then passes the stored native pointer to a matching export. The array
 * getters copy native buffers into new managed arrays, sized from the native counts. An instance
 * comes either from the default constructor, which asks the library to create a hull, or from a
 * pointer handed in, as VHACD.GetConvexHull does. Dispose or the finalizer destroys the native
 * object once and zeroes the pointer, after which every accessor throws.
 */
using System;
using System.Runtime.InteropServices;

namespace VHACD_Sharp
{
    public class ConvexHull : IDisposable
    {
        /// <summary>
        /// Native handle passed as the first argument to every import; zero means creation failed
        /// or the object was disposed.
        /// </summary>
        private IntPtr m_pNativeObject;
        private bool _initialized;

        /// <summary>
        /// No EntryPoint is set, so each import binds to the export of the same name, called with
        /// Cdecl.
        /// </summary>
        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr ConvexHull_CREATE();

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void ConvexHull_DESTROY(IntPtr ptr);

        /// <summary>
        /// The array is marshalled as a pointer to its doubles and carries no length; the point
        /// count is held separately through ConvexHull_SetNPoints.
        /// </summary>
        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void ConvexHull_SetPoints(IntPtr ptr, double[] points);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr ConvexHull_GetPoints(IntPtr ptr);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void ConvexHull_SetTriangles(IntPtr ptr, uint[] triangles);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr ConvexHull_GetTriangles(IntPtr ptr);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void ConvexHull_SetNPoints(IntPtr ptr, uint NPoints);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static uint ConvexHull_GetNPoints(IntPtr ptr);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void ConvexHull_SetNTriangles(IntPtr ptr, uint NTriangles);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static uint ConvexHull_GetNTriangles(IntPtr ptr);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void ConvexHull_SetVolume(IntPtr ptr, double Volume);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static double ConvexHull_GetVolume(IntPtr ptr);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr ConvexHull_GetCenter(IntPtr ptr);





        public double[] Points
        {
            get
            {
                CheckInitialized();

                // Three doubles per point, so NPoints 4 gives 12 values; Convert.ToInt32 throws
                // OverflowException for a count above int.MaxValue.
                int arraySize = 3 * Convert.ToInt32(ConvexHull_GetNPoints(m_pNativeObject));
                IntPtr ptrToUnmanagedArray = ConvexHull_GetPoints(m_pNativeObject);

                double[] managedArray = new double[arraySize];
                // Copies out of native memory, so later writes to the returned array do not reach
                // the hull.
                Marshal.Copy(ptrToUnmanagedArray, managedArray, 0, arraySize);

                return managedArray;
            }
            set
            {
                CheckInitialized();

                // Setting points leaves NPoints unchanged, and the getter still sizes its copy
                // from the native count.
                ConvexHull_SetPoints(m_pNativeObject, value);
            }
        }

        public uint[] Triangles
        {
            get
            {
                CheckInitialized();

                // Three vertex indices per triangle, so NTriangles 2 gives 6 indices.
                int arraySize = 3 * Convert.ToInt32(ConvexHull_GetNTriangles(m_pNativeObject));
                IntPtr ptrToUnmanagedArray = ConvexHull_GetTriangles(m_pNativeObject);

                int[] unmanagedArray = new int[arraySize];
                // Marshal.Copy has no uint overload, so the indices are read as int and cast back;
                // in an unchecked context the cast keeps the bits, so values above int.MaxValue
                // come back unchanged.
                Marshal.Copy(ptrToUnmanagedArray, unmanagedArray, 0, arraySize);

                uint[] managedArray = new uint[arraySize];

                for (int i = 0; i < arraySize; i++)
                {
                    managedArray[i] = (uint)unmanagedArray[i]; // Converting to uint
                }

                return managedArray;
            }
            set
            {
                CheckInitialized();

                ConvexHull_SetTriangles(m_pNativeObject, value);
            }
        }

        public uint NPoints
        {
            get
            {
                CheckInitialized();
                return ConvexHull_GetNPoints(m_pNativeObject);
            }
            set
            {
                CheckInitialized();
                ConvexHull_SetNPoints(m_pNativeObject, value);
            }
        }

        public uint NTriangles
        {
            get
            {
                CheckInitialized();
                return ConvexHull_GetNTriangles(m_pNativeObject);
            }
            set
            {
                CheckInitialized();
                ConvexHull_SetNTriangles(m_pNativeObject, value);
            }
        }

        public double Volume
        {
            get
            {
                CheckInitialized();
                return ConvexHull_GetVolume(m_pNativeObject);
            }
            set
            {
                CheckInitialized();
                ConvexHull_SetVolume(m_pNativeObject, value);
            }
        }

        /// <summary>
        /// Read-only; copies a fixed three doubles from the native center pointer and queries no
        /// count.
        /// </summary>
        public double[] Center
        {
            get
            {
                CheckInitialized();

                int arraySize = 3;
                IntPtr ptrToUnmanagedArray = ConvexHull_GetCenter(m_pNativeObject);

                double[] managedArray = new double[arraySize];
                Marshal.Copy(ptrToUnmanagedArray, managedArray, 0, arraySize);

                return managedArray;
            }
        }


        public ConvexHull()
        {
            m_pNativeObject = ConvexHull_CREATE();
            _initialized = m_pNativeObject != IntPtr.Zero;
        }
        /// <summary>
        /// Wraps an existing native pointer; Dispose and the finalizer pass it to
        /// ConvexHull_DESTROY just as they do for a created one.
        /// </summary>
        public ConvexHull(IntPtr ptr)
        {
            m_pNativeObject = ptr;
            _initialized = m_pNativeObject != IntPtr.Zero;
        }

        /// <summary>
        /// Throws a plain Exception when the handle was zero at construction or Dispose has already
        /// run.
        /// </summary>
        void CheckInitialized()
        {
            if (!_initialized)
            {
                throw new Exception("Pointer not initialized");
            }
        }


        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Clearing _initialized before the destroy call and zeroing the handle afterwards makes
        /// repeat calls a no-op; bDisposing only decides whether finalization is suppressed.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (m_pNativeObject != IntPtr.Zero)
            {
                _initialized = false;
                ConvexHull_DESTROY(m_pNativeObject);
                m_pNativeObject = IntPtr.Zero;
            }

            if (bDisposing)
                GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs only when Dispose was never called, because explicit disposal suppresses
        /// finalization.
        /// </summary>
        ~ConvexHull()
        {
            Dispose(false);
        }
    }
}
