/*
 * A string wrapper read through c_string or GetValue and written through SetValue.
 */
namespace LorneNex
{
	public interface IDtk_String : IPInvokeWrapper, System.IDisposable {
		string c_string();
		string GetValue();
		bool IsNull();
		void SetValue(string val);
	}
}
