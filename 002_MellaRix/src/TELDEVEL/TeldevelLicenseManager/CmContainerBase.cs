/*
 * Holds the mask, serial and server that identify a container. The copy constructor takes all
 * three values from another instance.
 */
namespace TELDEVEL.TeldevelLicenseManager
{
    public class CmContainerBase
    {
        protected int _mask;
        protected double _serial;
        protected CmServer _server;

        public double Serial
        {
            get { return _serial; }
        }

        public int Mask
        {
            get { return _mask; }
        }

        public CmServer Server
        {
            get { return _server; }
        }

        public bool CreateAutomatically
        {
            // True only for the pair 0 and 0, which CmContainer.HasRequiredVersion treats as
            // exempt from its own version test.
            get { return _mask == 0 && _serial == 0; }
        }

        public CmContainerBase(int mask, double serial, CmServer server)
        {
            _mask = mask;
            _serial = serial;
            _server = server;
        }

        public CmContainerBase(CmContainerBase cmContainerBase)
        {
            _mask = cmContainerBase.Mask;
            _serial = cmContainerBase.Serial;
            _server = cmContainerBase.Server;
        }


        public override string ToString()
        {
            // Mask 130 and serial 12345 give "130-12345".
            return string.Format("{0}-{1}", _mask, _serial);
        }
    }
}
