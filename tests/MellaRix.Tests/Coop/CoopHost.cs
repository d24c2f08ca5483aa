using MellaRix.Configuration;
using MellaRix.Networking;
using Photon.Pun;
using UnityEngine;

namespace MellaRix.Tests.Coop
{
    /// <summary>
    /// The main scene with the co-op managers, begun behind the COOP licence check: the tests call the co-op entry
    /// points (CoopManager, CoopUIManager, NetworkBridge, …) directly, as the licensed menus would.
    /// </summary>
    public abstract class CoopHost : AppHost
    {
        /// <param name="wireScene">What the scene's inspector and prefabs hold, set before the scene's objects wake.</param>
        protected CoopHost(bool companyServer = true, System.Action wireScene = null)
        {
            // The company-server setting (Coop.Network.Server) names the in-process Photon server of the stand-in;
            // empty means Photon's cloud, which goes through the proxy detection first.
            ConfigManager.Instance.Coop.Network.Server = companyServer ? "127.0.0.1" : "";
            // As the NetworkManager's inspector holds it: the user prefab that PhotonNetwork.Instantiate spawns in a
            // room (its PhotonView only; the avatar parts of the real prefab are models not written here).
            UnityEngine.StandIn.Player.RegisterPrefab("User", () =>
            {
                var user = new GameObject("User");
                user.AddComponent<PhotonView>();
                return user;
            });
            if (wireScene != null)
            {
                UnityEngine.StandIn.Player.RegisterScene(MellaRix.Player.Scenes.Main, () =>
                {
                    foreach (System.Type type in MellaRix.Player.Scenes.MainScene()) new GameObject(type.Name).AddComponent(type);
                    wireScene();
                });
            }
            Load(MellaRix.Player.Scenes.Main);
            NetworkManager.Instance.UserPrefabs = Resources.Load<GameObject>("User");
        }

        /// <summary>The user starts a new session (the welcome page): the offline room.</summary>
        protected static void StartOffline()
        {
            NetworkManager.Instance.EnterOfflineRoom();
            Frames(1);
        }

        /// <summary>Hosts a session with the given code as CoopSessionStart's Go button does, and waits for the room.</summary>
        protected static void Host(string code)
        {
            MellaRix.UI.CoopUIManager.IsJoiner = false;
            MellaRix.UI.CoopUIManager.SessionID = code;
            MellaRix.UI.CoopUIManager.Instance.GoInSession();
            Until(() => UserPermissions.IsInOnlineRoom);
        }

        /// <summary>Steps frames until a condition that another thread (a socket, a hash) makes true holds, giving it time.</summary>
        protected static void UntilThreads(System.Func<bool> condition)
        {
            Until(() =>
            {
                System.Threading.Thread.Sleep(1);
                return condition();
            }, 5000);
        }

        public override void Dispose()
        {
            ConfigManager.Instance.Coop.Network.Server = "";
            ConfigManager.Instance.Coop.Cloud.ProxyServer = "";
            base.Dispose();
        }
    }
}
