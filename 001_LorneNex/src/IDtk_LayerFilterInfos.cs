/*
 * A named layer filter that reports whether a layer position is selected.
 */
namespace LorneNex
{
	public interface IDtk_LayerFilterInfos : IPInvokeWrapper, System.IDisposable {
		string GetDescription();
		string GetName();
		bool IsLayerSelected(int layerPos);
	}
}
