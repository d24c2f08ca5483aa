/*
 * Describes a license container identified by a mask and serial on a CmServer, and adds a CmActId
 * string, a name and a version. HasRequiredVersion needs both this container's version check and
 * the server's check to pass, unless the container is marked for automatic creation.
 */
using System;

namespace TELDEVEL.TeldevelLicenseManager
{
    public class CmContainer : CmContainerBase
    {
        private string _cmActId;
        private Version _version;
        private string _containerName;

        public string Version
        {
            // Formats the major part and a two-digit minor part, so version 3.5 gives "3.05".
            get { return string.Format("{0}.{1:00}", _version.Major, _version.Minor); }
        }

        public string CmActId
        {
            get { return _cmActId; }
        }

        public string ContainerName
        {
            get { return _containerName; }
        }

        public CmContainer(int mask, double serial, CmServer server, Version version, string cmActId, string name)
            : base(mask, serial, server)
        {
            _version = version;
            _cmActId = cmActId;
            _containerName = name;
        }


        public CmContainer(CmContainerBase cmContainerBase, Version version, string cmActId, string name)
            : base(cmContainerBase)
        {
            _version = version;
            _cmActId = cmActId;
            _containerName = name;
        }

        public bool HasRequiredVersion()
        {
            // When mask and serial are both zero, the container's own version test is skipped and
            // only the server's version decides.
            if (CreateAutomatically) return (Server.HasRequiredVersion());

            // Otherwise the container needs a non-null version of at least 3.0, so 2.9 fails and
            // 3.0 passes.
            if (_version == null) return false;
            Version required_version = new Version("3.0");
            if (_version.CompareTo(required_version) < 0) return false;
            return (Server.HasRequiredVersion());
        }
    }
}
