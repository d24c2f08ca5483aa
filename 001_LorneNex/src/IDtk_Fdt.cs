/*
 * An Fdt entry that gives its info, zoom and display attributes, a transform matrix and a nested
 * 2D entity.
 */
namespace LorneNex
{
	public interface IDtk_Fdt : IPInvokeWrapper, System.IDisposable {
		IDtk_Info GetInfos();
		bool GetIsZoomableAttribute();
		int GetScreenDisplayAttribute();
		bool IsNull();
		IDtk_2dEntity Sub2DEntity();
		IDtk_Transfo TransformationMatrix();
	}
}
