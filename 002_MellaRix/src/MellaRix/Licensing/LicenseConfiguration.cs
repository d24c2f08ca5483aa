/*
 * Two serializable shapes of licence data: LicenseConfiguration_v1 is what a licence file holds,
 * and LicenseConfiguration is the reduced form that version 0 files are signed over. The explicit
 * cast copies the four shared fields and drops formats, modules and identifiers. Both field
 * layouts are part of the signed bytes.
 */
using System;
using System.Xml.Serialization;

namespace MellaRix.Licensing
{
    [Serializable]
    public class LicenseConfiguration_v1
    {
        public string CompanyName = "";
        public DateTime ExpirationDate = DateTime.Today;
        public string HostID = "";
        public LicenseType LicenseType;
        public FileFormat.FormatID[] SupportedFileFormats;
        public Module.ModuleID[] ActiveModules;
        public string[] ApplicationIdentifiers;
    }
    [Serializable]
    public class LicenseConfiguration
    {
        public string CompanyName = "";
        public DateTime ExpirationDate = DateTime.Today;
        public string HostID = "";
        public LicenseType LicenseType;
        public static explicit operator LicenseConfiguration(LicenseConfiguration_v1 v)
        {
            return new LicenseConfiguration()
            {
                CompanyName = v.CompanyName,
                ExpirationDate = v.ExpirationDate,
                HostID = v.HostID,
                LicenseType = v.LicenseType,
            };
        }
    }
}
