/*
 * Exposes a native tessellation library to managed code as static pass-through calls.
 * InitTesselation takes a path and a tolerance, and SetLinear, SetAngular and SetRatio each
 * forward a single double value. BodyToMeshes, ShellToMesh and FaceToMesh hand the native pointers
 * of wrapper objects to the conversion routines. The class has no fields, so the managed side
 * keeps no state between these calls. The three conversions route the native status through
 * Dtk_ErrorStatus.Check instead of returning it, while InitTesselation hands its int result
 * straight back to the caller.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public static class Dtk_TesselationKernel
    {
        #region DLLImports
        /// <summary>
        /// With no CharSet set on this import, the path string is marshalled by the default rule
        /// for P/Invoke, which is CharSet.Ansi.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_TesselationKernel_InitTesselation(String path, double tolerance);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_TesselationKernel_EndTesselation();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DtkErrorStatus Dtk_TesselationKernel_BodyToMeshes(IntPtr body, IntPtr meshes, IntPtr solids);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DtkErrorStatus Dtk_TesselationKernel_ShellToMesh(IntPtr shell, IntPtr mesh, IntPtr solid);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern DtkErrorStatus Dtk_TesselationKernel_FaceToMesh(IntPtr face, IntPtr mesh);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_TesselationKernel_SetLinear(double value);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_TesselationKernel_SetAngular(double value);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_TesselationKernel_SetRatio(double value);
        #endregion


        /// <summary>
        /// The int result is not checked here; callers receive the native value as it is.
        /// </summary>
        public static int InitTesselation(String path, double tolerance)
        {
            return Dtk_TesselationKernel_InitTesselation(path, tolerance);
        }

        public static void EndTesselation()
        {
            Dtk_TesselationKernel_EndTesselation();
        }

        public static void SetLinear(double value)
        {
            Dtk_TesselationKernel_SetLinear(value);
        }

        public static void SetAngular(double value)
        {
            Dtk_TesselationKernel_SetAngular(value);
        }

        public static void SetRatio(double value)
        {
            Dtk_TesselationKernel_SetRatio(value);
        }

        /// <summary>
        /// Each of the three wrappers goes through CheckClass before any Pointer is read, and the
        /// native status is passed to Dtk_ErrorStatus.Check rather than returned.
        /// </summary>
        public static void BodyToMeshes(ref IDtk_Body body, ref IDtk_Tab<IDtk_Mesh> meshes, ref IDtk_Tab<IDtk_Int32> solid)
        {
            body.CheckClass(); meshes.CheckClass(); solid.CheckClass();

            Dtk_ErrorStatus.Check(Dtk_TesselationKernel_BodyToMeshes(body.Pointer, meshes.Pointer, solid.Pointer));
        }

        public static void ShellToMesh(ref IDtk_Shell shell, ref IDtk_Mesh mesh, ref IDtk_Int32 solid)
        {
            shell.CheckClass(); 

            Dtk_ErrorStatus.Check(Dtk_TesselationKernel_ShellToMesh(shell.Pointer, mesh.Pointer, solid.Pointer));
        }

        public static void FaceToMesh(ref IDtk_Face face, ref IDtk_Mesh mesh)
        {
            face.CheckClass(); 

            Dtk_ErrorStatus.Check(Dtk_TesselationKernel_FaceToMesh(face.Pointer, mesh.Pointer));
        }
    }
}
