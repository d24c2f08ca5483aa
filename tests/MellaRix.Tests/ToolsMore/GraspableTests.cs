/*
 * Tests how components become graspable through GraspableManager in three ways: directly through
 * SetGraspable, through the master's synchronization RPC, and not at all once the work permission
 * belongs to another user. Each test loads the two-box model first, so A and B are set before use.
 */
using System.Collections.Generic;
using MellaRix.Licensing;
using MellaRix.Networking;
using MellaRix.Tools;
using MellaRix.Tools.Graspable;
using Photon.Pun;
using Xunit;

namespace MellaRix.Tests.ToolsMore
{
    public class GraspableTests : ToolScene
    {
        [Fact]
        public void TheEditorMakesAComponentGraspableInItsUserChanges()
        {
            LoadModel();
            GraspableManager.Instance.SetGraspable(A, true);

            // Only A was marked, so the list holds A alone and B stays ungraspable.
            Assert.Equal(new[] { A }, GraspableManager.Instance.GraspableObjects);
            Assert.True(A.GetGraspable());
            Assert.False(B.GetGraspable());
            Assert.True(GraspableManager.Instance.IsGraspableID(A.AssemblyID));
        }

        [Fact]
        public void TheMastersGraspablesArriveAlsoPastAnIdUnknownHere()
        {
            LoadModel();
            // The master's list as its synchronization RPC brings it: a part that this client does not hold, then A.
            byte[] data = NetworkUtility.Serialize(new List<int> { 987654, A.AssemblyID });
            // RpcTarget.All also runs the RPC on this client, so the handler runs locally, and the
            // assertions show that A still arrives after the id that the model lacks.
            GraspableManager.Instance.GetComponent<PhotonView>().RPC("LocalSelectionSynchronization", RpcTarget.All, data);

            Assert.Equal(new[] { A }, GraspableManager.Instance.GraspableObjects);
            Assert.True(A.GetGraspable());
        }

        [Fact]
        public void WithoutTheWorkPermissionNothingBecomesGraspable()
        {
            LoadModel();
            // The master grants the work permission to another user (actor 2), as its RPC arrives.
            WorkPermissionManager.Instance.GetComponent<PhotonView>().RPC("GrantingWorkRequestToID", RpcTarget.All, 2, LicenseType.None);
            // Because actor 2 holds the permission, the local user is not admin; the refusal
            // checked below depends on this.
            Assert.False(UserPermissions.IsAdmin);

            GraspableManager.Instance.SetGraspable(A, true);

            // The call is expected to leave both the manager's list and A's own flag unchanged.
            Assert.Empty(GraspableManager.Instance.GraspableObjects);
            Assert.False(A.GetGraspable());
        }
    }
}
