/*
 * Wraps a native volume made of shells. GetNumShells reports the count, and GetShell returns each
 * shell as a new Dtk_Shell wrapper around the native pointer. Every call runs CheckClass before
 * passing Pointer to the Cdecl functions. The volume is released through DisposePointer.
 */
using System;
using System.Runtime.InteropServices;

using LorneNex;

namespace LorneNex
{
    public class Dtk_Volume : DtkBaseClass, IDtk_Volume
    {
        #region DLLImports
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Volume_INIT();
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_Volume_DESTROY(IntPtr volume);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_Volume_IsNull(IntPtr volume);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_Volume_GetNumShells(IntPtr volume);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Volume_GetShell(IntPtr volume, int index);
        #endregion
        #region Constructor
        public Dtk_Volume()
        {
            Pointer = Dtk_Volume_INIT();
        }
        /// <summary>
        /// Adopts an existing native pointer without init. DisposePointer passes this same pointer
        /// to Dtk_Volume_DESTROY.
        /// </summary>
        public Dtk_Volume(IntPtr ptr)
        {
            Pointer = ptr;
        }
        #endregion
        #region Methods
        public int GetNumShells()
        {
            CheckClass();
            return Dtk_Volume_GetNumShells(this.Pointer);
        }
        /// <summary>
        /// The index must lie between 0 and GetNumShells() minus 1, checked against a fresh native
        /// count. With 2 shells, only 0 and 1 pass.
        /// </summary>
        public IDtk_Shell GetShell(int index)
        {
            CheckClass();
            CheckIntParam(0 <= index && index < GetNumShells());
            return new Dtk_Shell(Dtk_Volume_GetShell(this.Pointer, index));
        }

        /// <summary>
        /// The pointer check comes first, so Dtk_Volume_IsNull runs only when IsPtrNull returns
        /// false.
        /// </summary>
        public override bool IsNull()
        {
            return IsPtrNull(this.Pointer) || Dtk_Volume_IsNull(this.Pointer);
        }

        protected override void DisposePointer()
        {
            Dtk_Volume_DESTROY(this.Pointer);
        }
        #endregion
    }
}
