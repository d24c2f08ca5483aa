/*
 * Names texture rendering types, which are marked serializable, and VR device types; both enums
 * use None as 0.
 */
namespace MellaRix.Configuration
{
    [System.Serializable]
    public enum TextureRenderingType
    {
        None = 0,
        Transparent = 1,
        Fade = 2,
        Cutout = 3
    }

    public enum VRDevicesType
    {
        None = 0,
        Meta = 1,
        Pico = 2,
        PicoUltra = 3,
        Vive = 4,
        ViveVR = 5,
        ViveHandVR = 6,
        HTCVR = 7,
        WindowsMRVR = 8
    }
}
