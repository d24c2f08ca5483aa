/*
 * An opened document that gives its root component and fills a ref tab with the names of missing
 * components.
 */
namespace LorneNex
{
	public interface IDtk_MainDoc : IPInvokeWrapper, System.IDisposable {
		void GetMissingComponentList(ref IDtk_Tab<IDtk_String> stringTab);
		bool IsNull();
		IDtk_Component RootComponent();
	}
}
