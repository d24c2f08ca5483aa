/*
 * Wraps a native colour record and exposes four integer components plus three flags read from
 * DtkApiWrapper.dll. GetElement is the single path for reading a component: it checks the object
 * and the index range, then calls the native getter, and GetAsArray builds on it. The flag imports
 * marshal their results as one-byte booleans.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_RGB: DtkBaseClass, IDtk_RGB
    {
        #region PInvoke methods
        #pragma warning disable IDE1006 // Naming Styles
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_RGB_INIT();
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void Dtk_RGB_DESTROY(IntPtr rgb);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int Dtk_RGB_GetElement(IntPtr rgb, int index);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        static extern bool Dtk_RGB_HasColor(IntPtr rgb);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        static extern bool Dtk_RGB_HasAlpha(IntPtr rgb);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        static extern bool Dtk_RGB_IsFilled(IntPtr rgb);
        #pragma warning restore IDE1006 // Naming Styles
        #endregion

        public Dtk_RGB()
        {
            Pointer = Dtk_RGB_INIT();
        }


        /// <summary>
        /// Adopts an existing native colour without copying it; DisposePointer later destroys that
        /// same pointer.
        /// </summary>
        public Dtk_RGB(IntPtr rgb)
        {
            Pointer = rgb;
        }

        public int[] GetAsArray()
        {
            // Fills indices 0 to 3 in order, so each entry goes through GetElement's object and
            // range checks and costs one native call, four calls in all.
            int[] arrayRGB = new int[4];
            for (int i = 0; i < 4; i++)
            {
                arrayRGB[i] = GetElement(i);
            }
            return arrayRGB;
        }

        public bool HasColor()
        {
            CheckClass();
            return Dtk_RGB_HasColor(Pointer);
        }

        public bool HasAlpha()
        {
            CheckClass();
            return Dtk_RGB_HasAlpha(Pointer);
        }

        public bool IsFilled()
        {
            CheckClass();
            return Dtk_RGB_IsFilled(Pointer);
        }

        public int GetElement(int index)
        {
            CheckClass();
            // Only 0, 1, 2 and 3 pass; an index of 4 or -1 makes CheckIntParam receive false
            // before the native getter is reached.
            CheckIntParam(0 <= index && index < 4);
            return Dtk_RGB_GetElement(Pointer, index);
        }

        protected override void DisposePointer()
        {
            Dtk_RGB_DESTROY(Pointer);
        }
    }
}
