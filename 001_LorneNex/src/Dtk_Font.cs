/*
 * Wraps a native font handle. Its name is fetched as a native string object that is read into a
 * managed string and then released.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_Font : DtkBaseClass, IDtk_Font
    {
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Font_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_Font_DESTROY(IntPtr ptr);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_Font_IsNull(IntPtr ptr);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Font_Name(IntPtr ptr);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_Font_FontType(IntPtr ptr);

        #region ctor
        public Dtk_Font()
        {
            this.Pointer = Dtk_Font_INIT();
        }

        public Dtk_Font(IntPtr ptr)
        {
            this.Pointer = ptr;
        }

        #endregion ctor

        public string Name()
        {
            // The base check runs before Pointer is handed to native code.
            base.CheckClass();
            string res;
            // The using block disposes the temporary Dtk_String once its value has been copied
            // into res, so the returned managed string outlives the native string wrapper.
            using (var tmp = new Dtk_String(Dtk_Font_Name(this.Pointer)))
                res = tmp.GetValue();
            return res;
        }

        public override bool IsNull()
        {
            // Pointer is tested on the managed side first, so the native IsNull never receives a
            // null handle.
            return IsPtrNull(this.Pointer) || Dtk_Font_IsNull(this.Pointer);
        }

        protected override void DisposePointer()
        {
            Dtk_Font_DESTROY(this.Pointer);
        }
    }
}
