namespace LorneNex
{
	/// <summary>
	/// Component types returned as an integer by IDtk_Component.ComponentType (a method, so the
	/// enum can't be nested under that name).
	/// </summary>
	public enum Dtk_EnumComponentType {
		DTK_PARTCOMPONENT = 1
	}
}
