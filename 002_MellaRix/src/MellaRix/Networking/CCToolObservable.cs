/*
 * Mirrors a tool's active state to other Photon clients. On the owning client the tool's activate
 * and deactivate events become RPCs to everyone else, and Synchronize sends a single player the
 * current state. Receivers run the RPC methods, which switch their own copy of the tool.
 */
using MellaRix.Tools;
using Photon.Pun;
using UnityEngine;

namespace MellaRix.Networking
{
    [RequireComponent(typeof(CCTool))]
    public abstract class CCToolObservable : MonoBehaviour, ISynchronizable
    {
        public virtual void Awake()
        {
            PhotonView = GetComponent<PhotonView>();
            Tool = GetComponent<CCTool>();
            // Only the owner listens to the tool events, so a remote copy switched by an RPC does
            // not send RPCs back out.
            if (PhotonView.IsMine)
            {
                Tool.OnActivated += OnActivated;
                Tool.OnDeactivated += OnDeactivated;
            }
        }

        protected PhotonView PhotonView { get; private set; }
        protected CCTool Tool { get; private set; }

        public virtual void Synchronize(int actorNumber)
        {
            // Only an active tool is announced, and only to that one player, so a player who joins
            // late still sees a tool that was already switched on.
            if (Tool.IsActive)
                PhotonView.RPC("ActivateTool", Singleton<NetworkUserManager>.Instance.GetNetworkUser(actorNumber).Player);
        }

        protected virtual void OnActivated()
        {
            PhotonView.RPC("ActivateTool", RpcTarget.Others);
        }

        protected virtual void OnDeactivated()
        {
            PhotonView.RPC("DeactivateTool", RpcTarget.Others);
        }

        [PunRPC]
        public virtual void ActivateTool()
        {
            Tool.Activate();
        }

        [PunRPC]
        public virtual void DeactivateTool()
        {
            Tool.Deactivate();
        }
    }
}
