/*
 * Brings a newly ready client up to date with the room. Once the local assembly tree finishes
 * loading, the client makes sure network transmission is running. When in an online room it then
 * asks the master for state and broadcasts SynchronizeUser, so every other client sends its own
 * user's state to it. The master queues these requests and drains them in Update only while its
 * own assembly tree is loaded. It then pushes scene transforms, commands, selection, tools,
 * teleport points, graspables and other manager state to each requester still registered.
 */
using System;
using System.Collections.Generic;
using Photon.Pun;
using ExitGames.Client.Photon;
using MellaRix.Ergonomics;
using MellaRix.Selection;
using MellaRix.Tools;
using MellaRix.Tools.Graspable;
using MellaRix.Tools.SelectionTool;
using MellaRix.Tools.Teleport;
using MellaRix.UI;

namespace MellaRix.Networking
{
    public class NetworkSynchronization : Singleton<NetworkSynchronization>
    {
        /// <summary>
        /// Starts with an empty delegate so invoking it needs no null check; Awake adds
        /// UserSynchronization to it.
        /// </summary>
        public Action OnUserSynchronization = () => { };
        
        private PhotonView _photonView;
        /// <summary>
        /// Actor numbers of clients waiting for the master to send them state; filled by
        /// RequestSynchronization and emptied by Update.
        /// </summary>
        private Queue<int> _requestQueue = new Queue<int>();
        private bool _assemblyTreeLoaded;

        private void Awake()
        {
            base.Awake();
            Singleton<AssemblyTreeDesktop>.Instance.OnFinishedAssemblyTree += OnFinishedAssemblyTree;
            Singleton<ApplicationManager>.Instance.OnEnvironmentCleared += EnvironmentCleared;
            OnUserSynchronization += UserSynchronization;
        }

        private void UserSynchronization()
        {
            // Transmission is restarted even outside an online room; the room check only gates the
            // RPCs below.
            if (!Singleton<NetworkSuspensionManager>.Instance.NetworkTransmissionEnabled)
            {
                Singleton<NetworkSuspensionManager>.Instance.StartNetworkTransmission();
            }

            if (!UserPermissions.IsInOnlineRoom)
            {
                return;
            }

            SynchronizationRequestFromMaster();
            _photonView.RPC("SynchronizeUser", RpcTarget.Others, UserPermissions.LocalUserID);
        }
        
        private void Start()
        {
            _assemblyTreeLoaded = false;
            _photonView = GetComponent<PhotonView>();
        }

        private void EnvironmentCleared()
        {
            // Clearing the environment stops the master serving queued requests until the next
            // assembly tree finishes loading.
            _assemblyTreeLoaded = false;
        }

        public void SynchronizationRequestFromMaster()
        {
            // The master is the source of the state, so it never asks itself.
            if (UserPermissions.IsMaster)
            {
                return;
            }

            _photonView.RPC("RequestSynchronization", RpcTarget.MasterClient, UserPermissions.LocalUserID);
        }

        [PunRPC]
        public void RequestSynchronization(int actorNr)
        {
            // Requests are only queued here because the master may still be loading; Update serves
            // them later.
            _requestQueue.Enqueue(actorNr);
        }

        private void OnFinishedAssemblyTree()
        {
            _assemblyTreeLoaded = true;
            UserSynchronization();
        }

        [PunRPC]
        public void SynchronizeUser(int actorNr)
        {
            // Runs on each other client: that client's own local user answers the requester, for a
            // User by sending its avatar mode through AvatarSwitcher. Nothing happens if no local
            // user is registered yet.
            IUser user = UserPermissions.LocalUser;
            user?.Synchronize(actorNr);
        }

        private void Synchronize(int actorNr)
        {
            // Scene transforms go first, then each manager in this fixed order, all aimed at the
            // same actor.
            SynchronizationScene(actorNr);
            SynchronizationCommand(actorNr);
            SynchronizationIsolatedComponents(actorNr);
            SynchronizationSelection(actorNr);
            SynchronizationFloor(actorNr);
            SynchronizationErgonomicsSystem(actorNr);
            SynchronizationToolsManager(actorNr);
            SynchronizationTeleportPoints(actorNr);
            SynchronizationGraspableObjects(actorNr);
            SynchronizationOutlineEffectsManager(actorNr);
            SynchronizationAdmin(actorNr);
        }

        private void SynchronizationToolsManager(int actorNr)
        {
            Singleton<ToolsManager>.Instance.Synchronize(actorNr);
        }
        
        private void SynchronizationOutlineEffectsManager(int actorNr)
        {
            Singleton<SelectionToolManager>.Instance.SelectionToolNetwork.Synchronize(actorNr);
        }

        private void SynchronizationFloor(int actorNr)
        {
        }

        private void SynchronizationSelection(int actorNr)
        {
            Singleton<SelectionManager>.Instance.Synchronize(actorNr);
        }

        private void SynchronizationIsolatedComponents(int actorNr)
        {
        }

        private void SynchronizationScene(int actorNr)
        {
            Singleton<SceneTransformSynchronization>.Instance.Synchronize(actorNr);
        }

        private void SynchronizationCommand(int actorNr)
        {
            Singleton<ICommandManager>.Instance.Synchronize(actorNr);
        }

        /// <summary>
        /// ErgonomicsSystem is sent only when its instance implements ISynchronizable; otherwise
        /// the step is skipped.
        /// </summary>
        private void SynchronizationErgonomicsSystem(int actorNr)
        {
            (Singleton<ErgonomicsSystem>.Instance as ISynchronizable)?.Synchronize(actorNr);
        }

        private void SynchronizationAdmin(int actorNr)
        {
            Singleton<WorkPermissionManager>.Instance.Synchronize(actorNr);
        }
        private void SynchronizationTeleportPoints(int actorNr)
        {
            Singleton<TeleportToolManager>.Instance.Synchronize(actorNr);
        }
        
        private void SynchronizationGraspableObjects(int actorNr)
        {
            Singleton<GraspableManager>.Instance.Synchronize(actorNr);
        }

        private void Update()
        {
            if (!UserPermissions.IsMaster || !_assemblyTreeLoaded)
            {
                return;
            }

            while (_requestQueue.Count > 0)
            {
                int actorNr = _requestQueue.Dequeue();
                // A requester that left before being served is dropped from the queue without any
                // RPC.
                if (Singleton<NetworkUserManager>.Instance.GetNetworkUser(actorNr) != null)
                {
                    Synchronize(actorNr);
                }
            }
        }
    }
}
