/*
 * Gives an axis system's placement as a transform, plus a null check.
 */
namespace LorneNex
{
	public interface IDtk_AxisSystem : IPInvokeWrapper, System.IDisposable {
		IDtk_Transfo GetMatrix();
		bool IsNull();
	}
}
