/*
 * Tests the teleport tool in XR mode: adding points, stepping through and deleting them, saving
 * them in an .xvr and loading them back, and free teleport. Points are compared with the assembly
 * data in the data manager's factory, found by the id of the scene root's first assembly. The
 * checks therefore cover both the tool's list and the model data. The user's position is read from
 * the VR camera's transform.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data.AssemblyTree;
using MellaRix.Rendering;
using MellaRix.Tools.Teleport;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.ToolsMore
{
    public class TeleportTests : ToolScene
    {
        /// <summary>
        /// The tree is looked up again on every call, so after a re-import it returns the newly
        /// loaded model's tree.
        /// </summary>
        private static InternalAssemblyTree AssemblyData()
            => DataManager.Instance.GetFactory().GetById<InternalAssemblyTree>(((CAD2VR.UnityExport.ObjectScripts.AssemblyTreeScript)UnityObjectManager().SceneRoot.Assemblies[0]).AssemblyID);

        private static CAD2VR.UnityExport.UnityObjectManager UnityObjectManager() => CAD2VR.UnityExport.UnityObjectManager.Instance;

        private static Transform Camera => MainCamera<VRCamera>.Instance.transform;

        /// <summary>The model opened in a headset session: the user is the VR rig (no headset here picks the desktop).</summary>
        private void LoadModelInXR()
        {
            LoadModel();
            // Set by hand after loading, because without a headset the desktop is picked and the
            // VR camera would not be the user.
            MellaRix.XRMode.XRManager.Instance.CurrentMode = MellaRix.XRMode.XRManager.Mode.XR;
        }

        [Fact]
        public void PointsAreAddedSteppedThroughAndDeletedInTheAssemblyData()
        {
            LoadModelInXR();
            TeleportPointsSwitchер switcher = TeleportToolManager.Instance.TeleportPointsSwitchер;

            // Each Add takes the camera's current position, and the expected first point (1, 0, 2)
            // shows that the height 1.7 is dropped to 0.
            Camera.position = new Vector3(1f, 1.7f, 2f);
            switcher.Add();
            Camera.position = new Vector3(5f, 1.7f, -1f);
            switcher.Add();
            List<PointTeleport> points = TeleportToolManager.Instance.TeleportPoints;
            Assert.Equal(2, points.Count);
            // Both sides are sorted, so only the sets of ids must match, not their order.
            Assert.Equal(points.Select(p => p.PointID).OrderBy(g => g), AssemblyData().TeleportPoints.Select(p => p.PointID).OrderBy(g => g));
            PointTeleport first = points[0], second = points[1];
            Assert.Equal(new Vector3(1f, 0f, 2f), first.Position);

            // Next goes to the first point, then on to the second; each step moves the user there.
            switcher.Next();
            Assert.Same(first, TeleportToolManager.Instance.CurrentTeleportPoint);
            Assert.Equal(1f, Camera.position.x, 2);
            Assert.Equal(2f, Camera.position.z, 2);
            switcher.Next();
            Assert.Same(second, TeleportToolManager.Instance.CurrentTeleportPoint);
            Assert.Equal(5f, Camera.position.x, 2);
            // From the last point, Next wraps around to the first, and Prev from there wraps back
            // to the last.
            switcher.Next();
            Assert.Same(first, TeleportToolManager.Instance.CurrentTeleportPoint);
            switcher.Prev();
            Assert.Same(second, TeleportToolManager.Instance.CurrentTeleportPoint);

            // Delete removes the current point, here the second, from both the tool's list and the
            // assembly data.
            switcher.Delete();
            Assert.Equal(new[] { first }, TeleportToolManager.Instance.TeleportPoints);
            Assert.Equal(new[] { first.PointID }, AssemblyData().TeleportPoints.Select(p => p.PointID));
        }

        [Fact]
        public void PointsAreSavedWithTheSceneAndComeBackWithIt()
        {
            LoadModelInXR();
            Camera.position = new Vector3(2f, 1.7f, 1f);
            TeleportToolManager.Instance.TeleportPointsSwitchер.Add();
            PointTeleport point = TeleportToolManager.Instance.TeleportPoints.Single();

            // Saved as the save menu does (the scene's data model to .xvr), then opened again.
            string saved = Path.Combine(Dir, "saved.xvr");
            bool done = false;
            // Both listeners set done, so a failed export also ends the wait instead of blocking
            // it.
            ICADExportManager.Instance.OnExportSucceed.AddListener(_ => done = true);
            ICADExportManager.Instance.OnExportFailed.AddListener(_ => done = true);
            ICADExportManager.Instance.StartExport(FileFormat.XVR, saved);
            // Both conditions must hold, so the file is imported only once the exporter no longer
            // reports work in progress.
            Until(() => done && !ICADExportManager.Instance.IsInProgress);
            // Import also sets A, B and Root again to the reloaded components.
            Import(saved);

            PointTeleport loaded = TeleportToolManager.Instance.TeleportPoints.Single();
            Assert.Equal(point.PointID, loaded.PointID);
            Assert.Equal(point.Name, loaded.Name);
            Assert.Equal(point.Position, loaded.Position);
            // AssemblyData now reads the reloaded tree, so this checks that the point also
            // survived in the model data.
            Assert.Equal(point.PointID, AssemblyData().TeleportPoints.Single().PointID);
        }

        [Fact]
        public void FreeTeleportMovesTheUser()
        {
            LoadModelInXR();
            // Invokes the tool's event directly with the floor point (4, 0, 3). Only x and z are
            // compared, which leaves the camera's height out of the check.
            TeleportToolManager.Instance.OnPhysicalTeleport.Invoke(new Vector3(4f, 0f, 3f), Quaternion.identity);
            Assert.Equal(4f, Camera.position.x, 2);
            Assert.Equal(3f, Camera.position.z, 2);
        }
    }
}
