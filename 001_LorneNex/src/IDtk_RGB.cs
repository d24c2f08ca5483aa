/*
 * A colour read by element index or as an array, with alpha, colour and filled flags.
 */
namespace LorneNex
{
	public interface IDtk_RGB : IPInvokeWrapper, System.IDisposable {
		int[] GetAsArray();
		int GetElement(int index);
		bool HasAlpha();
		bool HasColor();
		bool IsFilled();
	}
}
