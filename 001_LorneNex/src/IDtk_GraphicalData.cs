/*
 * Holds meshes reached by index below GetNumMeshes, plus a null check.
 */
namespace LorneNex
{
	public interface IDtk_GraphicalData : IPInvokeWrapper, System.IDisposable {
		IDtk_Mesh GetMesh(int index);
		int GetNumMeshes();
		bool IsNull();
	}
}
