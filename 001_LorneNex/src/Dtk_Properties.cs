/*
 * Wraps a native properties record held by DtkApiWrapper.dll and reads its title, type and value
 * as managed strings. Each getter calls CheckClass, asks the native side for a string handle,
 * wraps that handle in a Dtk_String, copies its text out and disposes the wrapper at the end of
 * the using block. The parameterless constructor allocates a new native record, while the IntPtr
 * constructor adopts one produced elsewhere. DisposePointer releases the record through the native
 * destroy call.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_Properties : DtkBaseClass, IDtk_Properties
    {

        #region PInvoke methods
        #pragma warning disable IDE1006 // Naming Styles
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Properties_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void Dtk_Properties_DESTROY(IntPtr properties);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool Dtk_Properties_IsNull(IntPtr properties);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Properties_GetTitle(IntPtr properties);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Properties_GetType(IntPtr properties);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Properties_GetValue(IntPtr properties);
        #pragma warning restore IDE1006 // Naming Styles
        #endregion

        public Dtk_Properties()
        {
            Pointer = Dtk_Properties_INIT();
        }

        /// <summary>
        /// Stores the pointer without any call to the native side, so a bad handle only shows up
        /// when a getter is used.
        /// </summary>
        public Dtk_Properties(IntPtr propertiesPointer)
        {
            Pointer = propertiesPointer;
        }

        public string GetTitle()
        {
            CheckClass();
            // The text is copied into result inside the using block because the Dtk_String around
            // the native handle is disposed as soon as the block ends. GetPropertyType and
            // GetValue follow the same pattern.
            string result = "";
            using (Dtk_String str = new Dtk_String(Dtk_Properties_GetTitle(Pointer)))
            {
                result = str.GetValue();
            }
            return result;
        }

        public string GetPropertyType()
        {
            CheckClass();
            string result = "";
            using (Dtk_String str = new Dtk_String(Dtk_Properties_GetType(Pointer)))
            {
                result = str.GetValue();
            }
            return result;
        }

        public string GetValue()
        {
            CheckClass();
            string result = "";
            using (Dtk_String str = new Dtk_String(Dtk_Properties_GetValue(Pointer)))
            {
                result = str.GetValue();
            }
            return result;
        }

        protected override void DisposePointer()
        {
            Dtk_Properties_DESTROY(Pointer);
        }
    }
}
