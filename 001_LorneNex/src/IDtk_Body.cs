/*
 * Gives a body's lumps and open shells by index, bounded by their counts, along with its wire
 * curves, its status as a DtkErrorStatus, and void Normalize and Transform calls.
 */
namespace LorneNex
{
	public interface IDtk_Body : IPInvokeWrapper, System.IDisposable {
		IDtk_Curve[] GetAllCurves();
		DtkErrorStatus GetBodyStatus();
		IDtk_Info GetInfos();
		IDtk_Lump GetLump(int index);
		int GetNumLumps();
		int GetNumOpenShells();
		void GetOpenShell(int index, ref IDtk_Shell shell);
		int GetWireCurves(IDtk_Tab<IDtk_Curve> curves);
		bool HasWire();
		bool IsNull();
		void Normalize(bool updateEdgeGeometry = true);
		void Transform(IDtk_Transfo transfo);
	}
}
