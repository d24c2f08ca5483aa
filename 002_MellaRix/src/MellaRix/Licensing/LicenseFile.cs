/*
 * Root of each licence XML file: the configuration, its Base64 signature and a format version.
 * XR_EASY_ID is the application identifier that a file must list.
 */
using System;

namespace MellaRix.Licensing
{
    [Serializable]
    public class LicenseFile
    {
        public LicenseConfiguration_v1 License;
        public string Checksum;
        public int Version;
        public static readonly string XR_EASY_ID = "XR-EASY";
    }

}
