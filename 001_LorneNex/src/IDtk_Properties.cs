/*
 * A property entry given as type, title and value strings.
 */
namespace LorneNex
{
	public interface IDtk_Properties : IPInvokeWrapper, System.IDisposable {
		string GetPropertyType();
		string GetTitle();
		string GetValue();
	}
}
