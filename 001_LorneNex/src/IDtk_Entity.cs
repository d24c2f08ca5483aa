/*
 * A generic entity that gives an integer type code and a null check.
 */
namespace LorneNex
{
	public interface IDtk_Entity : IPInvokeWrapper, System.IDisposable {
		int GetDtkType();
		bool IsNull();
	}
}
