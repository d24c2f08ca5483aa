/*
 * Wraps a native drawing, exposing its height and width, an info record, a count of 2D entities,
 * and indexed lists of origins and views. Each accessor calls CheckClass and then the matching
 * Cdecl export with Pointer. The indexed getters compare the index with the count query for their
 * list before wrapping the returned handle in a new Dtk_Pnt or Dtk_View.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    /// <summary>
    /// <para>Represents a drawing of a component</para>
    /// </summary>
    public class Dtk_Drawing: DtkBaseClass, IDtk_Drawing
    {
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Drawing_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void Dtk_Drawing_DESTROY(IntPtr drawing);
        
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern bool Dtk_Drawing_IsNull(IntPtr drawing);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern double Dtk_Drawing_Height(IntPtr drawing);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern double Dtk_Drawing_Width(IntPtr drawing);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Drawing_GetInfo(IntPtr drawing);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 Dtk_Drawing_GetNum2dEntities(IntPtr drawing);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 Dtk_Drawing_GetNumOrigins(IntPtr drawing);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern Int32 Dtk_Drawing_GetNumViews(IntPtr drawing);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Drawing_GetOrigin(IntPtr drawing, Int32 index);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Drawing_GetView(IntPtr drawing, Int32 index);


        
        /// <include file='../doc/Dtk_Drawing.xml' path='Dtk/Dtk_Drawing[@name="Dtk_Drawing()"]/*'/>
        public Dtk_Drawing() : base() { Pointer = Dtk_Drawing_INIT(); }
        
        /// <include file='../doc/Dtk_Drawing.xml' path='Dtk/Dtk_Drawing[@name="Dtk_Drawing(IntPtr ptr)"]/*'/>
        public Dtk_Drawing(IntPtr ptr) { Pointer = ptr; }
        
        /// <summary>
        /// The short-circuit keeps a pointer that IsPtrNull rejects from reaching
        /// Dtk_Drawing_IsNull.
        /// </summary>
        public override bool IsNull()
        {
            return IsPtrNull(Pointer) || Dtk_Drawing_IsNull(Pointer);
        }


        /// <include file='../doc/Dtk_Drawing.xml' path='Dtk/Dtk_Drawing[@name="Height"]/*'/>
        public double Height()
        {
            CheckClass();
            // Height and width are returned exactly as the native library reports them, with no
            // unit conversion here.
            return Dtk_Drawing_Height(Pointer);
        }

        /// <include file='../doc/Dtk_Drawing.xml' path='Dtk/Dtk_Drawing[@name="Width"]/*'/>
        public double Width()
        {
            CheckClass();
            return Dtk_Drawing_Width(Pointer);
        }

        /// <include file='../doc/Dtk_Drawing.xml' path='Dtk/Dtk_Drawing[@name="GetInfo"]/*'/>
        public IDtk_Info GetInfo()
        {
            CheckClass();
            // Each call wraps the returned info handle in a new Dtk_Info object.
            return new Dtk_Info(Dtk_Drawing_GetInfo(Pointer));
        }

        /// <include file='../doc/Dtk_Drawing.xml' path='Dtk/Dtk_Drawing[@name="GetNum2dEntities"]/*'/>
        public int GetNum2dEntities()
        {
            CheckClass();
            // Only a count of 2D entities is exposed; this class defines no accessor for
            // individual entities.
            return Dtk_Drawing_GetNum2dEntities(Pointer);
        }

        /// <summary>
        /// Origin count from the native side, used by GetOrigin as the exclusive bound for its
        /// index.
        /// </summary>
        public int GetNumOrigins()
        {
            CheckClass();
            return Dtk_Drawing_GetNumOrigins(Pointer);
        }

        /// <include file='../doc/Dtk_Drawing.xml' path='Dtk/Dtk_Drawing[@name="GetNumViews"]/*'/>
        public int GetNumViews()
        {
            CheckClass();
            return Dtk_Drawing_GetNumViews(Pointer);
        }
        /// <include file='../doc/Dtk_Drawing.xml' path='Dtk/Dtk_Drawing[@name="GetOrigin"]/*'/>
        public IDtk_Pnt GetOrigin(int index)
        {
            CheckClass();
            // The index is compared with a fresh origin count; with 3 origins, indices 0 to 2
            // satisfy the condition and 3 does not.
            CheckIntParam(index < GetNumOrigins());
            return new Dtk_Pnt(Dtk_Drawing_GetOrigin(Pointer, index));
        }

        /// <include file='../doc/Dtk_Drawing.xml' path='Dtk/Dtk_Drawing[@name="GetView"]/*'/>
        public IDtk_View GetView(int index)
        {
            CheckClass();
            // Same check for views, re-querying GetNumViews on every call, which also runs
            // CheckClass a second time.
            CheckIntParam(index < GetNumViews());
            return new Dtk_View(Dtk_Drawing_GetView(Pointer, index));
        }
        
        
        /// <summary>
        /// <para>Deletes the current object.</para>
        /// <para>Call This method when the instance has been created.</para>
        /// <para>If the object is directly obtained from the topology provided by
        /// <link linkend="apiDmod">DMOD API</link>, there is no need to call this method.</para>
        /// </summary>
        protected override void DisposePointer()
        {
            // Releases the drawing held in Pointer through Dtk_Drawing_DESTROY.
            Dtk_Drawing_DESTROY(this.Pointer);
        }
    }
}
