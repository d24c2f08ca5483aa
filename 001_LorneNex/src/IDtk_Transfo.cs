/*
 * A transform that gives its origin, scale and X, Y and Z directions, and a string form.
 */
namespace LorneNex
{
	public interface IDtk_Transfo : IPInvokeWrapper, System.IDisposable {
		IDtk_Pnt GetOrigin();
		double GetScale();
		IDtk_Dir GetXdir();
		IDtk_Dir GetYdir();
		IDtk_Dir GetZdir();
		string ToString();
	}
}
