/*
 * Pairs a server address with its reported System.Version and checks that version against a fixed
 * minimum.
 */
namespace TELDEVEL.TeldevelLicenseManager
{
    public class CmServer : CmServerBase
    {
        private System.Version _version;

        public System.Version Version
        {
            get { return _version; }
        }

        public CmServer(string ipAddress, System.Version version)
            : base(ipAddress)
        {
            _version = version;
        }

        public CmServer(CmServerBase cmServerBase, System.Version version)
            : base(cmServerBase)
        {
            _version = version;
        }

        public bool HasRequiredVersion()
        {
            if (_version == null) return false;

            // A null version fails, and otherwise the version must be at least 6.10.2000.201:
            // 6.10.2000.200 fails and 6.11 passes.
            System.Version required_version = new System.Version("6.10.2000.201");
            if (_version.CompareTo(required_version) < 0) return false;
            return true;
        }
    }
}
