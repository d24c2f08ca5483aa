/*
 * Wraps a native mesh handle, giving vertex data (coordinates, colors, normals, UVs), the faces it
 * contains, and mesh-wide settings such as material, info and backface culling. Accessors call
 * CheckClass, directly or through HasUVs in GetUV, before sending Pointer to DtkApiWrapper.
 * Indexed accessors also pass a range condition to CheckIntParam first. Face, color, normal, info
 * and material results come back as new wrapper objects around native handles, and get_mesh_face
 * is where Dtk_Mesh hands out Dtk_mesh_face instances.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_Mesh : DtkBaseClass, IDtk_Mesh
    {
        // PInvoke calls
        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Mesh_INIT();

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_Mesh_DESTROY(IntPtr mesh);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_Mesh_IsNull(IntPtr mesh);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_Mesh_get_nb_vertices(IntPtr mesh);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_Mesh_get_nb_mesh_face(IntPtr mesh);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_Mesh_get_nb_facets(IntPtr mesh);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_Mesh_explode(IntPtr mesh);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Mesh_get_mesh_face(IntPtr mesh, int index);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern double Dtk_Mesh_get_vertex_coordinate(IntPtr mesh, int vertex, int coordinate);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern DtkErrorStatus Dtk_Mesh_Transform(IntPtr mesh, IntPtr transfo);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Mesh_GetMeshColor(IntPtr mesh);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_Mesh_GetVertexColor(IntPtr mesh, int position, IntPtr outRGB);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Mesh_GetNormal(IntPtr mesh, int position);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern float Dtk_Mesh_GetUTexture(IntPtr mesh, int position);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern float Dtk_Mesh_GetVTexture(IntPtr mesh, int position);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_Mesh_HasColors(IntPtr mesh);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_Mesh_HasNormals(IntPtr mesh);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_Mesh_HasUVs(IntPtr mesh);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Mesh_get_info(IntPtr mesh);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_Mesh_get_material(IntPtr mesh);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_Mesh_is_backface_culled(IntPtr mesh);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_Mesh_check_format(IntPtr mesh, int vertexFormat);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_Mesh_compute_round_normals(IntPtr mesh);

        // Constructors

        public Dtk_Mesh() { Pointer = Dtk_Mesh_INIT(); }

        /// <summary>
        /// Adopts an existing native mesh; DisposePointer will still pass it to Dtk_Mesh_DESTROY.
        /// </summary>
        public Dtk_Mesh(IntPtr mesh) { Pointer = mesh; }

        // Methods

        public override bool IsNull()
        {
            // IsPtrNull short-circuits, so the native IsNull only sees a non-null handle.
            return IsPtrNull(Pointer) || Dtk_Mesh_IsNull(Pointer);
        }

        public IDtk_RGB GetMeshColor()
        {
            CheckClass();
            return new Dtk_RGB(Dtk_Mesh_GetMeshColor(Pointer));
        }

        public int GetVertexColor(int position, out IDtk_RGB color)
        {
            CheckClass();
            // The color object is allocated on the C# side first and its Pointer is handed to the
            // native function as the output buffer, so the out value is always set before the
            // native call runs; the returned int is passed back unchanged.
            color = new Dtk_RGB();
            return Dtk_Mesh_GetVertexColor(Pointer, position, color.Pointer);
        }

        public IDtk_Dir GetNormal(int vertexPosition)
        {
            CheckClass();
            return new Dtk_Dir(Dtk_Mesh_GetNormal(Pointer, vertexPosition));
        }

        public float GetUTexture(int vertexPosition)
        {
            CheckClass();
            return Dtk_Mesh_GetUTexture(Pointer, vertexPosition);
        }

        public float GetVTexture(int vertexPosition)
        {
            CheckClass();
            return Dtk_Mesh_GetVTexture(Pointer, vertexPosition);
        }

        public float[] GetUV(int vertexPosition)
        {
            // HasUVs runs CheckClass, which also covers the two texture reads; a mesh with UVs
            // gives { u, v } for the requested vertex, while a mesh without UVs gives an empty
            // array rather than null.
            if (HasUVs())
            {
                return new float[] { GetUTexture(vertexPosition), GetVTexture(vertexPosition) };
            }
            return new float[0];
        }

        public bool HasColors()
        {
            CheckClass();
            return Dtk_Mesh_HasColors(Pointer);
        }

        public bool HasNormals()
        {
            CheckClass();
            return Dtk_Mesh_HasNormals(Pointer);
        }

        public bool HasUVs()
        {
            CheckClass();
            return Dtk_Mesh_HasUVs(Pointer);
        }

        public int get_nb_vertices()
        {
            CheckClass();
            return Dtk_Mesh_get_nb_vertices(Pointer);
        }

        public int get_nb_mesh_face()
        {
            CheckClass();
            return Dtk_Mesh_get_nb_mesh_face(Pointer);
        }

        public int get_nb_facets()
        {
            CheckClass();
            return Dtk_Mesh_get_nb_facets(Pointer);
        }

        public int explode()
        {
            CheckClass();
            // Forwards to the native explode and returns its int result without interpreting it.
            return Dtk_Mesh_explode(Pointer);
        }

        public IDtk_mesh_face get_mesh_face(int index)
        {
            CheckClass();
            // The bound comes from get_nb_mesh_face, so with 4 faces the valid indices are 0 to 3;
            // each call returns a new Dtk_mesh_face wrapper whose DisposePointer makes no native
            // call.
            CheckIntParam(0 <= index && index < get_nb_mesh_face());
            return new Dtk_mesh_face(Dtk_Mesh_get_mesh_face(Pointer, index));
        }

        public double get_vertex_coordinate(int vertex, int coordinate)
        {
            CheckClass();
            // The vertex count is read with the native call directly, skipping a second
            // CheckClass; for a mesh of 8 vertices, vertex 8 fails the condition.
            CheckIntParam(0 <= vertex && vertex < Dtk_Mesh_get_nb_vertices(Pointer));
            // Only coordinate values 0, 1 and 2 pass; 3 fails the condition given to
            // CheckIntParam.
            CheckIntParam(0 <= coordinate && coordinate < 3);
            return Dtk_Mesh_get_vertex_coordinate(Pointer, vertex, coordinate);
        }

        public void Transform(IDtk_Transfo matrix)
        {
            CheckClass();
            matrix.CheckClass();
            // Both wrappers go through CheckClass before the native transform, and the returned
            // status is handed to Dtk_ErrorStatus.Check rather than returned.
            Dtk_ErrorStatus.Check(Dtk_Mesh_Transform(Pointer, matrix.Pointer));
        }

        public IDtk_Info GetInfo()
        {
            CheckClass();
            return new Dtk_Info(Dtk_Mesh_get_info(Pointer));
        }

        public IDtk_Material GetMaterial()
        {
            CheckClass();
            // A new Dtk_Material adopts the returned handle, and its DisposePointer destroys that
            // handle natively.
            return new Dtk_Material(Dtk_Mesh_get_material(Pointer));
        }

        public bool IsBackfaceCulled()
        {
            CheckClass();
            return Dtk_Mesh_is_backface_culled(Pointer);
        }

        public bool CheckFormat(int format)
        {
            CheckClass();
            // format is passed to the native check as an int, with no validation on this side.
            return Dtk_Mesh_check_format(Pointer, format);
        }

        public int ComputeRoundNormals()
        {
            CheckClass();
            // Returns the native int result unchanged.
            return Dtk_Mesh_compute_round_normals(Pointer);
        }

        // Dispose

        protected override void DisposePointer()
        {
            // Called for both natively created and adopted meshes.
            Dtk_Mesh_DESTROY(Pointer);
        }
    }
}
