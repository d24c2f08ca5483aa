/// <summary>
/// Encodes each FBX version as major times 1000 plus minor times 100, so 7.4 is 7400.
/// </summary>
public enum FbxVersion
{
    v6_0 = 6000,
    v6_1 = 6100,
    v7_0 = 7000,
    v7_1 = 7100,
    v7_2 = 7200,
    v7_3 = 7300,
    v7_4 = 7400,
    v7_5 = 7500
}
