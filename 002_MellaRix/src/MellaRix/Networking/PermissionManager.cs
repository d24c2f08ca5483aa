/*
 * Declares an empty singleton that requires a PhotonView alongside it.
 */
using Photon.Pun;
using UnityEngine;

namespace MellaRix.Networking
{

    [RequireComponent(typeof(PhotonView))]
    public class PermissionManager : Singleton<PermissionManager>
    {
    }
}
