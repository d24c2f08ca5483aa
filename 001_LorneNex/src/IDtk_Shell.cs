/*
 * A shell whose faces are read by index through ref arguments, each paired with an orientation
 * IDtk_Bool.
 */
namespace LorneNex
{
	public interface IDtk_Shell : IPInvokeWrapper, System.IDisposable {
		void GetFace(int index, ref IDtk_Face outFace, ref IDtk_Bool outOrientation);
		IDtk_Info GetInfos();
		int GetNumFaces();
		bool IsNull();
	}
}
