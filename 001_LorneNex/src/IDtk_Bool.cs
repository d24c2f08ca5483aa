/*
 * Wraps a boolean value that is read through IsTrue.
 */
namespace LorneNex
{
	public interface IDtk_Bool : IPInvokeWrapper, System.IDisposable {
		bool IsTrue();
	}
}
