/*
 * Describes one component of an opened document: its names, path, file version, unit scale,
 * transform, material and metadata. Its children and metadata are reached by index, bounded by
 * GetNumChildren and GetNumMetaData. Its current, visible and selectable layers can be both read
 * and replaced.
 */
namespace LorneNex
{
	public interface IDtk_Component : IPInvokeWrapper, System.IDisposable {
		int ComponentAvailability();
		int ComponentType();
		string FullPathName();
		IDtk_Component GetChild(int index);
		string GetFileVersion();
		double GetConceptionUnitScale();
		int GetCurrentLayer();
		uint GetID();
		IDtk_Info GetInfos();
		IDtk_Material GetMaterial();
		IDtk_MetaData GetMetaData(int position);
		int GetNumChildren();
		int GetNumMetaData();
		/// <summary>
		/// Layer lists come out and go back in as IDtk_Tab of IDtk_Int32, the same shape that the
		/// setters below take.
		/// </summary>
		IDtk_Tab<IDtk_Int32> GetSelectableLayers();
		string GetSiblingName();
		IDtk_Tab<IDtk_Int32> GetVisibleLayers();
		string InstanceName();
		bool IsNull();
		string Name();
		void SetCurrentLayer(int inCurrentLayer);
		void SetSelectableLayers(IDtk_Tab<IDtk_Int32> inSelectableLayers);
		void SetVisibleLayers(IDtk_Tab<IDtk_Int32> inVisibleLayers);
		IDtk_Transfo TransformationMatrix();
	}
}
