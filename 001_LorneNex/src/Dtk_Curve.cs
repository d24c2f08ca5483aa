using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    /// <include file='../doc/Dtk_Curve.xml' path='Dtk/Dtk_Curve[@name="Dtk_Curve()"]/*'/>
    public class Dtk_Curve: DtkBaseClass, IDtk_Curve
    {
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Curve_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void Dtk_Curve_DESTROY(IntPtr ptr);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool Dtk_Curve_IsNull(IntPtr ptr);

        /// <summary>
        /// The tolerance is passed through unchecked; any limits on its value are enforced only on
        /// the native side.
        /// </summary>
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Curve_ToPolyline(IntPtr ptr, double tolerance);

        /// <include file='../doc/Dtk_Curve.xml' path='Dtk/Dtk_Curve[@name="Dtk_Curve()"]/*'/>
        public Dtk_Curve() { Pointer = Dtk_Curve_INIT(); }

        /// <include file='../doc/Dtk_Curve.xml' path='Dtk/Dtk_Curve[@name="Dtk_Curve(IntPtr p)"]/*'/>
        public Dtk_Curve(IntPtr ptr) { Pointer = ptr; }

        /// <include file='../doc/Dtk_Curve.xml' path='Dtk/Dtk_Curve[@name="IsNull()"]/*'/>
        public override bool IsNull()
        {
            return IsPtrNull(this.Pointer) || Dtk_Curve_IsNull(this.Pointer);
        }

        /// <include file='../doc/Dtk_Curve.xml' path='Dtk/Dtk_Curve[@name="ToPolyline"]/*'/>
        public IDtk_Polyline ToPolyline(double tolerance)
        {
            CheckClass();
            // The resulting polyline is a separate wrapper, and the caller should dispose it apart
            // from this curve.
            return new Dtk_Polyline(Dtk_Curve_ToPolyline(Pointer, tolerance));
        }

        /// <summary>
        /// <para>Deletes the current object.</para>
        /// <para>Call This method when the instance has been created.</para>
        /// <para>If the object is directly obtained from the topology provided by
        /// <link linkend="apiDmod">DMOD API</link>, there is no need to call this method.</para>
        /// </summary>
        protected override void DisposePointer()
        {
            Dtk_Curve_DESTROY(this.Pointer);
        }

    }
}
