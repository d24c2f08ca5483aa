/*
 * Wraps one native parameter block from VHACD.dll that configures a decomposition run. The
 * constructor asks the library to create the block. Each property is a thin pair of calls to
 * matching Get and Set exports, guarded by CheckInitialized. Values pass straight through, with no
 * range checks on the managed side, so whatever the native code does with any input applies
 * unchanged. VHACD.Compute reads the public native handle directly to hand the block to the
 * library.
 */
using System;
using System.Runtime.InteropServices;

namespace VHACD_Sharp
{
    public class Parameters : IDisposable
    {
        /// <summary>
        /// Public so that VHACD.Compute can pass it to the native Compute export; zero after
        /// Dispose or after a failed create.
        /// </summary>
        public IntPtr m_pNativeObject;
        private bool _initialized;

        /// <summary>
        /// No EntryPoint is set, so each import binds to the export of the same name, called with
        /// Cdecl.
        /// </summary>
        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static IntPtr Parameters_CREATE();

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void Parameters_DESTROY(IntPtr ptr);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void Parameters_SetConcavity(IntPtr ptr, double concavity);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static double Parameters_GetConcavity(IntPtr ptr);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void Parameters_SetAlpha(IntPtr ptr, double alpha);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static double Parameters_GetAlpha(IntPtr ptr);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void Parameters_SetBeta(IntPtr ptr, double beta);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static double Parameters_GetBeta(IntPtr ptr);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void Parameters_SetMinVolumePerCH(IntPtr ptr, double minVolumePerCH);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static double Parameters_GetMinVolumePerCH(IntPtr ptr);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void Parameters_SetResolution(IntPtr ptr, uint resolution);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static uint Parameters_GetResolution(IntPtr ptr);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void Parameters_SetMaxNumVerticesPerCH(IntPtr ptr, uint maxNumVerticesPerCH);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static uint Parameters_GetMaxNumVerticesPerCH(IntPtr ptr);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void Parameters_SetPlaneDownsampling(IntPtr ptr, uint planeDownsampling);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static uint Parameters_GetPlaneDownsampling(IntPtr ptr);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void Parameters_SetConvexHullDownsampling(IntPtr ptr, uint convexHullDownsampling);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static uint Parameters_GetConvexHullDownsampling(IntPtr ptr);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void Parameters_SetPCA(IntPtr ptr, uint pca);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static uint Parameters_GetPCA(IntPtr ptr);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void Parameters_SetMode(IntPtr ptr, uint mode);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static uint Parameters_GetMode(IntPtr ptr);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void Parameters_SetConvexhullApproximation(IntPtr ptr, uint convexhullApproximation);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static uint Parameters_GetConvexhullApproximation(IntPtr ptr);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void Parameters_SetOclAcceleration(IntPtr ptr, uint oclAcceleration);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static uint Parameters_GetOclAcceleration(IntPtr ptr);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void Parameters_SetMaxConvexHulls(IntPtr ptr, uint maxConvexHulls);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static uint Parameters_GetMaxConvexHulls(IntPtr ptr);

        /// <summary>
        /// A bool parameter or return without MarshalAs is marshalled as a 4-byte Win32 BOOL by
        /// default, so the native side sees 0 or 1 in an int-sized slot.
        /// </summary>
        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static void Parameters_SetProjectHullVertices(IntPtr ptr, bool projectHullVertices);

        [DllImport("VHACD.dll", CallingConvention = CallingConvention.Cdecl)]
        extern static bool Parameters_GetProjectHullVertices(IntPtr ptr);



        // Concavity
        public double Concavity
        {
            // Each read goes to the native block and nothing is cached here, so a value written by
            // other code holding the same public handle shows up at once.
            get
            {
                CheckInitialized();
                return Parameters_GetConcavity(m_pNativeObject);
            }
            // Writes go straight to the native block, with no batching or validation step before
            // Compute.
            set
            {
                CheckInitialized();
                Parameters_SetConcavity(m_pNativeObject, value);
            }
        }

        // Alpha
        public double Alpha
        {
            // Same pass-through pattern as Concavity: a double in, a double out, with no clamping
            // on this side.
            get
            {
                CheckInitialized();
                return Parameters_GetAlpha(m_pNativeObject);
            }
            set
            {
                CheckInitialized();
                Parameters_SetAlpha(m_pNativeObject, value);
            }
        }

        // Beta
        public double Beta
        {
            // Read from the native block on every access, like the other settings.
            get
            {
                CheckInitialized();
                return Parameters_GetBeta(m_pNativeObject);
            }
            set
            {
                CheckInitialized();
                Parameters_SetBeta(m_pNativeObject, value);
            }
        }

        // MinVolumePerCH
        public double MinVolumePerCH
        {
            // The double is forwarded unchanged; negative or NaN input is not rejected on the
            // managed side.
            get
            {
                CheckInitialized();
                return Parameters_GetMinVolumePerCH(m_pNativeObject);
            }
            set
            {
                CheckInitialized();
                Parameters_SetMinVolumePerCH(m_pNativeObject, value);
            }
        }

        // Resolution
        public uint Resolution
        {
            // A uint property cannot carry a negative value from C#, but zero still passes through
            // unchecked.
            get
            {
                CheckInitialized();
                return Parameters_GetResolution(m_pNativeObject);
            }
            set
            {
                CheckInitialized();
                Parameters_SetResolution(m_pNativeObject, value);
            }
        }

        // MaxNumVerticesPerCH
        public uint MaxNumVerticesPerCH
        {
            // Reads the value the native block currently stores rather than a managed copy.
            get
            {
                CheckInitialized();
                return Parameters_GetMaxNumVerticesPerCH(m_pNativeObject);
            }
            set
            {
                CheckInitialized();
                Parameters_SetMaxNumVerticesPerCH(m_pNativeObject, value);
            }
        }

        // PlaneDownsampling
        public uint PlaneDownsampling
        {
            // The uint is handed to the native setter as-is.
            get
            {
                CheckInitialized();
                return Parameters_GetPlaneDownsampling(m_pNativeObject);
            }
            set
            {
                CheckInitialized();
                Parameters_SetPlaneDownsampling(m_pNativeObject, value);
            }
        }

        // ConvexhullDownsampling
        public uint ConvexhullDownsampling
        {
            // The property is spelled ConvexhullDownsampling but calls the ConvexHull-spelled
            // exports, so a search by one spelling misses the other.
            get
            {
                CheckInitialized();
                return Parameters_GetConvexHullDownsampling(m_pNativeObject);
            }
            set
            {
                CheckInitialized();
                Parameters_SetConvexHullDownsampling(m_pNativeObject, value);
            }
        }

        // PCA
        public uint PCA
        {
            // A plain uint pass-through; what each number means is decided by the native library.
            get
            {
                CheckInitialized();
                return Parameters_GetPCA(m_pNativeObject);
            }
            set
            {
                CheckInitialized();
                Parameters_SetPCA(m_pNativeObject, value);
            }
        }

        // Mode
        public uint Mode
        {
            // The uint is passed as-is; which behaviour each number selects is decided by the
            // native library.
            get
            {
                CheckInitialized();
                return Parameters_GetMode(m_pNativeObject);
            }
            set
            {
                CheckInitialized();
                Parameters_SetMode(m_pNativeObject, value);
            }
        }

        // ConvexhullApproximation
        public uint ConvexhullApproximation
        {
            // The property name matches its imports' Convexhull spelling, unlike
            // ConvexhullDownsampling.
            get
            {
                CheckInitialized();
                return Parameters_GetConvexhullApproximation(m_pNativeObject);
            }
            set
            {
                CheckInitialized();
                Parameters_SetConvexhullApproximation(m_pNativeObject, value);
            }
        }

        // OclAcceleration
        public uint OclAcceleration
        {
            // Stored as a uint on the native block; setting it does not call VHACD.OCLInit, which
            // is a separate call.
            get
            {
                CheckInitialized();
                return Parameters_GetOclAcceleration(m_pNativeObject);
            }
            set
            {
                CheckInitialized();
                Parameters_SetOclAcceleration(m_pNativeObject, value);
            }
        }

        // MaxConvexHulls
        public uint MaxConvexHulls
        {
            // Passed as-is; zero is not rejected on this side.
            get
            {
                CheckInitialized();
                return Parameters_GetMaxConvexHulls(m_pNativeObject);
            }
            set
            {
                CheckInitialized();
                Parameters_SetMaxConvexHulls(m_pNativeObject, value);
            }
        }

        // ProjectHullVertices
        public bool ProjectHullVertices
        {
            // The only bool setting, so it relies on the BOOL marshalling of its two imports.
            get
            {
                CheckInitialized();
                return Parameters_GetProjectHullVertices(m_pNativeObject);
            }
            set
            {
                CheckInitialized();
                Parameters_SetProjectHullVertices(m_pNativeObject, value);
            }
        }


        /// <summary>
        /// Guards every property, so a failed create or a disposed block throws a managed Exception
        /// before a zero handle can reach native code.
        /// </summary>
        void CheckInitialized()
        {
            if (!_initialized)
            {
                throw new Exception("Pointer not initialized");
            }
        }

        /// <summary>
        /// _initialized stays false if Parameters_CREATE returns zero, so every later property
        /// access throws.
        /// </summary>
        public Parameters()
        {
            m_pNativeObject = Parameters_CREATE();
            if (m_pNativeObject != IntPtr.Zero)
            {
                _initialized = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Destroys the native block at most once. _initialized is cleared first so that properties
        /// stop working, and the zeroed handle makes later calls skip the destroy.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (m_pNativeObject != IntPtr.Zero)
            {
                _initialized = false;
                Parameters_DESTROY(m_pNativeObject);
                m_pNativeObject = IntPtr.Zero;
            }

            if (bDisposing)
                GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Frees the native block when the object is collected without Dispose; an explicit Dispose
        /// suppresses this.
        /// </summary>
        ~Parameters()
        {
            Dispose(false);
        }
    }
}
