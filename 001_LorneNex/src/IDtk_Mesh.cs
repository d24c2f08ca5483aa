/*
 * A mesh whose vertices, facets and mesh faces are reached by index within the get_nb_* counts.
 * HasNormals, HasUVs and HasColors report whether per-vertex normals, texture coordinates and
 * colours exist. It also offers material, colour and info getters and the Transform, explode and
 * ComputeRoundNormals calls.
 */
namespace LorneNex
{
	public interface IDtk_Mesh : IPInvokeWrapper, System.IDisposable {
		bool CheckFormat(int format);
		int ComputeRoundNormals();
		int explode();
		IDtk_Info GetInfo();
		IDtk_Material GetMaterial();
		IDtk_RGB GetMeshColor();
		IDtk_Dir GetNormal(int vertexPosition);
		float GetUTexture(int vertexPosition);
		float[] GetUV(int vertexPosition);
		/// <summary>
		/// The colour comes back through the out argument, and the int result is returned
		/// separately.
		/// </summary>
		int GetVertexColor(int position, out IDtk_RGB color);
		float GetVTexture(int vertexPosition);
		IDtk_mesh_face get_mesh_face(int index);
		int get_nb_facets();
		int get_nb_mesh_face();
		int get_nb_vertices();
		/// <summary>
		/// Takes a vertex index and a coordinate index, giving one double for each call.
		/// </summary>
		double get_vertex_coordinate(int vertex, int coordinate);
		bool HasColors();
		bool HasNormals();
		bool HasUVs();
		bool IsBackfaceCulled();
		bool IsNull();
		void Transform(IDtk_Transfo matrix);
	}
}
