namespace LorneNex
{
	/// <summary>
	/// Wraps a native 2D entity; ShouldDestroy decides whether disposing this wrapper also frees
	/// the native object.
	/// </summary>
	public interface IDtk_2dEntity : IPInvokeWrapper, System.IDisposable {
		/// <summary>
		/// Codes of GetDtkType that the import tests for; 0 means none.
		/// </summary>
		enum DtkType {
			DTK_FDT_SYMBOL = 1
		}
		bool ShouldDestroy { get; set; }
		int GetDtkType();
		/// <summary>
		/// A wrapper can hold a null native handle, so call IsNull before other members.
		/// </summary>
		bool IsNull();
	}
}
