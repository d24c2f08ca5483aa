/*
 * Texture mapping data: image path, image size and picture, mapping type, a transform, U and V
 * offsets, scales, flip and repeat flags, and a rotation angle.
 */
namespace LorneNex
{
	public interface IDtk_TextureInfos : IPInvokeWrapper, System.IDisposable {
		string GetImagePath();
		double GetImageSize();
		int GetMappingType();
		double GetRotateAngle();
		IDtk_Picture GetTextureImage();
		IDtk_Transfo GetTransfo();
		double GetUOffset();
		double GetUScale();
		double GetVOffset();
		double GetVScale();
		bool IsNull();
		bool IsUFlipped();
		bool IsURepeat();
		bool IsVFlipped();
		bool IsVRepeat();
	}
}
