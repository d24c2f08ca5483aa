/*
 * A polyline whose points are read by index or all as an array, plus an info record.
 */
namespace LorneNex
{
	public interface IDtk_Polyline : IPInvokeWrapper, System.IDisposable {
		IDtk_Pnt[] GetAllPoints();
		IDtk_Info GetInfo();
		int GetNumPoints();
		bool IsNull();
		IDtk_Pnt Point(int index);
	}
}
