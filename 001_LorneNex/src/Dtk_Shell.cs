/*
 * Wraps a native shell made of faces and exposes the face count, indexed access to each face with
 * its orientation, and an info record. GetFace does not return new objects. It passes the pointers
 * of caller-supplied wrappers to the native call, which fills them, and sends any error status to
 * Dtk_ErrorStatus.Check. DisposePointer frees the shell through the native destroy call.
 */
using System;
using System.Runtime.InteropServices;


namespace LorneNex
{
    public class Dtk_Shell : DtkBaseClass, IDtk_Shell
    {

        #region PInvoke methods
        #pragma warning disable IDE1006 // Naming Styles
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Shell_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void Dtk_Shell_DESTROY(IntPtr shell);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.U1)]
        static extern bool Dtk_Shell_IsNull(IntPtr shell);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Dtk_Shell_GetInfos(IntPtr shell);
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int Dtk_Shell_GetNumFaces(IntPtr shell);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern DtkErrorStatus Dtk_Shell_GetFace(IntPtr shell, int index, IntPtr outFace, IntPtr outOrientation);
        #pragma warning restore IDE1006 // Naming Styles
        #endregion

        public Dtk_Shell()
        {
            Pointer = Dtk_Shell_INIT();
        }

        public Dtk_Shell(IntPtr ptr)
        {
            Pointer = ptr;
        }

        public int GetNumFaces()
        {
            CheckClass();
            return Dtk_Shell_GetNumFaces(Pointer);
        }

        public void GetFace(int index, ref IDtk_Face outFace, ref IDtk_Bool outOrientation)
        {
            CheckClass();
            // The upper bound comes from a fresh native face count. A shell with 3 faces accepts
            // indices 0 to 2, and an empty shell accepts none.
            CheckIntParam(0 <= index && index < GetNumFaces());

            // Both outFace and outOrientation must already wrap native objects, since only their
            // Pointer values are passed; the ref references themselves are not replaced.
            Dtk_ErrorStatus.Check(Dtk_Shell_GetFace(Pointer,index,outFace.Pointer, outOrientation.Pointer));
        }

        public override bool IsNull()
        {
            return IsPtrNull(Pointer) || Dtk_Shell_IsNull(Pointer);
        }

        public IDtk_Info GetInfos()
        {
            CheckClass();
            return new Dtk_Info(Dtk_Shell_GetInfos(Pointer));
        }

        protected override void DisposePointer()
        {
            Dtk_Shell_DESTROY(Pointer);
        }
    }
}
