/*
 * Render data with a name, render file path and texture, plus a null check.
 */
namespace LorneNex
{
	public interface IDtk_RenderInfos : IPInvokeWrapper, System.IDisposable {
		string GetName();
		string GetRenderFilePath();
		IDtk_TextureInfos GetTexture();
		bool IsNull();
	}
}
