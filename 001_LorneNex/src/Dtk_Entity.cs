/*
 * Wraps a native generic entity handle and reports its type code through GetDtkType, with null
 * testing and destruction passed to the native library.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_Entity: DtkBaseClass, IDtk_Entity
    {
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Entity_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool Dtk_Entity_IsNull(IntPtr fdt);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void Dtk_Entity_DESTROY(IntPtr fdt);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 Dtk_Entity_get_type_detk(IntPtr fdt);

       
        public Dtk_Entity() { Pointer = Dtk_Entity_INIT(); }
        public Dtk_Entity(IntPtr ptr) { Pointer = ptr; }
        public override bool IsNull()
        {
            return IsPtrNull(Pointer) || Dtk_Entity_IsNull(Pointer);
        }

        /// <summary>
        /// Returns the native type code from Dtk_Entity_get_type_detk as an int, after CheckClass,
        /// with no mapping to a named type here.
        /// </summary>
        public int GetDtkType()
        {
            CheckClass();
            return Dtk_Entity_get_type_detk(Pointer);
        }

        /// <summary>
        /// Releases the entity through its native destroy call.
        /// </summary>
        protected override void DisposePointer()
        {
            Dtk_Entity_DESTROY(this.Pointer);
        }
    };

}
