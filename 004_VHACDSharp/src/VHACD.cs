/*
 * Drives one native VHACD decomposition through VHACD.dll. A caller creates the instance and
 * passes Compute a float mesh with explicit counts plus a Parameters block. It then reads the
 * results by asking for the hull count and wrapping each hull pointer, fetched by index, in a
 * ConvexHull. The optional OCL calls pass an OclData handle obtained from GetProgram back into
 * OCLInit. Dispose calls the native Release once and then blocks further calls through
 * CheckInitialized.
 */
using System;
using System.Runtime.InteropServices;

namespace VHACD_Sharp
{
    public class VHACD : IDisposable
    {
        private IntPtr m_pNativeObject;
        private bool _initialized;

        /// <summary>
        /// EntryPoint maps each VHACD_-prefixed extern to an unprefixed export such as Compute,
        /// which keeps these externs from clashing with the public methods.
        /// </summary>
        [DllImport("VHACD.dll", EntryPoint = "CreateVHACD", CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr VHACD_CreateVHACD();

        [DllImport("VHACD.dll", EntryPoint = "Cancel", CallingConvention = CallingConvention.Cdecl)]
        extern static void VHACD_Cancel(IntPtr ptr);

        /// <summary>
        /// SetLastError makes the runtime save the native last-error value after the call, readable
        /// through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("VHACD.dll", EntryPoint = "Compute", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
        extern static bool VHACD_Compute(IntPtr ptr, float[] points, uint countPoints, uint[] triangles, uint countTriangles, IntPtr parameters);

        [DllImport("VHACD.dll", EntryPoint = "GetNConvexHulls", CallingConvention = CallingConvention.Cdecl)]
        extern static uint VHACD_GetNConvexHulls(IntPtr ptr);

        [DllImport("VHACD.dll", EntryPoint = "GetConvexHull", CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr VHACD_GetConvexHull(IntPtr ptr, uint index);

        [DllImport("VHACD.dll", EntryPoint = "Clean", CallingConvention = CallingConvention.Cdecl)]
        extern static void VHACD_Clean(IntPtr ptr);

        [DllImport("VHACD.dll", EntryPoint = "Release", CallingConvention = CallingConvention.Cdecl)]
        extern static void VHACD_Release(IntPtr ptr);

        [DllImport("VHACD.dll", EntryPoint = "ComputeCenterOfMass", CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr VHACD_ComputeCenterOfMass(IntPtr ptr);

        [DllImport("VHACD.dll", EntryPoint = "OCLInit", CallingConvention = CallingConvention.Cdecl)]
        extern static bool VHACD_OCLInit(IntPtr ptr, IntPtr oclDevice);

        [DllImport("VHACD.dll", EntryPoint = "OCLInit_Program", CallingConvention = CallingConvention.Cdecl)]
        extern static bool OCLInit_Program(IntPtr ptr, IntPtr oclData);

        /// <summary>
        /// This extern differs from the public GetProgram only by its IntPtr parameter, so the two
        /// are overloads of each other.
        /// </summary>
        [DllImport("VHACD.dll", EntryPoint = "GetProgram", CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr GetProgram(IntPtr ptr);

        [DllImport("VHACD.dll", EntryPoint = "OCLRelease", CallingConvention = CallingConvention.Cdecl)]
        extern static bool VHACD_OCLRelease(IntPtr ptr);

        /// <summary>
        /// Static, so one lock is shared by every VHACD instance; only OCLRelease takes it, so
        /// release calls from different instances run one at a time.
        /// </summary>
        static readonly object _lock = new object();

        void CheckInitialized()
        {
            if (!_initialized)
            {
                throw new Exception("Pointer not initialized");
            }
        }

        public VHACD()
        {
            m_pNativeObject = VHACD_CreateVHACD();
            _initialized = m_pNativeObject != IntPtr.Zero;
        }


        /// <summary>
        /// Returns false without touching native code or checking initialization.
        /// </summary>
        public bool OCLInit()
        {
            return false;
        }
        public bool OCLInit(OclData oclData)
        {
            CheckInitialized();

            // A null oclData throws NullReferenceException here, before any native call.
            return OCLInit_Program(m_pNativeObject, oclData.m_pNativeObject);
        }


        public OclData GetProgram()
        {
            CheckInitialized();

            // OclData only stores the pointer and has no Dispose, so nothing on the managed side
            // releases it.
            return new OclData(GetProgram(m_pNativeObject));
        }

        public bool OCLRelease()
        {
            lock (_lock)
            {
                CheckInitialized();

                return VHACD_OCLRelease(m_pNativeObject);
            }
        }

        public bool Compute(float[] points, uint countPoints, uint[] triangles, uint countTriangles, Parameters parameters)
        {
            CheckInitialized();

            // The counts travel separately from the arrays; a null parameters argument throws
            // NullReferenceException before the native call.
            return VHACD_Compute(m_pNativeObject, points, countPoints, triangles, countTriangles, parameters.m_pNativeObject);
        }

        public void Cancel()
        {
            CheckInitialized();
            VHACD_Cancel(m_pNativeObject);
        }

        public uint GetNConvexHulls()
        {
            CheckInitialized();

            return VHACD_GetNConvexHulls(m_pNativeObject);
        }

        public ConvexHull GetConvexHull(uint index)
        {
            CheckInitialized();

            // Each call builds a new wrapper, so two calls with one index give two ConvexHull
            // objects over one native hull; a zero pointer yields a wrapper whose accessors throw.
            return new ConvexHull(VHACD_GetConvexHull(m_pNativeObject, index));
        }

        public void Clean()
        {
            CheckInitialized();
            VHACD_Clean(m_pNativeObject);
        }

        public double[] ComputeCenterOfMass()
        {
            CheckInitialized();

            int arraySize = 3;
            IntPtr ptrToUnmanagedArray = VHACD_ComputeCenterOfMass(m_pNativeObject);

            double[] managedArray = new double[arraySize];
            // Copies exactly three doubles from the returned pointer into a new array.
            Marshal.Copy(ptrToUnmanagedArray, managedArray, 0, arraySize);

            return managedArray;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Calls native Release at most once; bDisposing only controls whether finalization is
        /// suppressed.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (m_pNativeObject != IntPtr.Zero)
            {
                _initialized = false;
                VHACD_Release(m_pNativeObject);
                m_pNativeObject = IntPtr.Zero;
            }

            if (bDisposing)
                GC.SuppressFinalize(this);
        }

        ~VHACD()
        {
            Dispose(false);
        }
    }
}
