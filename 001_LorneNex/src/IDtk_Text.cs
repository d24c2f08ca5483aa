/*
 * A single text with its string, style, info and anchor type. It has an inner and an outer
 * placement, each with its own location, rotation angle and oriented bounding box; inner X and Y
 * axes are given only for the inner placement.
 */
namespace LorneNex
{
	public interface IDtk_Text : IPInvokeWrapper, System.IDisposable {
		int AnchorType();
		IDtk_Info GetInfo();
		IDtk_Oriented2dBBox GetInnerBoundingBox();
		double GetInnerRotationAngle();
		IDtk_Oriented2dBBox GetOuterBoundingBox();
		double GetOuterRotationAngle();
		IDtk_Pnt InnerLocation();
		IDtk_Dir InnerXAxis();
		IDtk_Dir InnerYAxis();
		bool IsNull();
		IDtk_Pnt OuterLocation();
		string Text();
		IDtk_TextStyle TextStyle();
	}
}
