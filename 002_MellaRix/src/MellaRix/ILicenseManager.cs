using System.Collections.Generic;
using MellaRix.Licensing;

namespace MellaRix
{
    /// <summary>
    /// The scene's licence source, reached as Singleton&lt;ILicenseManager&gt;.Instance: the licence
    /// check (LicenseManager) or, in the editor, the all-formats proxy (ProxyLicenseManager). The
    /// bool argument chooses the Teldevel (CodeMeter) licence over the licence file.
    /// </summary>
    public abstract class ILicenseManager : Singleton<ILicenseManager>
    {
        /// <summary>
        /// True while the app runs as the free Viewer.
        /// </summary>
        public abstract bool IsFreeVersion { get; }

        /// <summary>
        /// True when the licence comes from a Teldevel container or licence file.
        /// </summary>
        public abstract bool IsTeldevelLicense { get; }

        public abstract List<FileFormat.FormatID> GetSupportedFileFormats(bool teldevelLicenseCheck);

        public abstract LicenseType GetActiveLicense(bool teldevelLicenseCheck);

        public abstract List<Module.ModuleID> GetActiveModules(bool teldevelLicenseCheck);
    }
}
