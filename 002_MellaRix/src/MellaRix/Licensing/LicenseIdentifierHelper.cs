/*
 * Returns the VIEWER_VERSION text while the registered licence manager reports the free version.
 * Otherwise it returns an empty string, and it does the same when the lookup throws, after logging
 * the exception.
 */
using System;

namespace MellaRix.Licensing
{

    public static class LicenseIdentifierHelper
    {
        private const string VIEWER_VERSION = "Viewer";

        public static string GetIdentifier()
        {
            try
            {
                if (Singleton<ILicenseManager>.Instance.IsFreeVersion)
                {
                    return VIEWER_VERSION;
                }
            }
            catch (Exception e)
            {
                CCLogger.LogError(e);
            }
            return "";
        }
    }
}
