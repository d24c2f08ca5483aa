/*
 * Wraps a native mesh face and exposes counts of its triangles, strips, fans, polygons, polylines
 * and points, together with their vertex indices. Instances come from Dtk_Mesh.get_mesh_face or
 * from the empty constructor, and DisposePointer issues no native call. Each indexed getter calls
 * CheckClass and checks the index against the matching get_nb_ count. It then either returns one
 * native value, or copies a native table of IDtk_ID into a uint array, disposing each element and
 * then the table once copied.
 */
using System;
using System.Runtime.InteropServices;

namespace LorneNex
{
    public class Dtk_mesh_face : DtkBaseClass, IDtk_mesh_face
    {
        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool Dtk_mesh_face_IsNull(IntPtr mesh_face);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_mesh_face_get_nb_facets(IntPtr mesh_face);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_mesh_face_get_nb_triangles(IntPtr mesh_face);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_mesh_face_get_nb_triangle_strips(IntPtr mesh_face);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_mesh_face_get_nb_triangle_fans(IntPtr mesh_face);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_mesh_face_get_nb_polygons(IntPtr mesh_face);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_mesh_face_get_nb_polylines(IntPtr mesh_face);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_mesh_face_get_nb_points(IntPtr mesh_face);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern int Dtk_mesh_face_get_triangle_indices_vertex(IntPtr mesh_face, int index, int vertex);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_mesh_face_get_triangle_strip_indices(IntPtr mesh_face, int index);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_mesh_face_get_triangle_fan_indices(IntPtr mesh_face, int index);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_mesh_face_get_polygon_indices(IntPtr mesh_face, int index);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_mesh_face_get_polyline_indices(IntPtr mesh_face, int index);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint Dtk_mesh_face_get_point_indices(IntPtr mesh_face, int index);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Dtk_mesh_face_explode(IntPtr mesh_face);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_mesh_face_get_face_color(IntPtr mesh_face);

        [DllImport ("DtkApiWrapper", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr Dtk_mesh_face_info(IntPtr mesh_face);

        // Constructors

        public Dtk_mesh_face() { }

        /// <summary>
        /// Stores the handle as given, as Dtk_Mesh.get_mesh_face does with the result of its native
        /// call.
        /// </summary>
        public Dtk_mesh_face(IntPtr mesh_face) { Pointer = mesh_face; }

        // Methods

        public override bool IsNull()
        {
            // IsPtrNull short-circuits, so the native IsNull only sees a non-null handle.
            return IsPtrNull(Pointer) || Dtk_mesh_face_IsNull(Pointer);
        }

        public int get_nb_facets()
        {
            CheckClass();
            return Dtk_mesh_face_get_nb_facets(Pointer);
        }

        public int get_nb_triangles()
        {
            CheckClass();
            return Dtk_mesh_face_get_nb_triangles(Pointer);
        }

        public int get_nb_triangle_strips()
        {
            CheckClass();
            return Dtk_mesh_face_get_nb_triangle_strips(Pointer);
        }

        public int get_nb_triangle_fans()
        {
            CheckClass();
            return Dtk_mesh_face_get_nb_triangle_fans(Pointer);
        }

        public int get_nb_polygons()
        {
            CheckClass();
            return Dtk_mesh_face_get_nb_polygons(Pointer);
        }

        public int get_nb_polylines()
        {
            CheckClass();
            return Dtk_mesh_face_get_nb_polylines(Pointer);
        }

        public int get_nb_points()
        {
            CheckClass();
            return Dtk_mesh_face_get_nb_points(Pointer);
        }

        public int get_triangle_indices_vertex(int index, int vertex)
        {
            CheckClass();
            // A triangle index must lie below get_nb_triangles, and vertex selects one of its
            // three corners; with 10 triangles, (9, 2) passes while (10, 0) or (9, 3) fail.
            CheckIntParam(0 <= index && index < get_nb_triangles());
            CheckIntParam(0 <= vertex && vertex < 3);
            // The result is one vertex index as an int, whereas the table-based getters return
            // uint.
            return Dtk_mesh_face_get_triangle_indices_vertex(Pointer, index, vertex);
        }

        public uint[] get_triangle_strip_indices(int index)
        {
            CheckClass();
            // With 2 strips only indices 0 and 1 pass; the bound is read through
            // get_nb_triangle_strips, which runs CheckClass again.
            CheckIntParam(0 <= index && index < get_nb_triangle_strips());

            // The native result is a table of IDtk_ID, wrapped here so that its size and elements
            // can be read from C#.
            IDtk_Tab<IDtk_ID> tab = new Dtk_Tab<IDtk_ID>(Dtk_mesh_face_get_triangle_strip_indices(Pointer, index));

            // The array is sized from the table, so an empty table yields an empty array and the
            // loop body never runs.
            int size = tab.GetSize();
            uint[] toReturn = new uint[size];
            for (int curIndex = 0; curIndex < size; curIndex++)
            {
                // Each element wrapper is read with GetValue and disposed at once, so only one
                // element wrapper is alive at a time; a table of 5 entries ends as a uint[5] in
                // table order.
                IDtk_ID curId = tab.GetElement(curIndex);
                toReturn[curIndex] = curId.GetValue();
                curId.Dispose();
            }
            // The table is disposed after all elements are copied, and the caller receives only
            // the plain uint array.
            tab.Dispose();
            return toReturn;
        }

        public uint[] get_triangle_fan_indices(int index)
        {
            CheckClass();
            CheckIntParam(0 <= index && index < get_nb_triangle_fans());

            // Same copy pattern as the strip getter, bounded by get_nb_triangle_fans.
            IDtk_Tab<IDtk_ID> tab = new Dtk_Tab<IDtk_ID>(Dtk_mesh_face_get_triangle_fan_indices(Pointer, index));

            int size = tab.GetSize();
            uint[] toReturn = new uint[size];
            for (int curIndex = 0; curIndex < size; curIndex++)
            {
                IDtk_ID curId = tab.GetElement(curIndex);
                toReturn[curIndex] = curId.GetValue();
                curId.Dispose();
            }
            tab.Dispose();
            return toReturn;
        }

        public uint[] get_polygon_indices(int index)
        {
            CheckClass();
            CheckIntParam(0 <= index && index < get_nb_polygons());

            // Same pattern again, bounded by get_nb_polygons; the array length follows each
            // polygon's table size.
            IDtk_Tab<IDtk_ID> tab = new Dtk_Tab<IDtk_ID>(Dtk_mesh_face_get_polygon_indices(Pointer, index));

            int size = tab.GetSize();
            uint[] toReturn = new uint[size];
            for (int curIndex = 0; curIndex < size; curIndex++)
            {
                IDtk_ID curId = tab.GetElement(curIndex);
                toReturn[curIndex] = curId.GetValue();
                curId.Dispose();
            }
            tab.Dispose();
            return toReturn;
        }

        public uint[] get_polyline_indices(int index)
        {
            CheckClass();
            CheckIntParam(0 <= index && index < get_nb_polylines());

            // Same pattern, bounded by get_nb_polylines.
            IDtk_Tab<IDtk_ID> tab = new Dtk_Tab<IDtk_ID>(Dtk_mesh_face_get_polyline_indices(Pointer, index));

            int size = tab.GetSize();
            uint[] toReturn = new uint[size];
            for (int curIndex = 0; curIndex < size; curIndex++)
            {
                IDtk_ID curId = tab.GetElement(curIndex);
                toReturn[curIndex] = curId.GetValue();
                curId.Dispose();
            }
            tab.Dispose();
            return toReturn;
        }

        public uint get_point_indices(int index)
        {
            CheckClass();
            CheckIntParam(0 <= index && index < get_nb_points());
            // Points need no table: the native call returns a single uint index for the point at
            // that position.
            return Dtk_mesh_face_get_point_indices(Pointer, index);
        }

        public void explode()
        {
            CheckClass();
            // Forwards to the native explode and returns nothing, unlike Dtk_Mesh.explode, which
            // returns an int.
            Dtk_mesh_face_explode(Pointer);
        }

        public IDtk_RGB get_face_color()
        {
            CheckClass();
            // Each call wraps the returned handle in a new Dtk_RGB.
            return new Dtk_RGB(Dtk_mesh_face_get_face_color(Pointer));
        }

        public IDtk_Info Info()
        {
            CheckClass();
            return new Dtk_Info(Dtk_mesh_face_info(Pointer));
        }

        protected override void DisposePointer()
        {
            // Not a allocated structure, do nothing ...
        }
    }
}
