/*
 * Keeps the chosen outline effect type in step across a Photon session. A local change is applied
 * at once and then sent by RPC to the other clients. A player who joins later is brought up to
 * date through Synchronize, which only sends from the master's own view. Every path ends in
 * SetLocalEffect, which stores the type and raises OutlineEffectsManager's OnEffectChange event,
 * so listeners react the same way to local, remote and late-join changes.
 */
using MellaRix.Networking;
using Photon.Pun;
using UnityEngine;

namespace MellaRix.Outline
{
    public class OutlineEffectsNetwork : MonoBehaviour, ISynchronizable
    {
        [SerializeField] private EffectType _currentEffect;
        public EffectType CurrentEffect { get => _currentEffect; }

        private PhotonView _photonView;

        void Start()
        {
            _photonView = GetComponent<PhotonView>();
        }

        public void SetEffectVisible(EffectType effectType)
        {
            SetLocalEffect(effectType);
            if (UserPermissions.IsConnected)
            {
                // RpcTarget.Others leaves out the sender, which has already applied the effect
                // above.
                _photonView.RPC("NetworkSetEffect", RpcTarget.Others, effectType);
            }
        }

        [PunRPC]
        void NetworkSetEffect(EffectType active)
        {
            SetLocalEffect(active);
        }
        
        /// <summary>
        /// Sets the effect to be currently applied on this camera and invokes the OnEffectChange event
        /// </summary>
        private void SetLocalEffect(EffectType active)
        {
            Debug.Log($"SetLocalEffect = {active}");

            _currentEffect = active;
            OutlineEffectsManager.Instance.OnEffectChange.Invoke(active);
        }

        public void Synchronize(int actorNumber)
        {
            if (_photonView.IsMine && UserPermissions.IsMaster)
            {
                _photonView.RPC("LocalEffectSynchronization", NetworkUserManager.Instance.GetNetworkUser(actorNumber).Player, CurrentEffect);
            }
        }

        [PunRPC]
        void LocalEffectSynchronization(EffectType active)
        {
            // A joining client that is not in desktop mode gets None instead of MeshEffect.
            if (active == EffectType.MeshEffect && !UserPermissions.IsDesktopMode) active = EffectType.None;
            SetLocalEffect(active);
        }
    }
}
