/*
 * Wraps a native Fdt handle from DtkApiWrapper.dll, either creating a new native object or
 * adopting a pointer it is given. Each query method first runs the base class CheckClass on the
 * held Pointer and then forwards it to the matching native export. Results that are native objects
 * (the 2D sub-entity, the transformation matrix and the info block) come back as fresh managed
 * wrappers around the returned pointer. Plain values (the zoomable flag and the screen-display
 * attribute) are returned as the native call gives them. DisposePointer hands the handle back to
 * the native destroy export.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_Fdt : DtkBaseClass, IDtk_Fdt
    {
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Fdt_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_Fdt_IsNull(IntPtr fdt);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_Fdt_DESTROY(IntPtr fdt);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Fdt_Sub2DEntity(IntPtr fdt);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_Fdt_GetIsZoomableAttribute(IntPtr fdt);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_Fdt_GetScreenDisplayAttribute(IntPtr fdt);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Fdt_TransformationMatrix(IntPtr fdt);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Fdt_GetInfo(IntPtr fdt);

        #region ctor
        public Dtk_Fdt()
        {
            this.Pointer = Dtk_Fdt_INIT();
        }

        public Dtk_Fdt(IntPtr ptr)
        {
            this.Pointer = ptr;
        }
        #endregion ctor

        /// <summary>
        /// The managed null test runs first, and || short-circuits, so the native IsNull is asked
        /// only when Pointer itself is non-null.
        /// </summary>
        public override bool IsNull()
        {
            return IsPtrNull(this.Pointer) || Dtk_Fdt_IsNull(this.Pointer);
        }

        public IDtk_2dEntity Sub2DEntity()
        {
            this.CheckClass();
            // Each call builds a new Dtk_2dEntity around the returned pointer, so two calls yield
            // two distinct wrapper objects.
            return new Dtk_2dEntity(Dtk_Fdt_Sub2DEntity(this.Pointer));
        }

        public bool GetIsZoomableAttribute()
        {
            this.CheckClass();
            return Dtk_Fdt_GetIsZoomableAttribute(this.Pointer);
        }

        public int GetScreenDisplayAttribute()
        {
            this.CheckClass();
            // The attribute comes back as a raw int with no mapping to named values here.
            return Dtk_Fdt_GetScreenDisplayAttribute(this.Pointer);
        }

        public IDtk_Transfo TransformationMatrix()
        {
            this.CheckClass();
            // As with Sub2DEntity, every call wraps the native result in a new Dtk_Transfo.
            return new Dtk_Transfo(Dtk_Fdt_TransformationMatrix(this.Pointer));
        }

        public IDtk_Info GetInfos()
        {
            this.CheckClass();
            return new Dtk_Info(Dtk_Fdt_GetInfo(this.Pointer));
        }

        protected override void DisposePointer()
        {
            Dtk_Fdt_DESTROY(this.Pointer);
        }
    }
}
