/*
 * An oriented 2D box given by its middle centre point, X and Y lengths, and local axes.
 */
namespace LorneNex
{
	public interface IDtk_Oriented2dBBox : IPInvokeWrapper, System.IDisposable {
		IDtk_Pnt GetMiddleCenterPoint();
		double GetXLength();
		double GetYLength();
		bool IsNull();
		IDtk_Dir XLocalVector();
		IDtk_Dir YLocalVector();
	}
}
