/*
 * Wraps a native view that holds 2D entities, 2D geometrical entities and pictures, exposed as
 * counts and indexed getters. Each method calls CheckClass and then forwards Pointer to the
 * matching Cdecl function. The indexed getters first ask the native side for the current count to
 * validate the index. Results come back as new Dtk_2dEntity, Dtk_Entity or Dtk_Info wrappers
 * around the returned pointers. The view itself is destroyed through its DisposePointer override.
 */
using System;
using System.Runtime.InteropServices;
using LorneNex;

namespace LorneNex
{
    public class Dtk_View : DtkBaseClass, IDtk_View
    {
        #region DLLImports
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_View_INIT();
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_View_DESTROY(IntPtr ptr);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_View_IsNull(IntPtr ptr);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_View_GetNum2dEntities(IntPtr ptr);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_View_GetNum2dGeometricalEntity(IntPtr ptr);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_View_GetNumPictures(IntPtr ptr);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_View_Get2dEntity(IntPtr ptr, int index);
     
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_View_Get2dGeometricalEntity(IntPtr ptr, int index);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_View_GetInfo(IntPtr ptr);
        #endregion
        #region Constructor
        public Dtk_View()
        {
            Pointer = Dtk_View_INIT();
        }
        /// <summary>
        /// Adopts an existing native view pointer without calling init. This wrapper's
        /// DisposePointer passes that same pointer to Dtk_View_DESTROY.
        /// </summary>
        public Dtk_View(IntPtr ptr)
        {
            this.Pointer = ptr;
        }
        #endregion
        #region Methods
        public int GetNum2dEntities()
        {
            CheckClass();
            return Dtk_View_GetNum2dEntities(this.Pointer);
        }

        public int GetNum2dGeometricalEntity()
        {
            CheckClass();
            return Dtk_View_GetNum2dGeometricalEntity(this.Pointer);
        }

        /// <summary>
        /// Pictures can only be counted here; this class has no getter that fetches a picture by
        /// index.
        /// </summary>
        public int GetNumPictures()
        {
            CheckClass();
            return Dtk_View_GetNumPictures(this.Pointer);
        }

        /// <summary>
        /// Each call checks the index against a fresh native count, so CheckIntParam sees only the
        /// boolean result. With 3 entities, index 2 passes and index 3 or -1 fails.
        /// </summary>
        public IDtk_2dEntity Get2dEntity(int index)
        {
            CheckClass();
            CheckIntParam(0 <= index && index < GetNum2dEntities());
            return new Dtk_2dEntity(Dtk_View_Get2dEntity(this.Pointer, index));
        }

        /// <summary>
        /// The valid range comes from the geometrical-entity count, which is a separate native
        /// query from the count Get2dEntity uses.
        /// </summary>
        public IDtk_Entity Get2dGeometricalEntity(int index)
        {
            CheckClass();
            CheckIntParam(0 <= index && index < GetNum2dGeometricalEntity());
            return new Dtk_Entity(Dtk_View_Get2dGeometricalEntity(this.Pointer, index));
        }

        public IDtk_Info GetInfo()
        {
            CheckClass();
            return new Dtk_Info(Dtk_View_GetInfo(this.Pointer));
        }

        /// <summary>
        /// IsPtrNull is tested first, so Dtk_View_IsNull is skipped whenever the pointer check
        /// already reports true.
        /// </summary>
        public override bool IsNull()
        {
            return IsPtrNull(this.Pointer) || Dtk_View_IsNull(this.Pointer);
        }

        protected override void DisposePointer()
        {
            Dtk_View_DESTROY(this.Pointer);
        }
        #endregion
    }
}
