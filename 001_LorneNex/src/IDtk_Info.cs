/*
 * Holds an entity's named attributes, which can be added, looked up, listed or removed, along with
 * its colour, layer, material, names, properties, curve thickness and render info.
 */
namespace LorneNex
{
	public interface IDtk_Info : IPInvokeWrapper, System.IDisposable {
		void AddAttribute(IDtk_String name, IDtk_Val val);
		/// <summary>
		/// FindAttribute, GetProperties and ListAllAttributes return their results through ref
		/// arguments instead of return values.
		/// </summary>
		void FindAttribute(IDtk_String name, ref IDtk_Val val);
		int GetBlankedStatus();
		IDtk_RGB GetColor();
		string GetConfigurationName();
		double GetCurveThicknessInMM();
		int GetLayer();
		IDtk_Material GetMaterial();
		int GetMatId();
		string GetName();
		string GetPersistentName();
		void GetProperties(ref IDtk_Tab<IDtk_Properties> propertiesList);
		IDtk_RenderInfos GetRenderInfos();
		bool IsNull();
		void ListAllAttributes(ref IDtk_Tab<IDtk_String> tabKeys);
		void RemoveAttribute(IDtk_String name);
	}
}
