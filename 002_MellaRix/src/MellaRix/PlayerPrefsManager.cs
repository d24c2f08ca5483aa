using System;
using System.Linq;
using MellaRix.Networking;
using UnityEngine;

namespace MellaRix
{
    /// <summary>
    /// The user's stored preferences: user name, the own co-op session ID, the recently joined
    /// session IDs (newest first) and whether this is the first launch.
    /// </summary>
    public class PlayerPrefsManager : Singleton<PlayerPrefsManager>
    {
        private const string UserNameKey = "UserName";
        private const string HostSessionIDKey = "HostSessionID";
        private const string JoinSessionIDsKey = "JoinSessionIDs";
        private const string LaunchedKey = "Launched";
        private const char Separator = ';';

        /// <summary>
        /// How many joined session IDs are remembered.
        /// </summary>
        public const int JoinSessionIDCount = 5;

        private static bool? _isFirstLaunch;

        /// <summary>
        /// True during the whole first run of the app on this machine.
        /// </summary>
        public bool IsFirstLaunch
        {
            get
            {
                if (!_isFirstLaunch.HasValue)
                {
                    _isFirstLaunch = PlayerPrefs.GetInt(LaunchedKey, 0) == 0;
                    PlayerPrefs.SetInt(LaunchedKey, 1);
                    PlayerPrefs.Save();
                }
                return _isFirstLaunch.Value;
            }
        }

        /// <summary>
        /// The stored user name; the system's user name until one is set.
        /// </summary>
        public string GetUserName()
        {
            return PlayerPrefs.GetString(UserNameKey, System.Environment.UserName);
        }

        public void SetUserName(string userName)
        {
            PlayerPrefs.SetString(UserNameKey, userName ?? string.Empty);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// The session ID used when hosting; a new one is generated and stored on first use.
        /// </summary>
        public string GetHostSessionID()
        {
            string id = PlayerPrefs.GetString(HostSessionIDKey, string.Empty);
            if (string.IsNullOrEmpty(id))
            {
                id = Singleton<NetworkManager>.Instance.GenerateRoomCode();
                SetHostSessionID(id);
            }
            return id;
        }

        public void SetHostSessionID(string id)
        {
            PlayerPrefs.SetString(HostSessionIDKey, id ?? string.Empty);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// The recently joined session IDs, newest first, always JoinSessionIDCount entries (unused
        /// entries are empty).
        /// </summary>
        public string[] GetJoinSessionIDs()
        {
            string[] stored = PlayerPrefs.GetString(JoinSessionIDsKey, string.Empty).Split(Separator);
            string[] ids = new string[JoinSessionIDCount];
            for (int i = 0; i < ids.Length; i++)
            {
                ids[i] = i < stored.Length ? stored[i] : string.Empty;
            }
            return ids;
        }

        /// <summary>
        /// Puts the ID first in the recent list, removing an older entry of it.
        /// </summary>
        public void SetJoinSessionIDs(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return;
            }
            string[] ids = new[] { id }
                .Concat(GetJoinSessionIDs().Where(x => !string.IsNullOrEmpty(x) && x != id))
                .Take(JoinSessionIDCount)
                .ToArray();
            PlayerPrefs.SetString(JoinSessionIDsKey, string.Join(Separator.ToString(), ids));
            PlayerPrefs.Save();
        }
    }
}
