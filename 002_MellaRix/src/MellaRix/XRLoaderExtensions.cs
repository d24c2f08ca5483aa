/*
 * Converts between XR loader instances and the XRPlatform enum in both directions. GetPlatform
 * matches on the loader's runtime type. GetLoader returns the first loader of the matching type
 * from the XR manager's loader list.
 */
using System.Linq;
using UnityEngine.XR.Management;
using Unity.XR.PXR;
using UnityEngine.XR.OpenXR;
using Wave.XR.Loader;

namespace MellaRix
{
    public static class XRLoaderExtensions
    {
        public static XRPlatform GetPlatform(this XRLoader loader)
        {
            switch (loader)
            {
                case PXR_Loader _:
                    return XRPlatform.Pico;
                // OpenXR maps to PCVR, while GetLoader maps Meta to the OpenXR loader, so Meta →
                // loader → platform comes back as PCVR.
                case OpenXRLoader _:
                    return XRPlatform.PCVR;
                case WaveXRLoader _:
                    return XRPlatform.Vive;
                // Type patterns never match null, so a null loader reaches this case rather than
                // one of the cases above.
                case null:
                    return XRPlatform.None;
                default:
                    return XRPlatform.Unknown;
            }
        }

        public static XRLoader GetLoader(this XRPlatform xrPlatform)
        {
            switch (xrPlatform)
            {
                case XRPlatform.Pico:
                    // FirstOrDefault yields null when the list holds no loader of that type.
                    return Singleton<MellaRix.XRMode.XRManager>.Instance.XRLoaders.Where(x => x is PXR_Loader)
                        .FirstOrDefault();
                case XRPlatform.Meta:
                    return Singleton<MellaRix.XRMode.XRManager>.Instance.XRLoaders
                        .Where(x => x is OpenXRLoader).FirstOrDefault();
                case XRPlatform.Vive:
                    return Singleton<MellaRix.XRMode.XRManager>.Instance.XRLoaders.Where(x => x is WaveXRLoader)
                        .FirstOrDefault();
                // PCVR, Windows, None and Unknown have no loader and return null.
                default:
                    return null;
            }
        }
    }
}
