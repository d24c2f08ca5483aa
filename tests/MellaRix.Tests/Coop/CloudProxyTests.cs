using MellaRix.Configuration;
using MellaRix.Networking;
using Photon.Pun;
using Xunit;

namespace MellaRix.Tests.Coop
{
    /// <summary>
    /// Photon's cloud (no company server set): ServerSettingsManager applies the proxy settings through ProxyUtility
    /// before connecting. 003's ProxyAutoConfig/ProxySystemSettings call winhttp/advapi32, which this OS does not have.
    /// </summary>
    public class CloudProxyTests : CoopHost
    {
        public CloudProxyTests() : base(companyServer: false)
        {
        }

        [Theory]
        [InlineData("")]            // auto-detection: ProxyAutoConfig, ProxySystemSettings, WebRequest
        [InlineData("pac:proxy.example/proxy.pac")]
        public void ProxyDetectionThroughWindowsCallsStopsTheConnectionBeforeItStarts(string proxySetting)
        {
            ConfigManager.Instance.Coop.Cloud.ProxyServer = proxySetting;
            StartOffline();

            CoopManager.Instance.CoopRoomChange("ABCDE", true);
            Frames(10);

            // The DllNotFoundException leaves ConfigureServerSettings (the code catches nothing): the coroutine ends
            // before ConnectUsingSettings, and the user stays in the offline room, not online.
            Assert.True(UserPermissions.IsInOfflineRoom);
            Assert.False(UserPermissions.IsOnline);
            Assert.False(PhotonNetwork.NetworkingClient.IsConnected);
            Assert.Equal("ns.photonindustries.io", PhotonNetwork.PhotonServerSettings.AppSettings.Server);
        }

        [Theory]
        [InlineData("none:", null)]
        [InlineData("proxy.example:3128", "proxy.example:3128")]
        public void AConfiguredProxyNeedsNoWindowsCallsAndTheSessionIsHosted(string proxySetting, string proxyUsed)
        {
            ConfigManager.Instance.Coop.Cloud.ProxyServer = proxySetting;
            StartOffline();

            Host("ABCDE");

            Assert.Equal(proxyUsed, PhotonNetwork.PhotonServerSettings.AppSettings.ProxyServer);
            Assert.True(UserPermissions.IsOnlineMaster);
        }
    }
}
