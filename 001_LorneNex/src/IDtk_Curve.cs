/*
 * A curve that converts to a polyline for a given tolerance.
 */
namespace LorneNex
{
	public interface IDtk_Curve : IPInvokeWrapper, System.IDisposable {
		bool IsNull();
		IDtk_Polyline ToPolyline(double tolerance);
	}
}
