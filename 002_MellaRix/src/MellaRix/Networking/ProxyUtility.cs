using System;
using System.Net;
using Photon.Pun;
using MellaRix.Configuration;
using ExitGames.Client.Photon;


namespace MellaRix.Networking
{
    /// <summary>
    /// Chooses the proxy Photon uses to reach its servers. Call before connecting, since it writes
    /// straight into PhotonServerSettings.
    /// </summary>
    public static class ProxyUtility
    {
        private const string MasterServerAddress = "https://ns.photonindustries.io";
        private const string AutoProxyDelimiter = "auto:";
        private const string PacProxyDelimiter = "pac:";

        public static void ApplyProxySettings()
        {
            // Proxy settings override using custom config
            var config = ConfigManager.Instance.Coop.Cloud;

            // Precedence: no config or empty value means auto-detect, "none:" means no proxy, and
            // anything else is used as given. A value of "auto:" or "pac:..." is then resolved
            // below.
            if (config == null || string.IsNullOrEmpty(config.ProxyServer))
            {
                // Proxy settings default to auto-detection
                AutoDetectProxy();
            }
            else if (config.ProxyServer.StartsWith("none:"))
            {
                // Explicity set no proxy
                PhotonNetwork.PhotonServerSettings.AppSettings.ProxyServer = null;
            }
            else
            {
                // Use configured static proxy method
                PhotonNetwork.PhotonServerSettings.AppSettings.ProxyServer = config.ProxyServer;
            }

            // Auto detection settings
            if (PhotonNetwork.PhotonServerSettings.AppSettings.ProxyServer != null)
            {
                // Only the literal "auto:" or a "pac:" prefix triggers resolution. A host:port
                // value is passed through untouched.
                if (PhotonNetwork.PhotonServerSettings.AppSettings.ProxyServer == AutoProxyDelimiter || PhotonNetwork.PhotonServerSettings.AppSettings.ProxyServer.StartsWith(PacProxyDelimiter))
                {
                    var success = proxyConfig(PhotonNetwork.PhotonServerSettings.AppSettings.ProxyServer);
                    if (!success)
                    {
                        // If resolution fails, the proxy is cleared so the connection goes direct
                        // instead of to a string like "auto:".
                        PhotonNetwork.PhotonServerSettings.AppSettings.ProxyServer = null;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when PAC resolution reports 0. On success the resolved proxyServer is
        /// written back to the settings here.
        /// </summary>
        private static bool proxyConfig(string proxyAddress)
        {
            string proxyServer;
            string pacAddress;

            // Find PAC file address, if present
            if (proxyAddress.StartsWith(PacProxyDelimiter))
            {
                pacAddress = proxyAddress.Substring(PacProxyDelimiter.Length);

                // insert protocol if missing
                if (pacAddress.IndexOf("://") == -1)
                {
                    pacAddress = "http://" + pacAddress;
                }
            }
            else
            {
                // With "auto:", an empty PAC address is passed so the resolver falls back to its
                // own discovery.
                pacAddress = "";
            }

            // Resolve PAC file
            int fileProxyResult = ProxyAutoConfig.GetProxyForUrlUsingPac(MasterServerAddress, pacAddress, out proxyServer, out _);

            if (fileProxyResult != 0)
            {
                CCLogger.LogInfo("WebSocket Proxy: Unable to resolve proxy config. Falling back to 'No Proxy'.");
            }
            else
            {
                PhotonNetwork.PhotonServerSettings.AppSettings.ProxyServer = string.IsNullOrEmpty(proxyServer) ? null : new UriBuilder(proxyServer).Uri.Authority;
            }

            return fileProxyResult == 0;
        }

        /// <summary>
        /// Queries three system sources, then takes the first non-empty one in the order below.
        /// Only the host[:port] authority is stored.
        /// </summary>
        private static void AutoDetectProxy()
        {
            string proxyServer;

            // Try to resolve proxy server using system settings (SharpWebProxy)
            ProxyAutoConfig.GetProxyForUrlUsingPac(MasterServerAddress, "", out proxyServer, out _);

            // Try to resolve proxy server using system settings (Win32ProxySettings)
            string systemProxy;
            ProxySystemSettings.GetProxy(out systemProxy);

            // Try to resolve proxy server using system settings (WebRequest)
            Uri defaultWebRequestProxy;
            GetWebRequestProxy(MasterServerAddress, out defaultWebRequestProxy);

            // evaluate proxies through precedence: AutoDetectProxy-> SharpWebProxy -> Win32ProxySettings -> WebRequest -> No Proxy
            Uri useProxy;

            // UriBuilder adds a scheme when it is missing, so a bare "host:8080" still yields
            // Authority "host:8080".
            if (!string.IsNullOrEmpty(proxyServer))
            {
                // SharpWebProxy
                useProxy = new UriBuilder(proxyServer).Uri;
            }
            else if (!string.IsNullOrEmpty(systemProxy))
            {
                // Win32ProxySettings
                useProxy = new UriBuilder(systemProxy).Uri;
            }
            else if (defaultWebRequestProxy != null)
            {
                // WebRequest
                useProxy = defaultWebRequestProxy;
            }
            else
            {
                // No Proxy
                useProxy = null;
            }

            if (useProxy != null)
            {
                PhotonNetwork.PhotonServerSettings.AppSettings.ProxyServer = useProxy.Authority;
            }
            else
            {
                PhotonNetwork.PhotonServerSettings.AppSettings.ProxyServer = null;
            }
        }

        private static void GetWebRequestProxy(string targetUrl, out Uri proxyUrl)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(targetUrl);
            if (request.Proxy != null)
            {
                proxyUrl = request.Proxy.GetProxy(request.RequestUri);
                // A proxy that returns the target URL itself (Mono) or null (.NET) means no proxy
                // applies, so it is treated as none.
                if (proxyUrl == null || proxyUrl.AbsoluteUri.Contains(targetUrl))
                {
                    proxyUrl = null;
                }
            }
            else
            {
                proxyUrl = null;
            }
        }
    }
}
