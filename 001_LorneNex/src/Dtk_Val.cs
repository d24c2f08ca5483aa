/*
 * Wraps a native variant value held behind Pointer. Each constructor creates it through the native
 * init for one payload kind, and the getters read it back through matching native calls. Every
 * getter, and every constructor that takes a wrapper argument, runs CheckClass before the raw
 * pointer crosses the Cdecl boundary. A string read copies the text into a managed string and
 * disposes the temporary Dtk_String wrapper. RGB, point, direction and int-array reads come back
 * as new wrapper objects around the returned pointers. The native value is destroyed through the
 * DisposePointer override.
 */
using LorneNex.Helper;
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_Val : DtkBaseClass, IDtk_Val
    {
        #region DLLImports
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Val_INIT();
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Val_INIT_int(int val);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Val_INIT_char(char val);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Val_INIT_double(double val);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Val_INIT_string(IntPtr valPtr);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Val_INIT_rgb(IntPtr valPtr);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Val_INIT_pnt(IntPtr valPtr);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Val_INIT_dir(IntPtr valPtr);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Val_INIT_uuid(IntPtr valPtr);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Val_INIT_tab_int(IntPtr valPtr);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_Val_DESTROY(IntPtr val);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_Val_IsNull(IntPtr val);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_Val_GetInt(IntPtr val);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern char Dtk_Val_GetChar(IntPtr val);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern double Dtk_Val_GetDouble(IntPtr val);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Val_GetString(IntPtr val);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Val_GetRgb(IntPtr val);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Val_GetPnt(IntPtr val);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Val_GetDir(IntPtr val);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Val_GetUuid(IntPtr val);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Val_GetIntArray(IntPtr val);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_Val_GetValType(IntPtr val);
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a native value through the init call that takes no payload.
        /// </summary>
        public Dtk_Val()
        {
            Pointer = Dtk_Val_INIT();
        }
        /// <summary>
        /// Adopts an existing native pointer as is, with no init call. The DisposePointer override
        /// would pass this same pointer to Dtk_Val_DESTROY, so hand in only a pointer this wrapper
        /// may destroy.
        /// </summary>
        public Dtk_Val(IntPtr ptr)
        {
            Pointer = ptr;
        }

        public Dtk_Val(int val)
        {
            Pointer = Dtk_Val_INIT_int(val);
        }

        public Dtk_Val(char val)
        {
            Pointer = Dtk_Val_INIT_char(val);
        }

        public Dtk_Val(double val)
        {
            Pointer = Dtk_Val_INIT_double(val);
        }

        /// <summary>
        /// The argument's own CheckClass runs before its Pointer is read and passed to the native
        /// init. The RGB, point, direction and int-array constructors keep the same order.
        /// </summary>
        public Dtk_Val(IDtk_String val)
        {
            val.CheckClass();
            Pointer = Dtk_Val_INIT_string(val.Pointer);
        }

        public Dtk_Val(IDtk_RGB val)
        {
            val.CheckClass();
            Pointer = Dtk_Val_INIT_rgb(val.Pointer);
        }

        public Dtk_Val(IDtk_Pnt val)
        {
            val.CheckClass();
            Pointer = Dtk_Val_INIT_pnt(val.Pointer);
        }

        public Dtk_Val(IDtk_Dir val)
        {
            val.CheckClass();
            Pointer = Dtk_Val_INIT_dir(val.Pointer);
        }

        public Dtk_Val(IDtk_Tab<IDtk_Int32> val)
        {
            val.CheckClass();
            Pointer = Dtk_Val_INIT_tab_int(val.Pointer);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the native type code as a plain int; no managed enum or mapping is applied here.
        /// </summary>
        public int GetValType()
        {
            CheckClass();
            return Dtk_Val_GetValType(this.Pointer);
        }

        public int GetInt()
        {
            CheckClass();
            return Dtk_Val_GetInt(this.Pointer);
        }

        public char GetChar()
        {
            CheckClass();
            return Dtk_Val_GetChar(this.Pointer);
        }

        public double GetDouble()
        {
            CheckClass();
            return Dtk_Val_GetDouble(this.Pointer);
        }

        /// <summary>
        /// Starting from an empty string means a zero pointer from the native side yields ""
        /// without constructing a Dtk_String.
        /// </summary>
        public string GetString()
        {
            CheckClass();
            string str = "";
            IntPtr p = Dtk_Val_GetString(this.Pointer);
            if (p != IntPtr.Zero)
            {
                // The native string is wrapped only long enough to copy its value out. The using
                // block disposes the wrapper before the managed copy is returned.
                using (Dtk_String dtkString = new Dtk_String(p))
                {
                    str = dtkString.GetValue();
                }
            }
            return str;
        }

        /// <summary>
        /// The returned pointer is wrapped without the zero check GetString makes. GetPnt, GetDir
        /// and GetIntArray wrap their results the same way.
        /// </summary>
        public IDtk_RGB GetRgb()
        {
            CheckClass();
            return new Dtk_RGB(Dtk_Val_GetRgb(this.Pointer));
        }

        public IDtk_Pnt GetPnt()
        {
            CheckClass();
            return new Dtk_Pnt(Dtk_Val_GetPnt(this.Pointer));
        }

        public IDtk_Dir GetDir()
        {
            CheckClass();
            return new Dtk_Dir(Dtk_Val_GetDir(this.Pointer));
        }

        public void GetUuid()
        {
            CheckClass();
            Dtk_Val_GetUuid(this.Pointer);
        }

        /// <summary>
        /// The result is typed as a tab of IDtk_Int32, the same shape the int-array constructor
        /// accepts.
        /// </summary>
        public IDtk_Tab<IDtk_Int32> GetIntArray()
        {
            CheckClass();
            return new Dtk_Tab<IDtk_Int32>(Dtk_Val_GetIntArray(this.Pointer));
        }

        /// <summary>
        /// The inherited check runs first and short-circuits, so Dtk_Val_IsNull is called only when
        /// the base check did not already report true.
        /// </summary>
        public override bool IsNull()
        {
            return base.IsNull() || Dtk_Val_IsNull(this.Pointer);
        }

        /// <summary>
        /// Hands the current Pointer to Dtk_Val_DESTROY, whichever constructor produced it,
        /// including an adopted pointer.
        /// </summary>
        protected override void DisposePointer()
        {
            Dtk_Val_DESTROY(this.Pointer);
        }
        #endregion
    }
}
