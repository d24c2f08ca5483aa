/*
 * An image exposed as a char tab or a byte array, with its file type, pixel and metric sizes,
 * origin and X and Y scales.
 */
namespace LorneNex
{
	public interface IDtk_Picture : IPInvokeWrapper, System.IDisposable {
		bool IsNull();
		IDtk_Tab<char> File();
		byte[] FileAsByteArray();
		int FileType();
		double MetricHeight();
		double MetricWidth();
		IDtk_Pnt Origin();
		int PixelHeight();
		int PixelWidth();
		double ScaleX();
		double ScaleY();
	}
}
