/*
 * Keeps remote copies of a user's avatar in step with the owner's desktop or XR mode. The owning
 * client subscribes to the XRManager mode-switch events. On each switch it sends an RPC telling
 * other clients to show either the PC avatar or the VR avatar with its cloned hands. Synchronize
 * replays the owner's current mode to one late-joining player. The RPC handlers return early on
 * the owning client, so only remote copies are toggled.
 */
using Photon.Pun;
using UnityEngine;
using MellaRix.XRMode;

namespace MellaRix.Networking
{
    public class AvatarSwitcher : MonoBehaviourPun, ISynchronizable
    {
        private AbstractAvatarController _vrAvatar;
        private AbstractAvatarController _pcAvatar;
        [SerializeField] private GameObject _clonedHands;

        public void Initialize(AbstractAvatarController vrAvatar, AbstractAvatarController pcAvatar)
        {
            _vrAvatar = vrAvatar;
            _pcAvatar = pcAvatar;

            // Only the owning client listens for mode switches and broadcasts its starting state;
            // remote copies just wait for RPCs.
            if (photonView.IsMine)
            {
                Singleton<XRManager>.Instance.OnSwitchToXRMode += ActivateVRAvatar;
                Singleton<XRManager>.Instance.OnSwitchToDesktopMode += ActivatePCAvatar;
                InitializeState();
            }
        }

        public void Synchronize(int actorNumber)
        {
            SynchronizeCurrentState(actorNumber);
        }

        private void SynchronizeCurrentState(int actorNumber)
        {
            // Reads the mode of the machine running this call. When reached through
            // NetworkSynchronization's SynchronizeUser RPC, that machine is the owner, and the
            // result goes only to the requesting player.
            if (UserPermissions.IsDesktopMode)
            {
                ActivatePCAvatar(actorNumber);
                return;
            }

            ActivateVRAvatar(actorNumber);
        }

        private void SwitchAvatar(bool isDesktop)
        {
             if (isDesktop)
            {
                ActivatePCAvatar();
                return;
            }

            ActivateVRAvatar();
        }

        private void InitializeState()
        {
            if (photonView.IsMine)
            {
                SwitchAvatar(UserPermissions.IsDesktopMode);
            }
            else
            {
                SwitchAvatar(_pcAvatar.gameObject.activeSelf);
            }
        }

        private void ActivateVRAvatar()
        {
            ActivateVRAvatar(-1);
        }

        private void ActivateVRAvatar(int actorNumber)
        {
            // -1 marks a broadcast to every other client; any other value is looked up in
            // NetworkUserManager and sent to that single player.
            if (actorNumber == -1)
            {
                photonView.RPC("ActivateAvatarLocal", RpcTarget.Others, true);
                return;
            }

            photonView.RPC("ActivateAvatarLocal", Singleton<NetworkUserManager>.Instance.GetNetworkUser(actorNumber).Player, true);
        }

        private void ActivatePCAvatar()
        {
            ActivatePCAvatar(-1);
        }

        private void ActivatePCAvatar(int actorNumber)
        {
            if (actorNumber == -1)
            {
                photonView.RPC("ActivatePCAvatarLocal", RpcTarget.Others);
                return;
            }

            photonView.RPC("ActivatePCAvatarLocal", Singleton<NetworkUserManager>.Instance.GetNetworkUser(actorNumber).Player);
        }

        private void OnDestroy()
        {
            // Unsubscribes only where Initialize subscribed, and skips this when the XRManager
            // singleton no longer exists.
            if (photonView.IsMine && Singleton<XRManager>.Exists())
            {
                Singleton<XRManager>.Instance.OnSwitchToXRMode -= ActivateVRAvatar;
                Singleton<XRManager>.Instance.OnSwitchToDesktopMode -= ActivatePCAvatar;
            }
        }

        [PunRPC]
        private void ActivateAvatarLocal(bool enbleHeadAvatar)
        {
            // Returns on the owning client so only remote copies switch: PC avatar off, VR avatar
            // and cloned hands on.
            if (photonView.IsMine)
            {
                return;
            }

            _pcAvatar.gameObject.SetActive(false);
            _vrAvatar.gameObject.SetActive(true);
            _clonedHands.SetActive(true);
        }

        [PunRPC]
        private void ActivatePCAvatarLocal()
        {
            if (photonView.IsMine)
            {
                return;
            }

            _pcAvatar.gameObject.SetActive(true);
            _vrAvatar.gameObject.SetActive(false);
            _clonedHands.SetActive(false);
        }
    }
}
