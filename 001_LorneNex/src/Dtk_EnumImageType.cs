namespace LorneNex
{
	/// <summary>
	/// Image types returned as an integer by IDtk_Picture.FileType; Dtk_None (0) means no image.
	/// </summary>
	public enum Dtk_EnumImageType {
		Dtk_None = 0,
		Dtk_RGB24 = 1,
		Dtk_RGBA = 2,
		Dtk_FileBMP = 3,
		Dtk_FileTIF = 4
	}
}
