using MellaRix.Tools;
using Photon.Pun;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.ToolsMore
{
    public class CrossSectionTests : ToolScene
    {
        /// <summary>
        /// The cross-section tool is spawned from a prefab in OnJoinedRoom (CrossSectionManager keeps it from the spawn
        /// callback); here its component sits on a GameObject with what the prefab holds (its PhotonView and the snap
        /// joystick) and the section plane prefab that it loads.
        /// </summary>
        [Fact]
        public void ThePlaneFollowsTheJoystickAndCutsAwayWhatLiesInFront()
        {
            LoadModel();
            Prefab<JoystickRotation>("Prefabs/SectionPlane");
            var go = new GameObject("CrossSection");
            go.SetActive(false);
            go.AddComponent<PhotonView>();
            var joystick = new GameObject("SnapJoystick").AddComponent<SnapJoystick>();
            joystick.transform.SetParent(go.transform);
            var tool = go.AddComponent<CrossSectionTool>();
            SetSerialized(tool, "_snapJoystick", joystick);
            go.SetActive(true);

            A.RecalculateBounds();
            B.RecalculateBounds();
            Vector3 a = A.Bounds.center, b = B.Bounds.center;
            // The user stands between the boxes; the plane spawns 0.4 m in front of the eyes and 0.1 m lower.
            Camera camera = MellaRix.Rendering.CameraManager.Instance.Active;
            camera.transform.SetPositionAndRotation((a + b) / 2f, Quaternion.identity);
            tool.Activate();
            // The joystick is turned so that the plane faces box B. Outside a room this view is not the local user's,
            // so the rotation is the one its network sync delivers.
            joystick.CurrentNetworkRotation = Quaternion.LookRotation(new Vector3(b.x - a.x, 0f, 0f));
            Frames(2);

            Assert.True(tool.IsActive);
            Assert.Equal((a + b) / 2f + new Vector3(0f, -0.1f, 0.4f), tool.SectionPlane.position);
            Assert.True(tool.SectionsPoint(b));
            Assert.False(tool.SectionsPoint(a));
        }
    }
}
