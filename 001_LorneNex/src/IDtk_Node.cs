namespace LorneNex
{
	/// <summary>
	/// Wraps a node of the read tree; only the GetDtk_ getter matching GetNodeType is expected to
	/// give a non-null handle.
	/// </summary>
	public interface IDtk_Node : IPInvokeWrapper, System.IDisposable {
		/// <summary>
		/// Codes of GetNodeType that the import tests for; the import's own constants use 1, 2, 4
		/// and 5 for body, mesh, FDT and text nodes.
		/// </summary>
		enum DtkObjectID {
			DTK_LAYERINFOSSET = 3
		}
		/// <summary>
		/// Index runs from 0 to GetNumChildren minus one.
		/// </summary>
		IDtk_Node GetChild(int index);
		IDtk_AxisSystem GetDtk_AxisSystem();
		IDtk_Body GetDtk_Body();
		IDtk_Drawing GetDtk_Drawing();
		IDtk_Fdt GetDtk_Fdt();
		IDtk_LayerInfosSet GetDtk_LayerInfosSet();
		IDtk_Mesh GetDtk_Mesh();
		uint GetID();
		IDtk_Info GetInfos();
		IDtk_Material GetMaterial();
		/// <summary>
		/// Positions run from 0 to GetNumMetaData minus one.
		/// </summary>
		IDtk_MetaData GetMetaData(int position);
		int GetNodeType();
		int GetNumChildren();
		int GetNumMetaData();
		bool IsNull();
		string Name();
	}
}
