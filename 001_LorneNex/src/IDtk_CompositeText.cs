/*
 * Groups texts reached by index below GetNumTexts, with an info record and inner and outer
 * oriented bounding boxes.
 */
namespace LorneNex
{
	public interface IDtk_CompositeText : IPInvokeWrapper, System.IDisposable {
		IDtk_Info GetInfo();
		IDtk_Oriented2dBBox GetInnerBoundingBox();
		int GetNumTexts();
		IDtk_Oriented2dBBox GetOuterBoundingBox();
		IDtk_Text GetText(int index);
		bool IsNull();
	}
}
