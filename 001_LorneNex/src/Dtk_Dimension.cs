/*
 * Wraps a native dimension annotation, which comes from a new native object, an adopted handle, or
 * a dynamic cast from a 2D entity, and reports its dimension type and basic dimension type as raw
 * ints.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_Dimension: DtkBaseClass, IDtk_Dimension
    {
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Dimension_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Dimension_DynamicCast_From2dEntity(IntPtr entity);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void Dtk_Dimension_DESTROY(IntPtr dimension);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool Dtk_Dimension_IsNull(IntPtr dimension);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int Dtk_Dimension_GetDimensionType(IntPtr dimension);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int Dtk_Dimension_GetBasicDimensionType(IntPtr dimension);


        public Dtk_Dimension() { Pointer = Dtk_Dimension_INIT(); }
        public Dtk_Dimension(IntPtr ptr) { Pointer = ptr; }
        /// <summary>
        /// The source entity must pass CheckClass, and its pointer is handed to the native cast,
        /// whose result becomes this object's Pointer.
        /// </summary>
        public Dtk_Dimension(IDtk_2dEntity entity)
        {
            entity.CheckClass();
            // ShouldDestroy is cleared on the source entity before the cast runs, so the flag is
            // false afterwards whether or not the cast yields a usable pointer.
            entity.ShouldDestroy = false;
            Pointer = Dtk_Dimension_DynamicCast_From2dEntity(entity.Pointer);
        }


        public override bool IsNull()
        {
            // Because of the short-circuit, a failed cast that yields a null pointer is caught by
            // IsPtrNull before any native call.
            return IsPtrNull(Pointer) || Dtk_Dimension_IsNull(Pointer);
        }
        

        public int GetDimensionType()
        {
            CheckClass();
            return Dtk_Dimension_GetDimensionType(this.Pointer);
        }

        public int GetBasicDimensionType()
        {
            CheckClass();
            return Dtk_Dimension_GetBasicDimensionType(this.Pointer);
        }


        protected override void DisposePointer()
        {
            Dtk_Dimension_DESTROY(this.Pointer);
        }
    }
}
