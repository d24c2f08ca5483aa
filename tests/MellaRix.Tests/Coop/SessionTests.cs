/*
 * Tests Photon sessions in several ways: hosting a code, joining another user's room, failing to
 * join an unknown code, disconnecting and changing the room, plus the session screen's host or
 * join mode. Most tests start offline, use the base class's Host and JoinSessionOf helpers, and
 * read the results back from UserPermissions, NetworkManager and PhotonNetwork.CurrentRoom. Room
 * changes finish in later callbacks, so the tests wait with Until for a condition or with Frames
 * for a number of frames.
 */
using System.Collections.Generic;
using MellaRix.Networking;
using MellaRix.UI;
using Photon.Pun;
using Photon.Realtime;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace MellaRix.Tests.Coop
{
    public class SessionTests : CoopHost
    {
        [Fact]
        public void HostingMakesTheRoomOfTheCodeWithTheUserAsItsHost()
        {
            StartOffline();
            // The code comes from GenerateRoomCode and is then hosted, so the room name must match
            // what the generator gave.
            string code = NetworkManager.Instance.GenerateRoomCode();

            Host(code);

            Assert.Equal(code, NetworkManager.Instance.RoomCode);
            Assert.False(PhotonNetwork.CurrentRoom.IsOffline);
            Assert.True(UserPermissions.IsOnlineMaster);
            // The room is capped at two players, the host and one joiner.
            Assert.Equal((byte)2, PhotonNetwork.CurrentRoom.MaxPlayers);
        }

        [Fact]
        public void JoiningTheCodeOfAnotherUsersSessionMakesTheUserAJoinerOfItsHost()
        {
            StartOffline();

            // The returned Photon player is the other host, whose ActorNumber the joiner must see
            // as its master user.
            Photon.Realtime.Player host = JoinSessionOf("HOSTS", "Host");
            // Two frames are left for the host's user to reach the joiner before it is looked up.
            Frames(2);

            Assert.Equal("HOSTS", PhotonNetwork.CurrentRoom.Name);
            Assert.False(UserPermissions.IsMaster);
            Assert.Equal(host.ActorNumber, UserPermissions.MasterUserID);
            // The host's user, kept in the room, reached the joiner after its own.
            IUser hostUser = NetworkUserManager.Instance.GetMasterNetworkUser();
            // The master user is the host's name and is not local, so the joiner does not take
            // itself as master.
            Assert.Equal(("Host", false), (hostUser.Name, hostUser.IsLocal));
            Assert.True(hostUser.IsMasterClient);
        }

        [Fact]
        public void TheSessionScreenKeepsTheChosenModeWhenItIsClosedAndOpenedAgain()
        {
            StartOffline();
            var go = new GameObject("CoopSessionStart", typeof(RectTransform));
            // The page stays inactive while its fields are wired, so the code run on activation
            // finds them set.
            go.SetActive(false);
            var page = go.AddComponent<CoopSessionStart>();
            Button NewButton(string name)
            {
                var button = new GameObject(name).AddComponent<Button>();
                button.image = button.gameObject.AddComponent<Image>();
                return button;
            }
            (page.Host, page.Join, page.SessionIDButton, page.OfflineButton) = (NewButton("Host"), NewButton("Join"), NewButton("New"), NewButton("Offline"));
            // The two sprites are distinct objects, so Assert.Same can tell which one the Host
            // button shows.
            Sprite hostSprite = new Sprite(), joinSprite = new Sprite();
            (page.Host.image.sprite, page.Join.image.sprite) = (hostSprite, joinSprite);
            page.InputDropDown = (RectTransform)go.transform;
            page.SessionIDInputfield = go.AddComponent<TMP_InputField>();
            page.SessionIDDropdown = new GameObject("Codes").AddComponent<TMP_Dropdown>();
            // The screen starts in host mode.
            CoopUIManager.IsJoiner = false;

            // The page is opened twice; the second opening checks that closing it kept host mode
            // and the same button sprite.
            for (int opening = 0; opening < 2; opening++)
            {
                go.SetActive(true);

                Assert.False(CoopUIManager.IsJoiner);
                Assert.Same(hostSprite, page.Host.image.sprite);
                // In host mode the code input field is not editable.
                Assert.False(page.SessionIDInputfield.interactable);
                go.SetActive(false);
            }
        }

        [Fact]
        public void JoiningACodeThatNoRoomHasFailsWithItsMessageAndTheOfflineButtonReturnsToTheOfflineRoom()
        {
            StartOffline();
            var failures = new List<(short, string)>();
            // Heard first: later listeners (the menus) stop at the hand menu's unwired parts.
            NetworkManager.Instance.OnJoinFailed = ((short code, string message) => failures.Add((code, message))) + NetworkManager.Instance.OnJoinFailed;
            CoopUIManager.IsJoiner = true;
            // QWERT is a code that no room has, so the join in GoInSession must fail.
            CoopUIManager.SessionID = "QWERT";

            CoopUIManager.Instance.GoInSession();
            Until(() => failures.Count > 0);
            // After the failure the client also disconnects, and the test waits for that before
            // checking that the user is offline.
            Until(() => NetworkManager.Instance.IsDisconnected);

            // The failure is reported once, with Photon's GameDoesNotExist code and its message.
            Assert.Equal(new[] { ((short)ErrorCode.GameDoesNotExist, "Game does not exist") }, failures);
            Assert.False(UserPermissions.InRoom);
            Assert.False(UserPermissions.IsOnline);
            CoopUIManager.Instance.GoOffline();
            Frames(2);
            // GoOffline takes effect over the next frames, which is why the test waits two frames
            // before it checks the offline room.
            Assert.True(UserPermissions.IsInOfflineRoom);
        }
    
        [Fact]
        public void DisconnectingWhileHostingLeavesTheRoomAndTheUserIsOffline()
        {
            StartOffline();
            Host("ABCDE");

            NetworkManager.Instance.Disconnect();
            Until(() => NetworkManager.Instance.IsDisconnected);

            Assert.False(UserPermissions.InRoom);
            Assert.False(UserPermissions.IsOnline);
            // Leaving resets RoomCode to an empty string, not null.
            Assert.Equal("", NetworkManager.Instance.RoomCode);
        }

        [Fact]
        public void ChangingTheRoomWhileHostingLeavesForTheOfflineRoomAndHostsTheNewCode()
        {
            StartOffline();
            Host("ABCDE");

            CoopManager.Instance.CoopRoomChange("FGHIJ", true);
            // The change goes through the offline room, so the test waits for both an online room
            // and the new name FGHIJ.
            Until(() => UserPermissions.IsInOnlineRoom && PhotonNetwork.CurrentRoom.Name == "FGHIJ");

            Assert.True(UserPermissions.IsOnlineMaster);
        }
    }
}
