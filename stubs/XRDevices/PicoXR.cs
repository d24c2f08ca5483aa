// Stand-in for the Pico XR SDK (Unity.XR.PXR; a device SDK, not rebuilt): its XR loader, plain, no device.
using UnityEngine.XR.Management;

namespace Unity.XR.PXR
{
    /// <summary>The Pico XR loader: no headset is ever found.</summary>
    public class PXR_Loader : XRLoader
    {
    }
}
