/*
 * Gives a dimension's two integer type codes and a null check.
 */
namespace LorneNex
{
	public interface IDtk_Dimension : IPInvokeWrapper, System.IDisposable {
		int GetBasicDimensionType();
		int GetDimensionType();
		bool IsNull();
	}
}
