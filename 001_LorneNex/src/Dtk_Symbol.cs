/*
 * Wraps a native symbol annotation that is freshly allocated, adopted from a pointer or obtained
 * by a dynamic cast from a 2D entity. Scalar queries such as type, justification, anchor type,
 * rotation angle and element count return native values directly. Texts, location, axes and
 * geometric elements come back as new wrapper objects around returned pointers. Two methods change
 * the native symbol in place by turning leaders and the frame into geometry; only the frame call
 * reports an error status, which goes to Dtk_ErrorStatus.Check. DisposePointer frees the symbol
 * through the native destroy call.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_Symbol : DtkBaseClass, IDtk_Symbol
    {

        #region PInvoke methods
        #pragma warning disable IDE1006 // Naming Styles
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Symbol_INIT();
         
         [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Symbol_DynamicCast_From2dEntity(IntPtr entity);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        static extern bool Dtk_Symbol_IsNull(IntPtr entity);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void Dtk_Symbol_DESTROY(IntPtr entity);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int Dtk_Symbol_SymbolType(IntPtr entity);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Symbol_Texts(IntPtr entity);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int Dtk_Symbol_GetJustification(IntPtr entity);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Symbol_GetLocation(IntPtr entity);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int Dtk_Symbol_GetLocationAnchorType(IntPtr entity);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Symbol_GetXAxis(IntPtr entity);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Symbol_GetYAxis(IntPtr entity);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern double Dtk_Symbol_GetRotationAngle(IntPtr entity);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int Dtk_Symbol_GetNumGeometricalElements(IntPtr entity);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Symbol_GetGeomElement(IntPtr entity, int index);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void Dtk_Symbol_ConvertLeadersToGeometry(IntPtr entity);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern DtkErrorStatus Dtk_Symbol_CreateFrameAsGeometries(IntPtr entity);
        #pragma warning restore IDE1006 // Naming Styles
        #endregion

        public Dtk_Symbol()
        {
            Pointer = Dtk_Symbol_INIT();
        }

        public Dtk_Symbol(IntPtr ptr)
        {
            Pointer = ptr;
        }

        public Dtk_Symbol(IDtk_2dEntity entity)
        {
            // The entity is checked first, then marked with ShouldDestroy = false before its
            // pointer is cast. This flags the entity wrapper not to destroy the native object that
            // this symbol now wraps and disposes through DisposePointer.
            entity.CheckClass();
            entity.ShouldDestroy = false;
            Pointer = Dtk_Symbol_DynamicCast_From2dEntity(entity.Pointer);
        }

        public override bool IsNull()
        {
            // Short-circuit order keeps a pointer that IsPtrNull reports as null away from the
            // native IsNull call.
            return IsPtrNull(Pointer) || Dtk_Symbol_IsNull(Pointer);
        }


        public int SymbolType()
        {
            CheckClass();
            // The symbol type comes back from the native side as a raw int with no mapping here;
            // GetJustification and GetLocationAnchorType do the same.
            return Dtk_Symbol_SymbolType(Pointer);
        }
        public IDtk_CompositeText Texts()
        {
            CheckClass();
            // Each call builds a new wrapper around the returned pointer and hands it to the
            // caller; GetLocation, GetXAxis and GetYAxis work the same way.
            return new Dtk_CompositeText(Dtk_Symbol_Texts(Pointer));
        }
        public int GetJustification()
        {
            CheckClass();
            return Dtk_Symbol_GetJustification(Pointer);
        }
        public IDtk_Pnt GetLocation()
        {
            CheckClass();
            return new Dtk_Pnt(Dtk_Symbol_GetLocation(Pointer));
        }
        public int GetLocationAnchorType()
        {
            CheckClass();
            return Dtk_Symbol_GetLocationAnchorType(Pointer);
        }
        public IDtk_Dir GetXAxis()
        {
            CheckClass();
            return new Dtk_Dir(Dtk_Symbol_GetXAxis(Pointer));
        }

        public IDtk_Dir GetYAxis()
        {
            CheckClass();
            return new Dtk_Dir(Dtk_Symbol_GetYAxis(Pointer));
        }

        public double GetRotationAngle()
        {
            CheckClass();
            return Dtk_Symbol_GetRotationAngle(Pointer);
        }

        public int GetNumGeometricalElements()
        {
            CheckClass();
            return Dtk_Symbol_GetNumGeometricalElements(Pointer);
        }

        public IDtk_Entity GetGeomElement(int index)
        {
            CheckClass();
            // The range is read from GetNumGeometricalElements on every call. With 2 elements only
            // 0 and 1 pass, and one extra native call is made.
            CheckIntParam(0 <= index && index < GetNumGeometricalElements());
            return new Dtk_Entity(Dtk_Symbol_GetGeomElement(Pointer, index));
        }

        public void ConvertLeadersToGeometry()
        {
            CheckClass();
            // Changes the native symbol in place and returns no status, so nothing here can report
            // a failure.
            Dtk_Symbol_ConvertLeadersToGeometry(Pointer);
        }

        public void CreateFrameAsGeometries()
        {
            CheckClass();
            // Unlike ConvertLeadersToGeometry, this call's status is passed to
            // Dtk_ErrorStatus.Check.
            Dtk_ErrorStatus.Check(Dtk_Symbol_CreateFrameAsGeometries(Pointer));
        }


        protected override void DisposePointer()
        {
            Dtk_Symbol_DESTROY(Pointer);
        }
    }
}
