/*
 * Stores the server address that decides between local and network access.
 */
namespace TELDEVEL.TeldevelLicenseManager
{
    public class CmServerBase
    {
        private string _ipAddress;
        
        public string IpAddress
        {
            get { return _ipAddress; }
        }

        public bool IsRemote
        {
            get { return _ipAddress != "localhost"; }
        }

        public CmServerBase(string ipAddress)
        {
            _ipAddress = ipAddress;
        }

        public CmServerBase(CmServerBase cmServerBase)
        {
            _ipAddress = cmServerBase.IpAddress;
        }
    }
}
