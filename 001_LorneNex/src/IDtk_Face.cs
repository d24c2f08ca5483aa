/*
 * A face handle that gives its info record and a null check.
 */
namespace LorneNex
{
	public interface IDtk_Face : IPInvokeWrapper, System.IDisposable {
		IDtk_Info GetInfos();
		bool IsNull();
	}
}
