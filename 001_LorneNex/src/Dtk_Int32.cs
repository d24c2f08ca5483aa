/*
 * Wraps a native 32-bit integer cell with get and set access. Dtk_LayerInfosSet creates temporary
 * instances, passes their pointer to native calls that report a default layer or filter index, and
 * then reads the value back with GetValue.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_Int32 : DtkBaseClass, IDtk_Int32
    {
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Int32_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_Int32_DESTROY(IntPtr ptr);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_Int32_SetValue(IntPtr ptr, int value);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_Int32_GetValue(IntPtr ptr);

        #region ctor
        public Dtk_Int32()
        {
            this.Pointer = Dtk_Int32_INIT();
        }

        public Dtk_Int32(IntPtr ptr)
        {
            this.Pointer = ptr;
        }
        #endregion ctor

        /// <summary>
        /// The base check runs before the value is written into the native cell.
        /// </summary>
        public void SetValue(int value)
        {
            base.CheckClass();
            Dtk_Int32_SetValue(this.Pointer, value);
        }

        public int GetValue()
        {
            // Reads whatever the native cell currently holds, which may be a value written by a
            // native call that received this object's pointer.
            base.CheckClass();
            return Dtk_Int32_GetValue(this.Pointer);
        }

        protected override void DisposePointer()
        {
            Dtk_Int32_DESTROY(this.Pointer);
        }
    }
}
