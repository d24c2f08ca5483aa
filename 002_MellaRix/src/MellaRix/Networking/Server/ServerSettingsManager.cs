/*
 * Writes Photon's AppSettings for either the cloud or a self-hosted server, chosen by the
 * UserPermissions cloud flag. Start sets that flag from whether a server host is configured, and
 * SelectServer may change it later. ConfigureServerSettings must run after the flag is final and
 * before connecting. The game version given to the one-argument overload is stored and applied
 * again on every later call.
 */
using Photon.Pun;
using MellaRix.Configuration;
using UnityEngine;
using ExitGames.Client.Photon;

namespace MellaRix.Networking.Server
{
    public class ServerSettingsManager : Singleton<ServerSettingsManager>
    {
        /// <summary>
        /// Stays null until the one-argument overload has run, so calling the parameterless
        /// overload first sets a null game version.
        /// </summary>
        private string _gameVersion = null;

        private void Start()
        {
            // An empty configured host means the cloud is used.
            UserPermissions.IsELVOTOCloud = ConfigManager.Instance.Coop.Network.Server == "";
        }

        public void ConfigureServerSettings(string gameVersion)
        {
            _gameVersion = gameVersion;
            ConfigureServerSettings();
        }

        public void ConfigureServerSettings()
        {
            if (UserPermissions.IsELVOTOCloud)
            {
                string fixedRegion = ConfigManager.Instance.Coop.FixedRegion;
                // The "cn" region gets its own name server and fixed app ID and app version
                // values. Any other region value, including empty, uses the default name server
                // with that region.
                if (fixedRegion == "cn")
                {
                    PhotonNetwork.PhotonServerSettings.AppSettings.FixedRegion = fixedRegion;
                    PhotonNetwork.PhotonServerSettings.AppSettings.UseNameServer = true;
                    PhotonNetwork.PhotonServerSettings.AppSettings.Protocol = ConnectionProtocol.WebSocketSecure;
                    PhotonNetwork.PhotonServerSettings.AppSettings.Server = "ns.photonengine.cn";
                    PhotonNetwork.PhotonServerSettings.AppSettings.AppIdRealtime = "ChinaPUNAppId";
                    PhotonNetwork.PhotonServerSettings.AppSettings.AppVersion    = "ChinaAppVersion";
                    PhotonNetwork.PhotonServerSettings.AppSettings.Port = 443;
                }
                else
                {
                    PhotonNetwork.PhotonServerSettings.AppSettings.FixedRegion = fixedRegion;
                    PhotonNetwork.PhotonServerSettings.AppSettings.UseNameServer = true;
                    PhotonNetwork.PhotonServerSettings.AppSettings.Protocol = ConnectionProtocol.WebSocketSecure;
                    PhotonNetwork.PhotonServerSettings.AppSettings.Server = "ns.photonindustries.io";
                    PhotonNetwork.PhotonServerSettings.AppSettings.Port = 443;
                }
                // Proxy settings are applied only for cloud connections.
                ProxyUtility.ApplyProxySettings();
            }
            else
            {
                // For a self-hosted server, connects straight to the configured host and port over
                // UDP with no name server, and copies the client's AppId from the settings.
                PhotonNetwork.PhotonServerSettings.AppSettings.UseNameServer = false;
                PhotonNetwork.PhotonServerSettings.AppSettings.Protocol = ConnectionProtocol.Udp;
                PhotonNetwork.PhotonServerSettings.AppSettings.Server = ConfigManager.Instance.Coop.Network.Server;
                PhotonNetwork.PhotonServerSettings.AppSettings.Port = ConfigManager.Instance.Coop.Network.Port;
                PhotonNetwork.NetworkingClient.AppId = PhotonNetwork.PhotonServerSettings.AppSettings.AppIdRealtime;
            }

            // Runs after either branch, so the stored game version replaces the AppVersion set for
            // the "cn" region.
            PhotonNetwork.GameVersion = _gameVersion;
            PhotonNetwork.PhotonServerSettings.AppSettings.AppVersion = _gameVersion;
        }
    }
}
