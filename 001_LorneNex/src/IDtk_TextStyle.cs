/*
 * A text style given as integer attributes, font style and justification, character and line
 * sizes, pitch, ratio, slant and a font.
 */
namespace LorneNex
{
	public interface IDtk_TextStyle : IPInvokeWrapper, System.IDisposable {
		int Attributes();
		double CharHeight();
		double CharSpacing();
		double CharWidth();
		IDtk_Font Font();
		int FontStyle();
		bool IsNull();
		int Justification();
		double LineSpacing();
		double Pitch();
		double Ratio();
		double Slant();
	}
}
