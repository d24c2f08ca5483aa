/*
 * Gives shells by index below GetNumShells, plus a null check.
 */
namespace LorneNex
{
	public interface IDtk_Volume : IPInvokeWrapper, System.IDisposable {
		int GetNumShells();
		IDtk_Shell GetShell(int index);
		bool IsNull();
	}
}
