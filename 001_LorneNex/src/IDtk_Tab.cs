/*
 * A generic table read by index below GetSize, which also gives the name of its template class.
 */
namespace LorneNex
{
	public interface IDtk_Tab<T> : IPInvokeWrapper, System.IDisposable {
		T GetElement(int index);
		int GetSize();
		string GetTemplateClassName();
	}
}
