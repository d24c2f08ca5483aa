/*
 * Wraps a native transform that reports a scale, an origin point and X, Y and Z directions, each
 * read by CheckClass followed by one native call. ToString builds a text form from those five
 * getters. The * operator combines two transforms through the native Multiply routine and returns
 * the result in a new wrapper. The pointer comes from the native init in the parameterless
 * constructor or from a caller, and DisposePointer passes it to the native destroy call.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_Transfo : DtkBaseClass, IDtk_Transfo, IPInvokeWrapper
    {
        #region DllImports
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Transfo_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_Transfo_DESTROY(IntPtr transfo);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double Dtk_Transfo_GetScale(IntPtr transfo);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Transfo_GetOrigin(IntPtr transfo);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Transfo_GetXdir(IntPtr transfo);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Transfo_GetYdir(IntPtr transfo);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Transfo_GetZdir(IntPtr transfo);
        #endregion

        public Dtk_Transfo()
        {
            Pointer = Dtk_Transfo_INIT();
        }

        public Dtk_Transfo(IntPtr intPtr)
        {
            Pointer = intPtr;
        }

        public double GetScale()
        {
            CheckClass();
            return Dtk_Transfo_GetScale(Pointer);
        }

        public IDtk_Pnt GetOrigin()
        {
            CheckClass();
            return new Dtk_Pnt(Dtk_Transfo_GetOrigin(Pointer));
        }

        public IDtk_Dir GetXdir()
        {
            CheckClass();
            return new Dtk_Dir(Dtk_Transfo_GetXdir(Pointer));
        }

        public IDtk_Dir GetYdir()
        {
            CheckClass();
            return new Dtk_Dir(Dtk_Transfo_GetYdir(Pointer));
        }

        public IDtk_Dir GetZdir()
        {
            CheckClass();
            return new Dtk_Dir(Dtk_Transfo_GetZdir(Pointer));
        }

        protected override void DisposePointer()
        {
            Dtk_Transfo_DESTROY(Pointer);
        }

        public override string ToString()
        {
            // Each getter builds a new wrapper, so the four objects read here are distinct from
            // any obtained earlier.
            IDtk_Pnt origin = GetOrigin();
            IDtk_Dir x = GetXdir();
            IDtk_Dir y = GetYdir();
            IDtk_Dir z = GetZdir();

            // For scale 1, origin at zero and unit axes, this yields "Scale: 1 Origin: (0, 0, 0)
            // X: (1, 0, 0) Y: (0, 1, 0) Z: (0, 0, 1)". double.ToString() follows the current
            // culture, so the decimal separator in non-integer values can vary.
            return "Scale: " + GetScale().ToString() + " Origin: (" + origin.GetCoord(0).ToString() + ", " +
                   origin.GetCoord(1).ToString() + ", " + origin.GetCoord(2).ToString() + ") X: (" +
                   x.GetCoord(0).ToString() + ", " + x.GetCoord(1).ToString() + ", " + x.GetCoord(2).ToString() +
                   ") Y: (" + y.GetCoord(0).ToString() + ", " + y.GetCoord(1).ToString() + ", " +
                   y.GetCoord(2).ToString() + ") Z: (" + z.GetCoord(0).ToString() + ", " + z.GetCoord(1).ToString() +
                   ", " + z.GetCoord(2).ToString() + ")";
        }

        #region Operators
        public static Dtk_Transfo operator *(Dtk_Transfo transfo1, Dtk_Transfo transfo2)
        {
            // Both operands go through CheckClass before their pointers are passed in written
            // order, so a * b calls Dtk_Transfo_Multiply(a, b).
            transfo1.CheckClass(); transfo2.CheckClass();

            return new Dtk_Transfo(Dtk_Transfo_Multiply(transfo1.Pointer, transfo2.Pointer));
        }

        /// <summary>
        /// The import sits inside the Operators region; its position in the class does not affect
        /// how P/Invoke binds it.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Transfo_Multiply(IntPtr transfo1, IntPtr transfo2);
        #endregion
    }
}
