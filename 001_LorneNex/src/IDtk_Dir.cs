/*
 * A direction whose coordinates are read one by index or all as an array.
 */
namespace LorneNex
{
	public interface IDtk_Dir : IPInvokeWrapper, System.IDisposable {
		double GetCoord(int index);
		double[] GetValues();
	}
}
