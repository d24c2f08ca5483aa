/*
 * A point whose coordinates are read one by index or all as an array.
 */
namespace LorneNex
{
	public interface IDtk_Pnt : IPInvokeWrapper, System.IDisposable {
		double GetCoord(int index);
		double[] GetValues();
	}
}
