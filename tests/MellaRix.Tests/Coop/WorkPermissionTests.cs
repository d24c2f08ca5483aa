using System.Collections.Generic;
using System.Reflection;
using MellaRix.Licensing;
using MellaRix.Tools;
using MellaRix.UI;
using Photon.Pun;
using Photon.Pun.StandIn;
using Xunit;

namespace MellaRix.Tests.Coop
{
    public class WorkPermissionTests : CoopHost
    {
        [Fact]
        public void UnderTheFreeViewerLicenceTheHostDeniesAWorkRequestAtOnce()
        {
            StartOffline();
            Host("ABCDE");
            var manager = WorkPermissionManager.Instance;
            int admin = manager.AdminID;
            Assert.Equal(PhotonNetwork.LocalPlayer.ActorNumber, admin); // the host holds the work permission

            // A second user joins (its app instantiates its user) and its SendWorkRequest reaches the host.
            Photon.Realtime.Player bob = Join("Bob");
            Server.Rpc(bob, manager.GetComponent<PhotonView>(), "WorkReques", bob.ActorNumber, "Bob");
            Frames(1);

            Assert.False(manager.WaitingRequest);
            Assert.Equal(admin, manager.AdminID);
            Assert.Equal("DenyWorkRequest", Assert.Single(Server.Received(bob)).Method);
        }

        [Fact]
        public void TheHostCannotRequestTheWorkItAlreadyHolds()
        {
            StartOffline();
            Host("ABCDE");
            bool denied = false;
            WorkPermissionManager.Instance.OnRequestDenied += () => denied = true;

            WorkPermissionManager.Instance.SendWorkRequest();
            Frames(2);

            Assert.False(WorkPermissionManager.Instance.WaitingRequest);
            Assert.False(denied);
            Assert.True(UserPermissions.IsAdmin);
        }
    
        /// <summary>
        /// Begins behind the licence check: the licence manager's private licence state is set by reflection (in this
        /// test only): the licence module manager's container is set as it builds it from a valid Pro licence. The host had handed the work to a joiner (its
        /// grant RPC, as every client applies it); the host's own request is then granted by the host at once.
        /// </summary>
        [Fact]
        public void UnderAWorkLicenceTheHostGrantsItsOwnRequestAndTakesTheWorkBack()
        {
            StartOffline();
            Host("ABCDE");
            typeof(LicenseModuleManager).GetField("_curentLicense", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(LicenseModuleManager.Instance, new LicenseContainer
            {
                Licens = LicenseType.Pro,
                Moduls = new List<Module.ModuleID> { Module.ModuleID.COOP_2 },
                FileFormats = new List<FileFormat.FormatID> { FileFormat.FormatID.XVR },
            });
            Assert.Equal(LicenseType.Pro, LicenseModuleManager.Instance.GetActiveLicense());
            var manager = WorkPermissionManager.Instance;
            int host = PhotonNetwork.LocalPlayer.ActorNumber;
            Photon.Realtime.Player bob = Join("Bob");
            manager.GetComponent<PhotonView>().RPC("GrantingWorkRequestToID", PhotonNetwork.LocalPlayer, bob.ActorNumber, LicenseType.Pro);
            Frames(1);
            Assert.Equal(bob.ActorNumber, manager.AdminID);

            manager.SendWorkRequest();
            Frames(3);

            Assert.Equal(host, manager.AdminID);
            Assert.True(UserPermissions.IsAdmin);
            // The grant's later steps (ResetPermission's hand-menu reset, then clearing the waiting request) stop at the
            // hand menu, which is not wired in this scene (HandMenuManager.Start stops at HandMenuNavigation.Initialize).
            Assert.Equal(LicenseType.Pro, manager.MasterLicense);
        }
    }

    /// <summary>Work requests from a second user, in the main scene with the hand menu and main menus that its inspector wires.</summary>
    public class WorkGrantTests : CoopHost
    {
        public WorkGrantTests() : base(wireScene: () =>
        {
            WireHandMenu();
            WireMainMenus(woke: false);
        })
        {
        }

        /// <summary>
        /// A second user's request under a work licence: the host is asked in its permission dialog, and its Yes hands
        /// the work to that user (the grant RPC reaches every client). Begins behind the licence check: the licence module
        /// manager's container is set by reflection (in this test only) and published as it publishes a verified Pro
        /// licence with the co-op and desktop-work modules, once the host is not alone in its room.
        /// </summary>
        [Fact]
        public void UnderAWorkLicenceTheHostGrantsASecondUsersRequestWithTheDialogsYes()
        {
            StartOffline();
            Host("ABCDE");
            var manager = WorkPermissionManager.Instance;
            Photon.Realtime.Player bob = Join("Bob");
            var licence = new LicenseContainer
            {
                Licens = LicenseType.Pro,
                Moduls = new List<Module.ModuleID> { Module.ModuleID.COOP_2, Module.ModuleID.DesktopObjectMovement },
                FileFormats = new List<FileFormat.FormatID> { FileFormat.FormatID.XVR },
            };
            typeof(LicenseModuleManager).GetField("_curentLicense", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(LicenseModuleManager.Instance, licence);
            LicenseModuleManager.Instance.OnLicenseContainer(licence);

            Server.Rpc(bob, manager.GetComponent<PhotonView>(), "WorkReques", bob.ActorNumber, "Bob");
            Frames(1);
            Assert.True(manager.WaitingRequest);
            Assert.Equal(ScreenPages.MessagingConfirmation, MainMenuManager.Instance.MainMenuPC.Screen.CurrentPage);
            ((MessagingConfirmation)MainMenuManager.Instance.MainMenuPC.Screen.GetPage(ScreenPages.MessagingConfirmation)).YesButton.onClick.Invoke();
            Frames(1);

            Assert.Equal(bob.ActorNumber, manager.AdminID);
            Assert.False(UserPermissions.IsAdmin);
            var grant = Assert.Single(Server.Received(bob));
            Assert.Equal(("GrantingWorkRequestToID", bob.ActorNumber), (grant.Method, (int)grant.Args[0]));
        }
    }
}
