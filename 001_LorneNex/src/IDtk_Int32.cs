/*
 * A mutable integer box; IDtk_Component's layer lists are tabs of it.
 */
namespace LorneNex
{
	public interface IDtk_Int32 : IPInvokeWrapper, System.IDisposable {
		int GetValue();
		void SetValue(int value);
	}
}
