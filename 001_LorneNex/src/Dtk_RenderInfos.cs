/*
 * Wraps a native render-information record, giving its name and render file path as managed
 * strings and its texture as a further wrapper. The string getters copy text out of a temporary
 * Dtk_String that is disposed before they return. IsNull is overridden to combine a managed
 * pointer test with the native null query. DisposePointer frees the record through the native
 * destroy call.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_RenderInfos : DtkBaseClass, IDtk_RenderInfos
    {

        #region PInvoke methods
        #pragma warning disable IDE1006 // Naming Styles
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_RenderInfos_INIT();
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void Dtk_RenderInfos_DESTROY(IntPtr renderInfos);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        static extern bool Dtk_RenderInfos_IsNull(IntPtr renderInfos);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_RenderInfos_GetName(IntPtr renderInfos);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_RenderInfos_GetRenderFilePath(IntPtr renderInfos);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_RenderInfos_GetTexture(IntPtr renderInfos);
        #pragma warning restore IDE1006 // Naming Styles
        #endregion

        public Dtk_RenderInfos()
        {
            Pointer = Dtk_RenderInfos_INIT();
        }

        public Dtk_RenderInfos(IntPtr ptr)
        {
            Pointer = ptr;
        }

        public string GetName()
        {
            CheckClass();
            // The value is copied before the using block disposes the temporary Dtk_String around
            // the returned handle; GetRenderFilePath works the same way.
            string result = "";
            using (Dtk_String str = new Dtk_String(Dtk_RenderInfos_GetName(Pointer)))
            {
                result = str.GetValue();
            }
            return result;
        }

        public string GetRenderFilePath()
        {
            CheckClass();
            string result = "";
            using (Dtk_String str = new Dtk_String(Dtk_RenderInfos_GetRenderFilePath(Pointer)))
            {
                result = str.GetValue();
            }
            return result;
        }

        public IDtk_TextureInfos GetTexture()
        {
            CheckClass();
            // Each call wraps the returned pointer in a new Dtk_TextureInfos and hands it to the
            // caller; it is not disposed here.
            return new Dtk_TextureInfos(Dtk_RenderInfos_GetTexture(Pointer));
        }

        public override bool IsNull()
        {
            // The || short-circuits, so a pointer that IsPtrNull reports as null is never passed
            // to the native IsNull call.
            return IsPtrNull(Pointer) || Dtk_RenderInfos_IsNull(Pointer);
        }

        protected override void DisposePointer()
        {
            Dtk_RenderInfos_DESTROY(Pointer);
        }
    }
}
