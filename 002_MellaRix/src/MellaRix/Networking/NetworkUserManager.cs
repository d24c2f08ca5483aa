/*
 * Tracks every networked user by Photon actor number and announces joins and leaves. Each User
 * registers itself when instantiated and unregisters when destroyed. Registering the local
 * player's user sets LocalUser, fires OnLocalUserJoin and opens a half-second window in which join
 * notifications for others are suppressed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using MellaRix.Notification;

// ReSharper disable once CheckNamespace
namespace MellaRix.Networking
{
    public class NetworkUserManager : Singleton<NetworkUserManager>
    {
        public ICollection<IUser> NetworkUsers => _networkUsers.Values;
        public System.Action<int> UserLeft = delegate { };
        public Action<IUser> OnLocalUserJoin = delegate { };
        public IUser LocalUser { get; private set; }

        private bool _currentlyJoining;
        /// <summary>
        /// Keyed by actor number; registering the same number again replaces the earlier user.
        /// </summary>
        private Dictionary<int, IUser> _networkUsers = new Dictionary<int, IUser>();

        public void RegisterNetworkUser(int actorNumber, IUser networkUser)
        {
            _networkUsers[actorNumber] = networkUser;

            // The local user gets no join notification of its own.
            if (actorNumber == PhotonNetwork.LocalPlayer.ActorNumber)
            {
                LocalUser = networkUser;
                OnLocalUserJoin.Invoke(networkUser);
                StartCoroutine(OnCurrentlyJoining());
                return;
            }

            // Outside a room, or within the 0.5 s window, the user is registered silently.
            if (PhotonNetwork.InRoom && !_currentlyJoining)
            {
                ShowNotificationJoin(networkUser);
            }
        }

        // We don't want to send any User Joined notifications while local user is joining
        private IEnumerator OnCurrentlyJoining()
        {
            _currentlyJoining = true;
            yield return new WaitForSeconds(0.5f);
            _currentlyJoining = false;
        }

        public void UnregisterNetworkUser(int actorNumber)
        {
            // Unknown actor numbers are ignored, so unregistering twice does nothing.
            if (!_networkUsers.TryGetValue(actorNumber, out var networkUser))
            {
                return;
            }

            // UserLeft fires before removal, so its handlers can still find the user with
            // GetNetworkUser.
            UserLeft(actorNumber);

            // Losing the local user only clears LocalUser. A remote leave is announced unless that
            // user is the master client or this client is no longer in a room.
            if (networkUser == LocalUser)
            {
                LocalUser = null;
            }
            else if (!networkUser.IsMasterClient && PhotonNetwork.InRoom)
            {
                ShowNotificationLeave(networkUser);
            }

            _networkUsers.Remove(actorNumber);
        }

        private void ShowNotificationLeave(IUser user)
        {
            Singleton<NotificationManager>.Instance.ShowNotification($"{user.Name} left", 5f);
        }
        private void ShowNotificationJoin(IUser user)
        {
            Singleton<NotificationManager>.Instance.ShowNotification($"{user.Name} joined", 5f);
        }

        public IUser GetNetworkUser(int actorNumber)
        {
            if (_networkUsers.TryGetValue(actorNumber, out var networkUser))
            {
                return networkUser;
            }
            return null;
        }
        
        public bool TryGetNetworkUser(int actorNumber, out IUser user)
        {
            return _networkUsers.TryGetValue(actorNumber, out user);
        }

        public IUser[] GetAllNetworkUsers()
        {
            // Copies into a fresh array, so callers can keep it while users register or leave;
            // order follows the dictionary's enumeration.
            IUser[] users = new IUser[_networkUsers.Count];
            int i = 0;

            foreach (IUser u in _networkUsers.Values)
            {
                users[i] = u;
                i++;
            }

            return users;
        }

        public IUser GetMasterNetworkUser()
        {
            // Both this lookup and the admin one return null when the stored actor number has no
            // registered user.
            _networkUsers.TryGetValue(UserPermissions.MasterUserID, out IUser networkUser);
            return networkUser;
        }

        public IUser GetAdminNetworkUser()
        {
            _networkUsers.TryGetValue(UserPermissions.AdminActorNumber, out IUser networkUser);
            return networkUser;
        }
    }
}
