using MellaRix.Tools;
using Photon.Pun;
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

            // The request as a joiner's SendWorkRequest sends it to the host (actor 2, "Bob").
            manager.GetComponent<PhotonView>().RPC("WorkReques", PhotonNetwork.LocalPlayer, 2, "Bob");
            Frames(1);

            Assert.False(manager.WaitingRequest);
            Assert.Equal(admin, manager.AdminID);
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
    }
}
