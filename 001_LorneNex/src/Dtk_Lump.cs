/*
 * Wraps a native lump handle and exposes its volumes by index through native calls into
 * DtkApiWrapper. The default constructor asks the native side for a new lump, while the IntPtr
 * constructor adopts an existing handle. In both cases DisposePointer later passes that handle to
 * the native destroy function.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_Lump : DtkBaseClass, IDtk_Lump
    {
        // PInvoke calls
        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Lump_INIT();

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_Lump_DESTROY(IntPtr lump);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_Lump_IsNull(IntPtr lump);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_Lump_GetNumVolumes(IntPtr lump);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Lump_GetVolume(IntPtr lump, int index);

        // Constructors

        public Dtk_Lump()
        {
            Pointer = Dtk_Lump_INIT();
        }

        public Dtk_Lump(IntPtr ptr)
        {
            Pointer = ptr;
        }

        // Methods

        public int GetNumVolumes()
        {
            CheckClass();
            return Dtk_Lump_GetNumVolumes(Pointer);
        }

        public IDtk_Volume GetVolume(int index)
        {
            CheckClass();
            // The upper bound is read through GetNumVolumes, so with 2 volumes only indices 0 and
            // 1 meet the condition given to CheckIntParam.
            CheckIntParam(0 <= index && index < GetNumVolumes());
            // Each call builds a fresh Dtk_Volume around the returned handle.
            return new Dtk_Volume(Dtk_Lump_GetVolume(Pointer, index));
        }

        public override bool IsNull()
        {
            return IsPtrNull(Pointer) || Dtk_Lump_IsNull(Pointer);
        }

        protected override void DisposePointer()
        {
            Dtk_Lump_DESTROY(Pointer);
        }
    }
}
