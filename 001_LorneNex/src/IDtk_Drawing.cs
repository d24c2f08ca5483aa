/*
 * A drawing with a width, height and info record, whose origins and views are reached by index
 * within their counts.
 */
namespace LorneNex
{
	public interface IDtk_Drawing : IPInvokeWrapper, System.IDisposable {
		IDtk_Info GetInfo();
		int GetNum2dEntities();
		int GetNumOrigins();
		int GetNumViews();
		IDtk_Pnt GetOrigin(int index);
		IDtk_View GetView(int index);
		double Height();
		bool IsNull();
		double Width();
	}
}
