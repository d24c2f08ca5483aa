using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    /// <summary>
    /// This wraps a native face and exposes only its info block.
    /// </summary>
    public class Dtk_Face: DtkBaseClass, IDtk_Face
    {
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Face_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void Dtk_Face_DESTROY(IntPtr face);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool Dtk_Face_IsNull(IntPtr face);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Face_GetInfos(IntPtr face);
        
        
        /// <include file='../doc/Dtk_Face.xml' path='Dtk/Dtk_Face[@name="Dtk_Face()"]/*'/>
        public Dtk_Face(): base() { Pointer = Dtk_Face_INIT(); }
        
        /// <include file='../doc/Dtk_Face.xml' path='Dtk/Dtk_Face[@name="Dtk_Face(IntPtr ptr)"]/*'/>
        public Dtk_Face(IntPtr ptr) { Pointer = ptr; }
        
        /// <include file='../doc/Dtk_Face.xml' path='Dtk/Dtk_Face[@name="IsNull"]/*'/>
        public override bool IsNull()
        {
            return IsPtrNull(Pointer) || Dtk_Face_IsNull(Pointer);
        }


        /// <include file='../doc/Dtk_Face.xml' path='Dtk/Dtk_Face[@name="GetInfos"]/*'/>
        public IDtk_Info GetInfos()
        {
            CheckClass();
            // The caller owns the returned info wrapper and should dispose it.
            return new Dtk_Info(Dtk_Face_GetInfos(Pointer));
        }
        
        /// <summary>
        /// <para>Deletes the current object.</para>
        /// <para>Call This method when the instance has been created.</para>
        /// <para>If the object is directly obtained from the topology provided by
        /// <link linkend="apiDmod">DMOD API</link>, there is no need to call this method.</para>
        /// </summary>
        protected override void DisposePointer()
        {
            Dtk_Face_DESTROY(this.Pointer);
        }
    }
}
