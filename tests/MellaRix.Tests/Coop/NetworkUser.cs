using Leap.Unity;
using MellaRix.Graspable;
using MellaRix.Networking;
using MellaRix.Networking.Voice;
using MellaRix.Tools.PinchMovement;
using MellaRix.UI;
using UnityEngine;

namespace MellaRix.Tests.Coop
{
    /// <summary>A user's entry in NetworkUserManager, as a spawned user registers it (its avatar parts are not used here).</summary>
    internal sealed class NetworkUser : IUser
    {
        public NetworkUser(int actorNumber, string name, Photon.Realtime.Player player) => (ActorNumber, Name, Player) = (actorNumber, name, player);
        public int ActorNumber { get; }
        public string Name { get; }
        public Color Color => Color.white;
        public bool IsLocal => Player != null && Player.IsLocal;
        public bool IsMasterClient => false;
        public Photon.Realtime.Player Player { get; }
        public VoiceHandler VoiceCharacter => null;
        public CameraRig CameraRig => null;
        public UserStatus UserStatus => null;
        public MovementState MovementState => null;
        public HandModelManager HandModelManager => null;
        public GraspableMovement GraspableMovement => null;
        public void Synchronize(int actorNumber) { }
    }
}
