/*
 * Wraps a native main document handle created by the default constructor, giving access to its
 * root component and to the list of missing components. Both calls hand Pointer to native
 * functions in DtkApiWrapper, and DisposePointer passes the same handle to the native destroy
 * function.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_MainDoc : DtkBaseClass, IDtk_MainDoc
    {
        // PInvoke calls
        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_MainDoc_INIT();

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_MainDoc_IsNull(IntPtr doc);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_MainDoc_DESTROY(IntPtr doc);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_MainDoc_RootComponent(IntPtr maindoc);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern DtkErrorStatus Dtk_MainDoc_GetMissingComponentList(IntPtr doc, IntPtr stringTab);

        // Constructors

        public Dtk_MainDoc()
        {
            Pointer = Dtk_MainDoc_INIT();
        }

        // Methods

        public override bool IsNull()
        {
            // IsPtrNull is tested first, so the native IsNull check only receives a non-null
            // handle.
            return IsPtrNull(Pointer) || Dtk_MainDoc_IsNull(Pointer);
        }

        public IDtk_Component RootComponent()
        {
            CheckClass();
            return new Dtk_Component(Dtk_MainDoc_RootComponent(Pointer));
        }

        public void GetMissingComponentList(ref IDtk_Tab<IDtk_String> stringTab)
        {
            CheckClass();
            stringTab.CheckClass();
            // The caller's table reaches the native function by its Pointer, and the returned
            // status goes to Dtk_ErrorStatus.Check; the stringTab reference itself is never
            // reassigned.
            Dtk_ErrorStatus.Check(Dtk_MainDoc_GetMissingComponentList(Pointer, stringTab.Pointer));
        }

        protected override void DisposePointer()
        {
            Dtk_MainDoc_DESTROY(Pointer);
        }
    }
}
