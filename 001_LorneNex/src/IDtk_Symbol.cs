/*
 * A symbol with geometric elements by index, location, axes, rotation, justification, anchor type
 * and texts. It also offers calls that turn its leaders and frame into geometry.
 */
namespace LorneNex
{
	public interface IDtk_Symbol : IPInvokeWrapper, System.IDisposable {
		void ConvertLeadersToGeometry();
		void CreateFrameAsGeometries();
		IDtk_Entity GetGeomElement(int index);
		int GetJustification();
		IDtk_Pnt GetLocation();
		int GetLocationAnchorType();
		int GetNumGeometricalElements();
		double GetRotationAngle();
		IDtk_Dir GetXAxis();
		IDtk_Dir GetYAxis();
		bool IsNull();
		int SymbolType();
		IDtk_CompositeText Texts();
	}
}
