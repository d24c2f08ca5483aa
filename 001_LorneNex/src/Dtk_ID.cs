/*
 * Wraps a native ID object whose value is read as an unsigned 32-bit integer. Dtk_LayerInfosSet
 * creates a temporary instance as the out-slot for a layer ID.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_ID : DtkBaseClass, IDtk_ID
    {
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_ID_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_ID_DESTROY(IntPtr id);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint Dtk_ID_GetValue(IntPtr id);

        public Dtk_ID()
        {
            Pointer = Dtk_ID_INIT();
        }

        public Dtk_ID(IntPtr intPtr)
        {
            Pointer = intPtr;
        }

        /// <summary>
        /// Returns uint, so an ID that is cast to int could turn negative.
        /// </summary>
        public uint GetValue()
        {
            CheckClass();
            return Dtk_ID_GetValue(Pointer);
        }

        protected override void DisposePointer()
        {
            Dtk_ID_DESTROY(Pointer);
        }
    }
}
