/*
 * Read-only material values exposed as float getters, plus a picture and a null check.
 */
namespace LorneNex
{
	public interface IDtk_Material : IPInvokeWrapper, System.IDisposable {
		float Ambient { get; }
		float Density { get; }
		float Diffuse { get; }
		IDtk_Picture Picture { get; }
		float Reflectivity { get; }
		float Refraction { get; }
		float Roughness { get; }
		float Specular { get; }
		float Transparency { get; }
		bool IsNull();
	}
}
