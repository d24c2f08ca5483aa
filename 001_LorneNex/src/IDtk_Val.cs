/*
 * A typed value whose kind comes from GetValType, with getters for char, double, int, int array,
 * point, direction, colour, string and UUID.
 */
namespace LorneNex
{
	public interface IDtk_Val : IPInvokeWrapper, System.IDisposable {
		char GetChar();
		IDtk_Dir GetDir();
		double GetDouble();
		int GetInt();
		IDtk_Tab<IDtk_Int32> GetIntArray();
		IDtk_Pnt GetPnt();
		IDtk_RGB GetRgb();
		string GetString();
		void GetUuid();
		int GetValType();
		bool IsNull();
	}
}
