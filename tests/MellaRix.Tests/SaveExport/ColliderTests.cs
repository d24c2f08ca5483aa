/*
 * Checks that a ColliderCreator placed on the collider manager's object builds a convex hull for
 * an imported cube once its ObjectPrioritizer is handed the mesh. The test checks that the hull
 * faces outwards, that the box collider is disabled and that the mesh data records one collider.
 * It then saves the scene and reopens it to check that the collider is stored with it.
 * PlaceCreator must come first, because it restarts the scene and reorders the import listeners
 * that Import then relies on.
 */
using System;
using System.IO;
using System.Linq;
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data.Rendered;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.ColliderGeneration;
using MellaRix.Networking.NetworkFile;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.SaveExport
{
    public class ColliderTests : SceneHost
    {
        private ColliderCreator _creator;

        /// <summary>
        /// The scene's collider creator, on the collider manager's object as the scene holds it, with its detector
        /// prefab and a short prioritisation period (inspector values).
        /// </summary>
        private void PlaceCreator()
        {
            Start(() =>
            {
                var detector = new GameObject("ColliderDetector");
                detector.AddComponent<SphereCollider>();
                detector.AddComponent<ColliderDetector>();
                _creator = ColliderManager.Instance.gameObject.AddComponent<ColliderCreator>();
                _creator.colliderDetectorPrefab = detector;
                _creator.GetComponent<ObjectPrioritizer>().priorityPeriod = 0.05f;
            });
            // This runs after Start because the creator's import listener exists only then.
            // Putting it first keeps listeners of tools whose prefab parts are not placed from
            // throwing before it runs.
            ListensFirst(typeof(ColliderCreator));
        }

        [Fact]
        public void ConvexHullOfAnImportedMeshIsBuiltAndSavedWithTheScene()
        {
            PlaceCreator();
            GrantObj();
            SceneScript scene = Import(WriteCube());
            Wait(() => !MellaRix.UI.UserMenuSuppress.IsMenuSuppress);
            MeshScript mesh = scene.GetComponentInChildren<MeshScript>();
            // The detector reports the meshes near the camera (no physics here: the test reports them).
            _creator.GetComponent<ObjectPrioritizer>().AddMeshes(new[] { mesh });
            Wait(() => mesh.GetComponentsInChildren<MeshCollider>(true).Length > 0);

            MeshCollider hull = mesh.GetComponentInChildren<MeshCollider>(true);
            Assert.True(hull.convex);
            // The hull has 8 vertices, one for each distinct corner of the unit cube.
            Assert.Equal(8, hull.sharedMesh.vertexCount);
            // Each face of the hull faces outwards, as the render mesh's faces do.
            Vector3[] corners = hull.sharedMesh.vertices;
            // The mean of a convex hull's corners lies inside it, so a face wound outwards has a
            // normal, the cross product of two edges, with a positive dot product with any of its
            // corners minus the centre. For example, the bottom face at z=0 has the normal
            // (0,0,-1), the centre is at z=0.5, and the dot product is 0.5.
            Vector3 centre = corners.Aggregate(Vector3.zero, (sum, c) => sum + c) / corners.Length;
            int[] triangles = hull.sharedMesh.triangles;
            for (int i = 0; i < triangles.Length; i += 3)
            {
                Vector3 a = corners[triangles[i]], b = corners[triangles[i + 1]], c = corners[triangles[i + 2]];
                Assert.True(Vector3.Dot(Vector3.Cross(b - a, c - a), a - centre) > 0);
            }
            // The cube keeps a box collider, but it is disabled once the hull exists.
            Assert.False(mesh.GetComponentInChildren<BoxCollider>(true).enabled);
            InternalMesh data = DataManager.Instance.GetReader().GetById<InternalMesh>(mesh.AssemblyIDs[0]);
            Assert.Single(data.Colliders);

            string saved = Path.Combine(Dir, "hull.xvr");
            string done = null;
            FileManager.Instance.Save(saved, p => done = p);
            Wait(() => done != null);
            // Start resets the engine, so the reopened mesh and its colliders come from the saved
            // file alone.
            Start();
            SceneScript reopened = Import(saved);
            MeshScript reopenedMesh = reopened.GetComponentInChildren<MeshScript>();
            InternalMesh reread = DataManager.Instance.GetReader().GetById<InternalMesh>(reopenedMesh.AssemblyIDs[0]);
            Assert.Single(reread.Colliders);
            // The reread hull must have the same number of vertices as the one that was built.
            Assert.Equal(data.Colliders[0].Vertices.Length, reread.Colliders[0].Vertices.Length);
        }
    }
}
