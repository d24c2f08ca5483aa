/*
 * Wraps a native graphical-data object that holds an indexed set of meshes. GetNumMeshes reports
 * the count, and GetMesh returns one mesh, wrapped as a new Dtk_Mesh, after checking its index
 * against that count.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_GraphicalData : DtkBaseClass, IDtk_GraphicalData
    {
        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_GraphicalData_INIT();

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_GraphicalData_DESTROY(IntPtr graphicData);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_GraphicalData_IsNull(IntPtr graphicData);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_GraphicalData_GetNumMeshes(IntPtr graphicData);

        [DllImport("DtkApiWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_GraphicalData_GetMesh(IntPtr graphicData, int index);

        public Dtk_GraphicalData()
        {
            this.Pointer = Dtk_GraphicalData_INIT();
        }

        public Dtk_GraphicalData(IntPtr pointer)
        {
            this.Pointer = pointer;
        }

        public int GetNumMeshes()
        {
            CheckClass();
            return Dtk_GraphicalData_GetNumMeshes(this.Pointer);
        }

        public IDtk_Mesh GetMesh(int index)
        {
            CheckClass();
            // The bound is read fresh from GetNumMeshes on every call. For example, with 3 meshes,
            // indexes 0, 1 and 2 pass, while 3 or -1 fail CheckIntParam before any native mesh
            // lookup happens.
            CheckIntParam(0 <= index && index < GetNumMeshes());
            return new Dtk_Mesh(Dtk_GraphicalData_GetMesh(this.Pointer, index));
        }

        public override bool IsNull()
        {
            // Here the base-class IsNull is consulted first and short-circuits, so the native
            // IsNull runs only when the base test reports non-null.
            return base.IsNull() || Dtk_GraphicalData_IsNull(this.Pointer);
        }

        protected override void DisposePointer()
        {
            Dtk_GraphicalData_DESTROY(this.Pointer);
        }
    }
}
