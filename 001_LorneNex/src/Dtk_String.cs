/*
 * Wraps a native string object and converts between it and managed strings. Text goes in through
 * SetValue as UTF-16 and comes out through GetValue as UTF-16 or through c_string as ANSI. Other
 * wrappers in this document create a Dtk_String around a returned handle, read it with GetValue
 * and then dispose it. The implicit conversions let a Dtk_String stand where a string is expected,
 * and the reverse.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_String : DtkBaseClass, IDtk_String
    {

        #region PInvoke methods
        #pragma warning disable IDE1006 // Naming Styles
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_String_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        static extern void Dtk_String_SetValue(IntPtr _string, string val);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        static extern bool Dtk_String_IsNull(IntPtr _string);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_String_Destroy(IntPtr _string);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_String_CustomDestroy(IntPtr _string);


        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern IntPtr Dtk_String_c_string(IntPtr _string);


        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        static extern IntPtr Dtk_String_GetValue(IntPtr _string);
        #pragma warning restore IDE1006 // Naming Styles
        #endregion

        public Dtk_String()
        {
            Pointer = Dtk_String_INIT();
        }

        public Dtk_String(IntPtr pointer)
        {
            Pointer = pointer;
        }

        public void SetValue(string val)
        {
            // Only a zero pointer is refused here, not a native object reported as null, so
            // GetValue can use this method to give such an object a value.
            Check(Pointer != IntPtr.Zero);
            Dtk_String_SetValue(Pointer, val);
        }

        public string GetValue()
        {
            // A live pointer whose native string reports null is first set to the empty string, so
            // the native read below works on an empty value instead of a null one.
            if( IsNull() && Pointer != IntPtr.Zero)
            {
                SetValue("");
            }
            CheckClass();
            return Marshal.PtrToStringUni(Dtk_String_GetValue(Pointer));
        }

        public string c_string()
        {
            CheckClass();
            return Marshal.PtrToStringAnsi(Dtk_String_c_string(Pointer));
        }

        public override bool IsNull()
        {
            return base.IsNull() || Dtk_String_IsNull(Pointer);
        }

        protected override void DisposePointer()
        {
            Dtk_String_Destroy(Pointer);
        }

        public override string ToString()
        {
            return GetValue();
        }

        public static implicit operator string(Dtk_String str)
        {
            return str.GetValue();
        }

        public static implicit operator Dtk_String(string str)
        {
            // Each conversion allocates a new native string. The returned wrapper owns it, and the
            // receiver is responsible for disposing it.
            Dtk_String res = new Dtk_String();
            res.SetValue(str);
            return res;
        }
    }
}
