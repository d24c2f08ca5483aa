/*
 * A mesh face holding points, polylines, polygons, triangles, fans and strips, each counted by a
 * get_nb_* call and read by index. Triangles give one vertex index per call, chosen by vertex
 * slot. Points give a single uint, and the other primitives give uint arrays of indices. It also
 * offers a face colour, an info record and explode.
 */
using System;

namespace LorneNex
{
	public interface IDtk_mesh_face : IPInvokeWrapper, System.IDisposable {
		void explode();
		IDtk_RGB get_face_color();
		int get_nb_facets();
		int get_nb_points();
		int get_nb_polygons();
		int get_nb_polylines();
		int get_nb_triangles();
		int get_nb_triangle_fans();
		int get_nb_triangle_strips();
		uint get_point_indices(int index);
		uint[] get_polygon_indices(int index);
		uint[] get_polyline_indices(int index);
		uint[] get_triangle_fan_indices(int index);
		int get_triangle_indices_vertex(int index, int vertex);
		uint[] get_triangle_strip_indices(int index);
		IDtk_Info Info();
		bool IsNull();
	}
}
