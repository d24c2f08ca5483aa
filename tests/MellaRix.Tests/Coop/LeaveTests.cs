using System.Reflection;
using MellaRix.Networking;
using MellaRix.UI;
using MellaRix.UI.HandMenu;
using TMPro;
using UnityEngine;
using Photon.Pun.StandIn;
using UnityEngine.UI;
using Xunit;

namespace MellaRix.Tests.Coop
{
    /// <summary>Leaving a session: NetworkManager.Disconnect, which ApplicationManager.DisconnectCoop answers.</summary>
    public class LeaveTests : CoopHost
    {
        public LeaveTests() : base(wireScene: WireMenus)
        {
        }

        [Fact]
        public void LeavingAHostedSessionTakesTheUserOfflineAndBackToTheHandMenusMainMenu()
        {
            WireMainMenus();
            StartOffline();
            Host("LEAVE");
            HandMenuManager.Instance.OnOpenMenu(HandMenuTypes.Teleport);

            // Leave: Disconnect clears Online first, so the OnDisconnect listener DisconnectCoop takes its "not online"
            // branch (panels closed, hand menu reset); the scene is cleared only in its joiner branch.
            NetworkManager.Instance.Disconnect();
            Until(() => NetworkManager.Instance.IsDisconnected);

            Assert.False(UserPermissions.IsOnline);
            Assert.False(UserPermissions.InRoom);
            Assert.Equal(HandMenuTypes.Main, typeof(HandMenuManager).GetField("_currentMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(HandMenuManager.Instance));
        }

        /// <summary>
        /// A joiner whose host quits: the server makes the joiner master, which ends the session for it
        /// (NetworkManager.OnMasterClientSwitched disconnects), and DisconnectCoop's joiner branch resets the hand menu,
        /// clears the scene (ClearEnvironment, tested in Start/ClearAndExitTests) and returns the user to the offline room.
        /// No model is loaded here: with one, the hand menu's reset stops the tools that the scene's prefabs hold.
        /// </summary>
        [Fact]
        public void WhenTheHostQuitsTheJoinerIsBackInTheOfflineRoomWithTheHandMenuReset()
        {
            WireMainMenus();
            StartOffline();
            Photon.Realtime.Player host = Server.HostRoom("QUITS");
            CoopUIManager.IsJoiner = true;
            CoopUIManager.SessionID = "QUITS";
            CoopUIManager.Instance.GoInSession();
            Until(() => UserPermissions.IsInOnlineRoom);
            HandMenuManager.Instance.OnOpenMenu(HandMenuTypes.Teleport);

            Server.Leave(host);
            Until(() => UserPermissions.IsInOfflineRoom);

            Assert.True(Photon.Pun.PhotonNetwork.CurrentRoom.IsOffline);
            Assert.Equal(HandMenuTypes.Main, typeof(HandMenuManager).GetField("_currentMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(HandMenuManager.Instance));
        }

        /// <summary>
        /// What the main scene's inspector wires for the hand menu (set before the scene wakes): its button container,
        /// navigation parents and hand anchors (as tests/ToolsMore/ToolScene.cs wires them).
        /// </summary>
        private static void WireMenus()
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
        }

        /// <summary>
        /// The VR and desktop main menus (bar and screen) as the main scene's inspector holds them (cf. tests/Start/StartHost.cs),
        /// with the information dialog that the start of a session opens. Set after the scene woke, so the menus are
        /// initialized here as MainMenuManager.Awake does.
        /// </summary>
        private static void WireMainMenus()
        {
            MainMenuManager manager = MainMenuManager.Instance;
            manager.MainMenuVR = new GameObject("MainMenuVR", typeof(RectTransform)).AddComponent<MainMenu>();
            MainMenu pc = new GameObject("MainMenuPC", typeof(RectTransform)).AddComponent<MainMenu>();
            typeof(MainMenu).GetField("_type", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pc, MenuTypes.PC);
            manager.MainMenuPC = pc;
            Child<MenuBar>(pc.transform).MainMenuType = MainMenuType.Bar;
            MenuScreen screen = Child<MenuScreen>(pc.transform);
            screen.MainMenuType = MainMenuType.Screen;
            Child<ScreenBackground>(screen.transform);
            ProgressPage.AddTo(screen);
            Child<MenuLeft>(pc.transform).MainMenuType = MainMenuType.Left;
            MessagingInformation info = Child<MessagingInformation>(screen.transform);
            info.PagesType = ScreenPages.MessagingInformation;
            info.Headline = Child<TextMeshProUGUI>(info.transform);
            info.Message = Child<TextMeshProUGUI>(info.transform);
            // The dialog reads its button's caption before it shows itself; the button here is kept out of the (hidden) menu, so
            // the caption is found while the page is still hidden.
            info.ConfirmButton = new GameObject("ConfirmButton", typeof(RectTransform)).AddComponent<Button>();
            Child<TextMeshProUGUI>(info.ConfirmButton.transform);
            pc.Initialize();
        }

        private static void SetSerialized<T>(T target, string field, object value)
            => typeof(T).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);

        private static T Child<T>(Transform parent) where T : Component
        {
            var go = new GameObject(typeof(T).Name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }
    }
}
