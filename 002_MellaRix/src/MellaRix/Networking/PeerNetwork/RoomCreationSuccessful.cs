/*
 * Declares an empty internal class that has no members.
 */
using MellaRix.Networking.PeerNetwork;
using UnityEngine;
using Unity.WebRTC;

namespace MellaRix.Networking.PeerNetwork
{
    class RoomCreationSuccessful
    {

    }
}
