/*
 * Ergonomics configuration task whose GameObject Unity forces to carry a PhotonView.
 */
using Photon.Pun;
using UnityEngine;

namespace MellaRix.Ergonomics
{
    [RequireComponent(typeof(PhotonView))]
    public class NetworkedConfigTask : ErgonomicsConfigTask
    {
    }
}
