/*
 * Runs a connection diagnostic on a background task. It looks up a proxy for the name server,
 * opens a TCP connection either directly or through an HTTP CONNECT tunnel, wraps it in TLS, sends
 * a WebSocket upgrade request and reads one reply. It does this first for the name server, then
 * for a master server. The requests are built by hand as text with CRLF line endings. Any
 * exception ends the sequence early and is logged through Unity's Debug.Log, after which the
 * stream and client held at that point are released.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using ExitGames.Client.Photon;
using System.Threading.Tasks;

namespace MellaRix.Networking
{
    public static class ProxyDebugUtility
    {
        public static void DebugConnection()
        {
            // Attempt detection and handshake of proxy and websocket connections
            Task.Run(() =>
            {
                // Task.Run returns at once; exceptions inside are caught by the method, so the
                // task itself never faults.
                DebugProxyAndWebsockethandshakes();
            });
        }

        /// <summary>
        /// Called at the start of each connection sequence to detect proxies and test websocket connections manually.
        /// PUN2 doesn't support proxies or debugging the ws handshakes.
        /// </summary>
        private static void DebugProxyAndWebsockethandshakes()
        {
            // Set up variables
            System.Net.Sockets.TcpClient _tcpClient = null;
            System.IO.Stream _stream = null;
        
            try
            {
                // Get system proxy and connect
                Uri proxyUri = DetectProxy();
                // Both endpoints are fixed; the second is tried only if the first handshake
                // completes without throwing.
                Uri nsServerUri = new Uri("wss://ns.photonindustries.io");
                Uri mstrServerUri = new Uri("wss://azeu006.photonindustries.io:443/Master");

                // Try connect to ns server and handshake
                setClientStream(nsServerUri, proxyUri, ref _tcpClient, ref _stream);
                // A failed connect, TLS setup or write throws here and skips the second endpoint.
                sendHandshakeRequest(nsServerUri, ref _stream);

                // Try connect to mstr server and handshake
                setClientStream(mstrServerUri, proxyUri, ref _tcpClient, ref _stream);
                sendHandshakeRequest(mstrServerUri, ref _stream);

            }
            catch (Exception ex)
            {
                UnityEngine.Debug.Log(ex);
            }

            // Release variables
            if (_stream != null)
            {
                // Runs after both success and a caught failure, since the catch does not rethrow.
                _stream.Dispose();
                _stream = null;
            }

            if (_tcpClient != null)
            {
                _tcpClient.Close();
                _tcpClient = null;
            }
        }

        private static void sendHandshakeRequest(Uri _uri, ref Stream _stream)
        {
            // Create handshake
            byte[] handsake = CreateWebSocketHandshakeRequest(_uri);
            sendHttpRequest(_stream, handsake);
        }

        private static void sendProxyConnectRequest(Uri _uri, ref Stream _stream)
        {
            // Create proxy connect msg
            byte[] proxyMsg = CreateProxyHandshakeRequest(_uri);
            sendHttpRequest(_stream, proxyMsg);
        }

        /// <summary>
        /// Builds an HTTP/1.1 CONNECT request asking the proxy to open a tunnel to the target's
        /// host and port; new Version(1, 1) formats as 1.1.
        /// </summary>
        private static byte[] CreateProxyHandshakeRequest(Uri _uri)
        {

            var builder = new StringBuilder(64);

            string hostname = _uri.DnsSafeHost;
            int port = _uri.Port;

            string hostnameNPort = string.Format("{0}:{1}", hostname, port);

            // Proxy side
            // CONNECT ns.photonindustries.io:443 HTTP/1.1
            builder.AppendFormat("{0} {1} HTTP/{2}{3}", "CONNECT", hostnameNPort, new Version(1, 1), "\r\n");

            var agent = "mellarix";

            // Tell the user agent to the host
            string rHost = hostname;
            // Host keeps the port unless it is 80, so a target on 443 gets host:443.
            if (port != 80)
            {
                rHost = hostnameNPort;
            }

            // User-Agent: mellarix
            // HOST: ns.photonindustries.io
            builder.AppendFormat("{0}: {1}{2}", "User-Agent", agent, "\r\n");
            builder.AppendFormat("{0}: {1}{2}", "HOST", rHost, "\r\n");
            // The empty line ends the header block, which the proxy waits for before replying.
            builder.Append("\r\n");
            string retStr = builder.ToString();
            return Encoding.UTF8.GetBytes(retStr);
        }
        
        /// <summary>
        /// Builds a WebSocket opening request in the RFC 6455 form: a GET for the URI's path and
        /// query plus Upgrade, Connection, key and version 13 headers.
        /// </summary>
        internal static byte[] CreateWebSocketHandshakeRequest(Uri _uri)
        {
            var builder = new StringBuilder(64);

            // :path
            // GET /channels/xxxx/raw-messages HTTP/1.1 //GET /?&app=yyyynd-sampleus3 HTTP/1.1
            builder.AppendFormat("{0} {1} HTTP/{2}{3}", "GET", _uri.PathAndQuery, new Version(1, 1), "\r\n");

            // :authority
            // Host: ns.photonindustries.io
            int port = _uri.Port;
            string scheme = _uri.Scheme;
            // The port is left out of Host only for the scheme's default port (80 for ws, 443 for
            // wss); anything else uses Authority, which includes it.
            string hostAndPort = port == 80 && scheme == "ws" || port == 443 && scheme == "wss"
                    ? _uri.DnsSafeHost
                    : _uri.Authority;

            var agent = "mellarix";

            // User-Agent: mellarix
            // HOST: ns.photonindustries.io
            // Upgrade: websocket
            // Connection: Upgrade
            // Sec-WebSocket-Key: 3hO66H+EfWH1Zcowmsj/mg==
            // Sec-WebSocket-Protocol: GpBinaryV16
            // Sec-WebSocket-Version: 13
            builder.AppendFormat("{0}: {1}{2}", "User-Agent", agent, "\r\n");
            builder.AppendFormat("{0}: {1}{2}", "HOST", hostAndPort, "\r\n");
            builder.AppendFormat("{0}: {1}{2}", "Upgrade", "websocket", "\r\n");
            builder.AppendFormat("{0}: {1}{2}", "Connection", "Upgrade", "\r\n");
            // A fresh random key for each request, as the protocol requires.
            builder.AppendFormat("{0}: {1}{2}", "Sec-WebSocket-Key", CreateBase64Key(), "\r\n");
            builder.AppendFormat("{0}: {1}{2}", "Sec-WebSocket-Protocol", "GpBinaryV16", "\r\n");
            builder.AppendFormat("{0}: {1}{2}", "Sec-WebSocket-Version", "13", "\r\n");
            builder.Append("\r\n");
            string retStr = builder.ToString();
            return Encoding.UTF8.GetBytes(retStr);
        }

        /// <summary>
        /// Both ref parameters are replaced on each call; on success the stream is the TLS-wrapped
        /// one.
        /// </summary>
        private static void setClientStream(Uri _uri, Uri _proxyUri, ref TcpClient _tcpClient, ref Stream _stream)
        {
            // Setup connection
            if (_proxyUri != null)
            {
                // Through a proxy, TCP goes to the proxy and CONNECT is sent in plain text before
                // TLS, so the TLS session then runs with the target inside the tunnel.
                _tcpClient = new TcpClient(_proxyUri.DnsSafeHost, _proxyUri.Port);
                _stream = _tcpClient.GetStream();
                sendProxyConnectRequest(_uri, ref _stream);
            }
            else
            {
                // The TcpClient constructor resolves the name and connects synchronously, throwing
                // on failure.
                _tcpClient = new TcpClient(_uri.DnsSafeHost, _uri.Port);
                _stream = _tcpClient.GetStream();
            }

            // Setup SSL/TLS authentication
            string targetHost = _uri.DnsSafeHost;
            if (targetHost != _uri.DnsSafeHost)
            {
                throw new Exception("TlsHandshakeFailure. An invalid host name is specified.");
            }
            else
            {
                try
                {
                    // The validation callback accepts the server certificate only when there are
                    // no policy errors; no client certificate is offered.
                    SslStream sslStream = new SslStream(
                                _stream,
                                false,
                                new RemoteCertificateValidationCallback((_, __, ___, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None),
                                new LocalCertificateSelectionCallback((_, __, ___, ____, _____) => null)
                                );
                    // The host name must match the certificate; TLS 1.1 and 1.2 are allowed, and
                    // the last argument turns revocation checking off.
                    sslStream.AuthenticateAsClient(targetHost,
                            null,
                            SslProtocols.Tls11 | SslProtocols.Tls12,
                            false
                        );
                    _stream = sslStream;
                }
                catch (Exception )
                {
                    // Any TLS error is replaced by this generic exception, so the original cause
                    // does not reach the log.
                    throw new Exception("TlsHandshakeFailure");
                }
            }
        }

        /// <summary>
        /// Returns null to mean a direct connection.
        /// </summary>
        private static Uri DetectProxy()
        {
            Uri _proxyUri;

            string defaultProxyUrl;
            GetDefaultWebProxy("https://ns.photonindustries.io", out defaultProxyUrl); // UWP compatible
            System.Uri webProxyUrl;
            GetWebRequestProxy("https://ns.photonindustries.io", out webProxyUrl); // NOT compatible with UWP

            string pacProxyUrl, pacProxyInfo;
            ProxyAutoConfig.GetProxyForUrlUsingPac("https://ns.photonindustries.io", "", out pacProxyUrl, out pacProxyInfo);

            string systemProxy;
            ProxySystemSettings.GetProxy(out systemProxy);

            // A PAC result wins over the system setting; UriBuilder turns the chosen string into a
            // Uri.
            if (!string.IsNullOrEmpty(pacProxyUrl))
            {
                _proxyUri = (new UriBuilder(pacProxyUrl)).Uri;
            }
            else if (!string.IsNullOrEmpty(systemProxy))
            {
                _proxyUri = (new UriBuilder(systemProxy)).Uri;
            }
            else
            {
                _proxyUri = null;
            }

            return _proxyUri;
        }


        /// <summary>UWP compatible approach for needs-to-know-nothing about proxy details.</summary>
        private static void GetDefaultWebProxy(string targetUrl, out string proxyUrl)
        {
            Uri targetUri = new Uri(targetUrl);
            Uri proxyUri = System.Net.WebRequest.DefaultWebProxy.GetProxy(targetUri);

            // GetProxy returns the target itself when the target bypasses the proxy, and that case
            // is reported as no proxy.
            if (proxyUri.AbsoluteUri.Contains(targetUrl))
            {
                proxyUrl = null;
                return;
            }

            proxyUrl = proxyUri.AbsoluteUri;
        }

        /// <summary>Approach for applications that need to do something intelligent based on the proxy details. NOT UWP compatible.</summary>
        private static void GetWebRequestProxy(string targetUrl, out System.Uri proxyUrl)
        {
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(targetUrl);
            System.Net.IWebProxy webProxy = request.Proxy;
            // A request with no proxy also yields null.
            if (webProxy != null)
            {
                proxyUrl = webProxy.GetProxy(request.RequestUri);
                if (proxyUrl.AbsoluteUri.Contains(targetUrl))
                {
                    proxyUrl = null;
                    return;
                }
            }
            else
            {
                proxyUrl = null;
            }
        }

        /// <summary> Sends http request to stream and gets the response. </summary>
        private static string sendHttpRequest(Stream _stream, byte[] buff)
        {
            _stream.Write(buff, 0, buff.Length);
            byte[] resBuf = new byte[4096];
            // A single Read blocks until some data arrives and returns at most 4096 bytes, so a
            // longer reply is cut off.
            int resSize = _stream.Read(resBuf, 0, resBuf.Length);
            string resStr = Encoding.ASCII.GetString(resBuf, 0, resSize);
            return resStr;
        }

        private static string CreateBase64Key()
        {
            // 16 random bytes encode to a 24-character Base64 string.
            var keyBuffer = new byte[16];
            new RNGCryptoServiceProvider().GetBytes(keyBuffer);
            return Convert.ToBase64String(keyBuffer);
        }
    }
}
