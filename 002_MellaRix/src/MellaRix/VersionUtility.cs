/*
 * Returns the application version string that Unity reports through Application.version.
 */
using UnityEngine;

namespace MellaRix
{
    public static class VersionUtility
    {
        public static string GetVersion()
        {
            return Application.version;
        }
    }
}
