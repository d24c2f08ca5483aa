/*
 * Gives volumes by index below GetNumVolumes, plus a null check.
 */
namespace LorneNex
{
	public interface IDtk_Lump : IPInvokeWrapper, System.IDisposable {
		int GetNumVolumes();
		IDtk_Volume GetVolume(int index);
		bool IsNull();
	}
}
