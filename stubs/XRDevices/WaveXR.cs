// Stand-in for the HTC VIVE Wave XR plugin (Wave.XR.Loader; a device SDK, not rebuilt): its XR loader, plain, no device.
using UnityEngine.XR.Management;

namespace Wave.XR.Loader
{
    /// <summary>The Wave XR loader: no headset is ever found.</summary>
    public class WaveXRLoader : XRLoader
    {
    }
}
