using Leap.Unity;
using MellaRix.Graspable;
using MellaRix.Networking.Voice;
using MellaRix.Tools.PinchMovement;
using MellaRix.UI;
using Photon.Realtime;
using UnityEngine;

namespace MellaRix.Networking
{
    /// <summary>
    /// A user of a co-op session (the local one or a remote one), as NetworkUserManager keeps it:
    /// identity, colour, avatar parts and the Photon player to send to.
    /// </summary>
    public interface IUser
    {
        /// <summary>Photon actor number of the user's owner.</summary>
        int ActorNumber { get; }
        string Name { get; }
        Color Color { get; }
        /// <summary>True for the user of this machine.</summary>
        bool IsLocal { get; }
        /// <summary>True for the session's master user.</summary>
        bool IsMasterClient { get; }
        /// <summary>Target of RPCs meant for this user only.</summary>
        Player Player { get; }
        VoiceHandler VoiceCharacter { get; }
        CameraRig CameraRig { get; }
        UserStatus UserStatus { get; }
        MovementState MovementState { get; }
        HandModelManager HandModelManager { get; }
        /// <summary>Carries the objects this user grasps to the other users.</summary>
        GraspableMovement GraspableMovement { get; }

        /// <summary>Sends this user's avatar state to the given joining actor.</summary>
        void Synchronize(int actorNumber);
    }
}
