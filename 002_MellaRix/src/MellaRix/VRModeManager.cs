/*
 * Declares an empty singleton component with no members of its own.
 */
using MellaRix.Networking;
using UnityEngine;

namespace MellaRix
{
    public class VRModeManager : Singleton<VRModeManager>
    {

    }
}
