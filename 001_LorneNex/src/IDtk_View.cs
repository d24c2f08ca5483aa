/*
 * A view with an info record, 2D entities and geometric entities by index within their counts, and
 * a picture count.
 */
namespace LorneNex
{
	public interface IDtk_View : IPInvokeWrapper, System.IDisposable {
		IDtk_2dEntity Get2dEntity(int index);
		IDtk_Entity Get2dGeometricalEntity(int index);
		IDtk_Info GetInfo();
		int GetNum2dEntities();
		int GetNum2dGeometricalEntity();
		int GetNumPictures();
		bool IsNull();
	}
}
