/*
 * Shows body and hand warning panels to match a collision state and sends each state change to
 * every participant over Photon. WarningBodyCollision receives the state from the local collision
 * logic. The RPC then switches the panels on all clients, including the sender, through the
 * server.
 */
using MellaRix.Ergonomics.Warning;
using Photon.Pun;
using UnityEngine;

namespace MellaRix.Ergonomics
{
    public class WarningMessage : MonoBehaviour
    {
        public GameObject WarningMessageBodyPanel;
        public GameObject WarningMessageHandPanel;

        public GameObject BodyMessagePanel;
        public GameObject HandMessagePanel;

        private PhotonView _photonView;

        /// <summary>
        /// Last state sent. A call with the same state is dropped, so an RPC goes out only when the
        /// state changes.
        /// </summary>
        public int _defaultStage;

        protected void Start()
        {
            BodyMessagePanel.SetActive(false);
            HandMessagePanel.SetActive(false);

            _photonView = GetComponent<PhotonView>();

            _defaultStage = (int)State.IDLE;
        }

        /// <summary>
        /// For example, repeated HAND calls send one RPC, and the next BODY call sends another.
        /// </summary>
        public void WarningBodyCollision(int stage)
        {
            if (stage != _defaultStage)
            {
                _defaultStage = stage;
                WarningCollision(_defaultStage);
            }
        }

        private void WarningCollision(int stage)
        {
            // AllViaServer makes the sender receive its own RPC too, so every client, the sender
            // included, shows the panels from the same relayed call.
            _photonView.RPC(nameof(WarningCollisionLocal), RpcTarget.AllViaServer, stage);
        }

        [PunRPC]
        public void WarningCollisionLocal(int stage)
        {
            // Stage values that match none of the four states leave both panels unchanged.
            switch (stage)
            {
                case (int)State.IDLE:
                    BodyMessagePanel.SetActive(false);
                    HandMessagePanel.SetActive(false);
                    break;
                case (int)State.BODY:
                    BodyMessagePanel.SetActive(true);
                    HandMessagePanel.SetActive(false);
                    break;
                case (int)State.HAND:
                    BodyMessagePanel.SetActive(false);
                    HandMessagePanel.SetActive(true);
                    break;
                case (int)State.HAND_AND_BODY:
                    BodyMessagePanel.SetActive(true);
                    HandMessagePanel.SetActive(true);
                    break;
            }
        }
    }
}
