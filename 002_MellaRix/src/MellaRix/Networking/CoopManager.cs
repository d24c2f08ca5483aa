/*
 * Turns incoming session codes into Photon room joins, one at a time, and moves the local user
 * between online co-op rooms and an offline room. CoopRoomChange drives the flow: it leaves any
 * current online room, reconnects, then either creates the room as host or queues the code through
 * JoinCoop. Update drains that queue through ConnectionAttempt, which starts
 * NetworkManager.ConnectAndJoin only while no join is in flight. The shared state across these
 * steps is _startJoin, which IsStartJoin sets and IsEndJoin or the 30-second timeout in JoinCoop
 * clear. A failed room join falls back to EnterOfflineRoom.
 */
using MellaRix.UI;
using MellaRix.VRInput;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Networking
{
    public class CoopManager : Singleton<CoopManager>
    {
        /// <summary>
        /// True while a dequeued join is in flight; while it is set, ConnectionAttempt leaves the
        /// queue alone.
        /// </summary>
        private bool _startJoin;

        // 큐 동기제어
        private readonly object _queueLock = new object();
        // 접근코드 대기열
        private readonly Queue<string> _messageQueue = new Queue<string>();

        /// <summary>
        /// Time.time after which a still-set _startJoin counts as stale, e.g. an attempt started at
        /// t=100 can be reset by a code arriving after t=130.
        /// </summary>
        private float _reconectTime;

        private void Awake()
        {
            base.Awake();
            // Join outcomes from NetworkManager route here: success and general failure end the
            // in-flight join, while a room-join failure drops the user into the offline room.
            Singleton<NetworkManager>.Instance.OnJoinSuccessful += () => JoinSuccessful();
            Singleton<NetworkManager>.Instance.OnJoinFailed += JoinFailed;
            Singleton<NetworkManager>.Instance.OnRoomJoinFailed += JoinRoomFailed;
            _startJoin = false;
        }

        private void JoinRoomFailed(short arg1, string arg2)
        {
            EnterOfflineRoom();
        }

        private void JoinFailed(short arg1, string arg2)
        {
            // Reading IsEndJoin clears _startJoin as a side effect, so a failed join frees the
            // queue for the next code.
            if (IsEndJoin)
            {
                return;
            }
        }

        /// <summary>
        /// Runs the success path, which clears the in-flight flag for users who are not master.
        /// </summary>
        public void OffLine()
        {
            JoinSuccessful();
        }

        private void JoinSuccessful()
        {
            // Masters return before IsEndJoin is read, so for them _startJoin is not cleared here.
            if (UserPermissions.IsMaster)
            {
                return;
            }

            if (IsEndJoin)
            {
                return;
            }
        }

        private void Update()
        {
            // Runs every frame and does nothing while the queue is empty; otherwise it makes one
            // attempt per frame, which ConnectionAttempt skips while a join is pending.
            if (_messageQueue.Count <= 0)
            {
                return;
            }

            ConnectionAttempt();
        }

        /// <summary>
        /// Returns true only on the call that flips _startJoin from false to true, and false if it
        /// was already set; the assignment's value is the returned value.
        /// </summary>
        private bool IsStartJoin
        {
            get
            {
                if (!_startJoin)
                {
                    lock (_queueLock)
                    {
                        return _startJoin = true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Returns false when it clears a set flag and true when the flag was already clear, so a
        /// caller's if (IsEndJoin) return exits only when no join was in progress.
        /// </summary>
        private bool IsEndJoin
        {
            get
            {
                if (_startJoin)
                {
                    lock (_queueLock)
                    {
                        return _startJoin = false;
                    }
                }

                return true;
            }
        }

        private void ConnectionAttempt()
        {
            if (!_startJoin)
            {
                string sessionID = _messageQueue.Dequeue();
                // GetType is called only to evaluate IsStartJoin, whose getter sets _startJoin;
                // this has to precede the next frame's Update so no second code is dequeued while
                // this one connects.
                IsStartJoin.GetType();
                ConnectAndJoin(sessionID);
                // Opens the 30-second window that JoinCoop checks before forcing the flag clear.
                _reconectTime = Time.time + 30.0f;
            }
        }

        // 참여코드 수령
        private void JoinCoop(string roomCode)
        {
            // If the last attempt started more than 30 s ago and never reported back, the flag is
            // forced clear so this new code can be tried.
            if (_reconectTime < Time.time && _startJoin)
            {
                IsEndJoin.GetType();
            }

            // 중복 방지
            if (_messageQueue.Contains(roomCode))
            {
                return;
            }

            _messageQueue.Enqueue(roomCode);
        }

        // 룸 접속 시도
        private void ConnectAndJoin(string sessionID)
        {
            // NetworkManager's coroutine runs on this MonoBehaviour, so it stops if this object is
            // disabled or destroyed.
            StartCoroutine(Singleton<NetworkManager>.Instance.ConnectAndJoin(sessionID));
        }

        //상태변화 룸 참여
        public void CoopRoomChange(string sessionID, bool isHost)
        {
            StartCoroutine(CoopChange(sessionID, isHost));
        }

        /// <summary>
        /// The steps run in this order: leave, wait for a full disconnect and an offline room,
        /// reconnect, wait until Photon is ready, then create or queue. Each while loop yields one
        /// frame per check.
        /// </summary>
        private IEnumerator CoopChange(string sessionID, bool isHost)
        {
            //연결있으면 연결해제
            if (UserPermissions.IsInOnlineRoom)
            {
                Singleton<CoopUIManager>.Instance.GoOffline();

                Singleton<NetworkManager>.Instance.Disconnect();

                // Proceeds once NetworkManager reports disconnected or Photon has switched to
                // offline mode.
                while (!Singleton<NetworkManager>.Instance.IsDisconnected && !Photon.Pun.PhotonNetwork.OfflineMode)
                {
                    yield return null;
                }

                // Then waits until the current room exists and is offline, so the reconnect below
                // starts from the offline state.
                while (Photon.Pun.PhotonNetwork.CurrentRoom == null || !Photon.Pun.PhotonNetwork.CurrentRoom.IsOffline)
                {
                    yield return null;
                }
            }

            Singleton<NetworkManager>.Instance.Connect();
            // Two waits: first for UserPermissions to report a connection, then for Photon to be
            // ready for room operations.
            while (!UserPermissions.IsConnected)
            {
                yield return null;
            }

            while (!Photon.Pun.PhotonNetwork.IsConnectedAndReady)
            {
                yield return null;
            }

            //방에 입장 맞춤 Host , Client)
            if (isHost)
            {
                Singleton<NetworkManager>.Instance.CreateRoom(sessionID);
            }
            else
            {
                // Clients do not join here; the code is queued and Update picks it up on a later
                // frame.
                JoinCoop(sessionID);
            }

            if (!UserPermissions.IsOnline)
            {
                // Online is switched on for both host and client if it is not already on.
                Singleton<NetworkManager>.Instance.Online = true;
            }

            // The coroutine ends only once an online room is entered, and only then is the co-op
            // menu suppression lifted.
            while (!UserPermissions.IsInOnlineRoom)
            {
                yield return null;
            }

            UI.UserMenuSuppress.MenuIsNotSuppressedBy(MenuSuppressType.CoopSession);
        }
        public void EnterOfflineRoom()
        {
            // While connected, the disconnect has to finish before the offline room can be
            // entered, so that work moves into a coroutine; otherwise the offline room is entered
            // immediately.
            if (Photon.Pun.PhotonNetwork.IsConnected)
            {
                // Started by name, so OnEnterOfflineRoom must keep this exact name and remain a
                // coroutine method on this class.
                StartCoroutine(nameof(OnEnterOfflineRoom));
                return;
            }

            Singleton<NetworkManager>.Instance.EnterOfflineRoom();
        }

        public IEnumerator OnEnterOfflineRoom()
        {
            Singleton<NetworkManager>.Instance.Disconnect();

            while (!Singleton<NetworkManager>.Instance.IsDisconnected)
            {
                yield return null;
            }

            Singleton<NetworkManager>.Instance.EnterOfflineRoom();
        }

        // 네트워크 관련 처리
        public void EnableNetworkConnecting()
        {
            // In the offline room or the lobby the connection is dropped; anywhere else,
            // IsNetworkConnected switches Online on if not connected, and its result is discarded.
            if (UserPermissions.IsInOfflineRoom || UserPermissions.IsInLobby)
            {
                // 로비혹은 오프라인상태
                Singleton<NetworkManager>.Instance.Disconnect();
                return;
            }

            IsNetworkConnected();
        }
        
        /// <summary>
        /// Returns the connection state read before any change, so a call made while disconnected
        /// returns false even though it sets Online = true.
        /// </summary>
        public bool IsNetworkConnected()
        {
            bool status = Singleton<NetworkManager>.Instance.IsConnected;
            if (!status)
            {
                Singleton<NetworkManager>.Instance.Online = true;
            }

            return status;
        }
    }
}
