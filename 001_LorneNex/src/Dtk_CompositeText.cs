/*
 * Wraps a native composite text object that holds an indexed list of text items, outer and inner
 * oriented 2D bounding boxes, and an info record. Each accessor runs CheckClass, calls the
 * matching Cdecl export with Pointer, and wraps any returned handle in a new managed Dtk_Text,
 * Dtk_Oriented2dBBox or Dtk_Info.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_CompositeText: DtkBaseClass, IDtk_CompositeText
    {
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_CompositeText_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void Dtk_CompositeText_DESTROY(IntPtr text);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool Dtk_CompositeText_IsNull(IntPtr text);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int Dtk_CompositeText_GetNumTexts(IntPtr text);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_CompositeText_GetText(IntPtr text, int index);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_CompositeText_GetOuterBoundingBox(IntPtr text);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_CompositeText_GetInnerBoundingBox(IntPtr text);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_CompositeText_GetInfo(IntPtr text);


        /// <summary>
        /// The parameterless constructor gets a new native object from Dtk_CompositeText_INIT,
        /// while the IntPtr overload adopts an existing handle as given.
        /// </summary>
        public Dtk_CompositeText() { Pointer = Dtk_CompositeText_INIT(); }
        public Dtk_CompositeText(IntPtr ptr) { Pointer = ptr; }
        public override bool IsNull()
        {
            // The short-circuit order keeps a pointer that IsPtrNull rejects away from the native
            // null test.
            return IsPtrNull(this.Pointer) || Dtk_CompositeText_IsNull(this.Pointer);
        }
        
        public int GetNumTexts()
        {
            CheckClass();
            return Dtk_CompositeText_GetNumTexts(Pointer);
        }

        public IDtk_Text GetText(int index)
        {
            CheckClass();
            // Valid indices run from 0 to GetNumTexts() - 1; with 4 texts, index 4 fails the
            // condition passed to CheckIntParam.
            CheckIntParam(0 <= index && index < this.GetNumTexts());
            return new Dtk_Text(Dtk_CompositeText_GetText(Pointer, index));
        }

        public IDtk_Oriented2dBBox GetOuterBoundingBox()
        {
            CheckClass();
            return new Dtk_Oriented2dBBox(Dtk_CompositeText_GetOuterBoundingBox(Pointer));
        }

        public IDtk_Oriented2dBBox GetInnerBoundingBox()
        {
            CheckClass();
            return new Dtk_Oriented2dBBox(Dtk_CompositeText_GetInnerBoundingBox(Pointer));
        }

        public IDtk_Info GetInfo()
        {
            CheckClass();
            return new Dtk_Info(Dtk_CompositeText_GetInfo(Pointer));
        }

        /// <summary>
        /// Releases the object held in Pointer through Dtk_CompositeText_DESTROY.
        /// </summary>
        protected override void DisposePointer()
        {
            Dtk_CompositeText_DESTROY(this.Pointer);
        }
    }
}
