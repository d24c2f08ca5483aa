/*
 * Layers and layer filters addressed by position below GetNumLayers and GetNumLayerFilters, with
 * names, IDs and defaults; only a layer's name can be written.
 */
namespace LorneNex
{
	public interface IDtk_LayerInfosSet : IPInvokeWrapper, System.IDisposable {
		bool IsNull();
		int GetDefaultLayer();
		int GetDefaultLayerFilter();
		IDtk_LayerFilterInfos GetLayerFilterByPos(int layerFilterPos);
		uint GetLayerID(int layerPos);
		string GetLayerName(int layerPos);
		int GetNumLayerFilters();
		int GetNumLayers();
		void SetLayerName(int layerPos, string name);
	}
}
