/*
 * Names the asset archive extensions zip and obb, with None as 0.
 */
namespace MellaRix.Data
{
    public enum AssetExtension
    {
        None = 0,
        zip = 1,
        obb = 2
    }
}
