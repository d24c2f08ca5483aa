using System.Reflection;
using MellaRix.Configuration;
using MellaRix.Networking;
using MellaRix.UI;
using MellaRix.UI.HandMenu;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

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
            // The user prefab that PhotonNetwork.Instantiate spawns in a room, for this client and the server's others.
            UserPrefab.Register();
            if (wireScene != null)
            {
                UnityEngine.StandIn.Player.RegisterScene(MellaRix.Player.Scenes.Main, () =>
                {
                    foreach (System.Type type in MellaRix.Player.Scenes.MainScene()) new GameObject(type.Name).AddComponent(type);
                    wireScene();
                });
            }
            Load(MellaRix.Player.Scenes.Main);
            UserPrefab.Wire();
        }

        /// <summary>The user starts a new session (the welcome page): the offline room.</summary>
        protected static void StartOffline()
        {
            NetworkManager.Instance.EnterOfflineRoom();
            Frames(1);
        }

        /// <summary>Hosts a session with the given code as CoopSessionStart's Go button does, and waits for the room.</summary>
        protected static void Host(string code) => GoInSession(code, joiner: false);

        /// <summary>
        /// Another user hosts a session of this code (its app instantiates its user in its room, which the server keeps
        /// for this client to receive), and this user joins it as CoopSessionStart's Go button does. Returns that host.
        /// </summary>
        protected static Photon.Realtime.Player JoinSessionOf(string code, string hostName)
        {
            Photon.Realtime.Player host = Photon.Pun.StandIn.Server.HostRoom(code);
            Photon.Pun.StandIn.Server.Instantiate(host, "User", UserDataFactory.CreateUserData(hostName));
            GoInSession(code, joiner: true);
            return host;
        }

        private static void GoInSession(string code, bool joiner)
        {
            MellaRix.UI.CoopUIManager.IsJoiner = joiner;
            MellaRix.UI.CoopUIManager.SessionID = code;
            MellaRix.UI.CoopUIManager.Instance.GoInSession();
            Until(() => UserPermissions.IsInOnlineRoom);
        }

        /// <summary>
        /// Another user joins this client's room and its app instantiates its user (as NetworkManager.OnJoinedRoom does),
        /// which reaches this client through the server: the project's User registers it.
        /// </summary>
        protected static Photon.Realtime.Player Join(string name)
        {
            Photon.Realtime.Player player = Photon.Pun.StandIn.Server.Join();
            Photon.Pun.StandIn.Server.Instantiate(player, "User", UserDataFactory.CreateUserData(name));
            Frames(1);
            Xunit.Assert.IsType<Networking.User>(NetworkUserManager.Instance.GetNetworkUser(player.ActorNumber));
            return player;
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

        /// <summary>
        /// What the main scene's inspector wires for the hand menu (set before the scene wakes): its button container,
        /// navigation parents and hand anchors, and the button prefabs ("&lt;type&gt;HandMenuButton") that its sub menus
        /// load (as tests/ToolsMore/ToolScene.cs wires them).
        /// </summary>
        protected static void WireHandMenu()
        {
            Child<HandMenuPermission>(Object.FindObjectOfType<HandMenuManager>().transform);
            HandMenuNavigation navigation = Object.FindObjectOfType<HandMenuNavigation>();
            navigation.Visible = Object.FindObjectOfType<HandMenuPermission>().transform;
            navigation.Hidden = new GameObject("Hidden").transform;
            navigation.Hidden.SetParent(navigation.transform);
            // The hand anchors (palm and pinch points) that the hand menu attaches to.
            var anchors = Object.FindObjectOfType<MellaRix.VRInput.AnchorManager>();
            foreach (string hand in new[] { "_left", "_right" })
            {
                var anchorHand = Child<MellaRix.VRInput.AnchorHand>(anchors.transform);
                foreach (string point in new[] { "_palm", "_pinch" })
                    SetSerialized(anchorHand, point, Child<MellaRix.VRInput.AnchorPoint>(anchorHand.transform));
                SetSerialized(anchors, hand, anchorHand);
            }
            UnityEngine.StandIn.Player.ResourceFallback = (path, type) =>
            {
                const string suffix = "HandMenuButton";
                if (!path.EndsWith(suffix) || !System.Enum.TryParse(path.Substring(0, path.Length - suffix.Length), out HandMenuButtonTypes buttonType)) return null;
                var go = new GameObject(path);
                go.SetActive(false);
                // Its layout part with the background panel that the menu's rows are measured by.
                var layout = new GameObject("Layout").AddComponent<HandMenuButtonComponentBase>();
                layout.transform.SetParent(go.transform);
                layout.BackgroundPanel = new GameObject("BackgroundPanel").AddComponent<SpriteRenderer>();
                layout.BackgroundPanel.transform.SetParent(layout.transform);
                SetSerialized<HandMenuButtonBase>(go.AddComponent<ButtonHandMenu>(), "_menuButtonType", buttonType);
                go.SetActive(true);
                return go;
            };
        }

        /// <summary>
        /// The VR and desktop main menus (bar and screen) as the main scene's inspector holds them (cf. tests/Start/StartHost.cs),
        /// with the information dialog that the start of a session opens and the confirmation dialog (a work request).
        /// </summary>
        /// <param name="woke">Set after the scene woke: the menus are initialized here as MainMenuManager.Awake does.</param>
        protected static void WireMainMenus(bool woke = true)
        {
            MainMenuManager manager = Object.FindObjectOfType<MainMenuManager>();
            MenuScreen screen = MainMenus.Wire(manager);
            MainMenu pc = manager.MainMenuPC;
            Child<MenuLeft>(pc.transform).MainMenuType = MainMenuType.Left;
            MessagingInformation info = Child<MessagingInformation>(screen.transform);
            info.PagesType = ScreenPages.MessagingInformation;
            info.Headline = Child<TextMeshProUGUI>(info.transform);
            info.Message = Child<TextMeshProUGUI>(info.transform);
            // The dialog reads its button's caption before it shows itself; the button here is kept out of the (hidden) menu, so
            // the caption is found while the page is still hidden.
            info.ConfirmButton = new GameObject("ConfirmButton", typeof(RectTransform)).AddComponent<Button>();
            Child<TextMeshProUGUI>(info.ConfirmButton.transform);
            MessagingConfirmation dialog = Child<MessagingConfirmation>(screen.transform);
            dialog.PagesType = ScreenPages.MessagingConfirmation;
            dialog.Headline = Child<TextMeshProUGUI>(dialog.transform);
            dialog.Message = Child<TextMeshProUGUI>(dialog.transform);
            // Its buttons, like the information dialog's, are kept out of the hidden menu.
            dialog.YesButton = new GameObject("YesButton", typeof(RectTransform)).AddComponent<Button>();
            Child<TextMeshProUGUI>(dialog.YesButton.transform);
            dialog.NoButton = new GameObject("NoButton", typeof(RectTransform)).AddComponent<Button>();
            Child<TextMeshProUGUI>(dialog.NoButton.transform);
            if (woke) pc.Initialize();
        }

        private static void SetSerialized<T>(T target, string field, object value)
            => typeof(T).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);

        private static T Child<T>(Transform parent) where T : Component => MainMenus.Child<T>(parent);
    }
}
