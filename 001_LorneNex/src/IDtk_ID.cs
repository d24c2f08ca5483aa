/*
 * Wraps an unsigned integer value returned by GetValue.
 */
namespace LorneNex
{
	public interface IDtk_ID : IPInvokeWrapper, System.IDisposable {
		uint GetValue();
	}
}
