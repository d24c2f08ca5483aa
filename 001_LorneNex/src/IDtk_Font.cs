/*
 * A font that gives its name and a null check.
 */
namespace LorneNex
{
	public interface IDtk_Font : IPInvokeWrapper, System.IDisposable {
		bool IsNull();
		string Name();
	}
}
