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
        public LeaveTests() : base(wireScene: WireHandMenu)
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
            Photon.Realtime.Player host = JoinSessionOf("QUITS", "Host");
            HandMenuManager.Instance.OnOpenMenu(HandMenuTypes.Teleport);

            Server.Leave(host);
            Until(() => UserPermissions.IsInOfflineRoom);

            Assert.True(Photon.Pun.PhotonNetwork.CurrentRoom.IsOffline);
            Assert.Equal(HandMenuTypes.Main, typeof(HandMenuManager).GetField("_currentMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(HandMenuManager.Instance));
        }
    }
}
