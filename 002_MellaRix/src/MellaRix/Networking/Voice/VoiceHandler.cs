/*
 * Attaches a voice object to its owner's avatar. At Start it looks up the network user by the
 * PhotonView owner's actor number and makes the FollowBehaviour track that user's main camera.
 * Each frame it shows or hides the user's speaker status from PhotonVoiceView.IsSpeaking.
 */
using MellaRix.Networking.Voice;
using MellaRix.User;
using Photon.Pun;
using Photon.Voice.PUN;
using UnityEngine;
using MellaRix.Utilities;

namespace MellaRix.Networking.Voice
{
    [RequireComponent(typeof(PhotonVoiceView))]
    [RequireComponent(typeof(PhotonView))]
    [RequireComponent(typeof(FollowBehaviour))]
    public class VoiceHandler : MonoBehaviour
    {
        private PhotonView _photonView;
        private Transform _targetAvatar;
        private PhotonVoiceView _photonVoiceView;
        private IUser _user;

        private void Start()
        {
            _photonView = GetComponent<PhotonView>();
            _photonVoiceView = GetComponent<PhotonVoiceView>();

            // The owner's network user must already be registered when Start runs.
            _user = Singleton<NetworkUserManager>.Instance.GetNetworkUser(_photonView.OwnerActorNr);
            _targetAvatar = _user.CameraRig.MainCamera;
            FollowBehaviour followAvatar = GetComponent<FollowBehaviour>();
            followAvatar.Target = _targetAvatar;
        }

        private void Update()
        {
            EnabledSpeaker();
        }

        private void EnabledSpeaker()
        {
            if (_photonVoiceView.IsSpeaking)
                _user.UserStatus.ShowSpeaker();
            else
                _user.UserStatus.HideSpeaker();
        }
    }
}
