/*
 * Opens .xvr scene files through ImportHost's Open, which runs FileManager's load and fails the
 * test on any reported error, then reads the Unity hierarchy it built: object names and parents,
 * the meshes' vertex and index counts, and the renderers' colours. One file comes from
 * XvrFile.Write; another is built by hand from version 1 data types and written as a header
 * followed by the protobuf body. The menu test must create and initialize its DataSubMenu and move
 * its success listener to the front before Open runs, because the import's listeners fire during
 * the load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CAD2VR.CADImport;
using CAD2VR.DataExport.XVR;
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.DataModel.Header;
using MellaRix.Data.Import;
using ProtoBuf;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using V1 = CAD2VR.DataModel.v1.Data;

namespace MellaRix.Tests.Import
{
    /// <summary>The product's own scene files, opened under the free Viewer licence (which grants .xvr).</summary>
    public class OpenXvrTests : ImportHost
    {
        /// <summary>
        /// Four corners of a unit square in the z = 0 plane, as x, y, z triples; with QuadTriangles
        /// (0-1-2 and 0-2-3) they give the 4 vertices and 6 indices asserted after the version 1
        /// load.
        /// </summary>
        private static readonly float[][] Quad = { new float[] { 0, 0, 0 }, new float[] { 1, 0, 0 }, new float[] { 1, 1, 0 }, new float[] { 0, 1, 0 } };
        private static readonly int[] QuadTriangles = { 0, 1, 2, 0, 2, 3 };

        [Fact]
        public void OpensASceneThatModelExporterWrote()
        {
            string path = XvrFile.Write(Path.Combine(Dir, "frame.xvr"));

            Open(path);

            Transform plateObject = Find(SceneRoot, "Plate");
            Assert.NotNull(plateObject);
            Assert.Equal("Frame", plateObject.parent.name);
            Mesh mesh = Assert.Single(Meshes(SceneRoot));
            // Six indices are two triangles; the tuple puts both counts in one failure message.
            Assert.Equal((4, 6), (mesh.vertexCount, mesh.triangles.Length));
            // A vertex at height 1, within float tolerance, shows that positions came through and
            // not just the counts.
            Assert.Contains(mesh.vertices, v => Mathf.Abs(v.y - 1f) < 1e-4f);
            Assert.Equal(Color.red, Assert.Single(Colours(SceneRoot)));
        }

        /// <summary>
        /// The free version's limits with no licence (the free period has ended): an open scene can't be saved or
        /// exported from the desktop data menu, whose buttons are what the scene's inspector holds.
        /// </summary>
        [Fact]
        public void TheUnlicensedRunLeavesSaveAndExportOffWithASceneOpen()
        {
            var menu = new GameObject("DataSubMenu", typeof(RectTransform)).AddComponent<MellaRix.UI.DataSubMenu>();
            var buttons = new Dictionary<string, Button>();
            foreach (string name in new[] { "_import", "_save", "_export", "_extract" })
            {
                Button button = MainMenus.Child<Button>(menu.transform);
                button.gameObject.AddComponent<Image>();
                MainMenus.Child<Image>(button.transform);
                MainMenus.Child<TMPro.TextMeshProUGUI>(button.transform);
                typeof(MellaRix.UI.DataSubMenu).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(menu, button);
                buttons[name] = button;
            }
            // The field is declared on LeftSubMenu, and reflection with NonPublic finds private
            // fields only on the type that declares them, so it is looked up there.
            typeof(MellaRix.UI.LeftSubMenu).GetField("_selectionPrefab", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(menu, new GameObject("Selection"));
            menu.Initialize(null);
            // The menu listens ahead of the tools whose prefab parts are not placed (they throw after it).
            ModelImportBase importer = ModelImportBase.Instance;
            // The last listener in the invocation list is taken as the one Initialize added;
            // Combine puts it first and Remove drops it from its old place, so it fires before the
            // earlier ones.
            Delegate own = importer.OnImportSucceed.GetInvocationList()[^1];
            importer.OnImportSucceed = (Action<ISceneScript>)Delegate.Combine(own, Delegate.Remove(importer.OnImportSucceed, own));

            Open(XvrFile.Write(Path.Combine(Dir, "frame.xvr")));

            Assert.True(UserPermissions.IsFileInEnvironment);
            Assert.True(buttons["_import"].interactable);
            // Import stays available while save and export are switched off.
            Assert.False(buttons["_save"].interactable);
            Assert.False(buttons["_export"].interactable);
        }

        [Fact]
        public void OpensAVersion1FileThroughTheVersionConverters()
        {
            var vertices = Array.ConvertAll(Quad, v => new V1.Rendered.InternalVertex(v[0], v[1], v[2]));
            // The colour triple 0, 0, 255 is what the last assertion expects as Color.blue.
            var mesh = new V1.Rendered.InternalMesh(5, vertices, QuadTriangles, new[] { 0, 0, 255 }, true, new List<V1.Collider.InternalMeshCollider>());
            var node = new V1.AssemblyTree.InternalNode { AssemblyID = 4, name = "Plate", meshes = new[] { mesh } };
            // The root component holds the part: VersionConverter2To3 makes the root a prototype (which gets its
            // construction tree) and its children assemblies.
            var plate = new V1.AssemblyTree.InternalComponent(2, "Plate", new List<V1.AssemblyTree.InternalComponent>(), new V1.Modifications.InternalTransformation(), node, null);
            var scene = new V1.InternalScene("old.xvr", new V1.AssemblyTree.InternalAssemblyTree
            {
                AssemblyID = 1, root = plate, cadFilePath = "old.xvr",
                userChanges = new V1.Modifications.InternalUserChanges { enabled = true, transformation = new V1.Modifications.InternalTransformation() },
            });
            string path = Path.Combine(Dir, "old.xvr");
            using (var stream = File.Create(path))
            {
                // The header declares version 1 and is written at its full CCFileHeader.Size, so
                // the protobuf body starts right after it.
                stream.Write(new CCFileHeader { Signature = "CC", Version = 1 }.GetBytes(), 0, CCFileHeader.Size);
                Serializer.Serialize(stream, scene);
            }

            Open(path);

            // The converted tree places Plate under an object named AssemblyTree, where the
            // current-format file gave Frame.
            Assert.Equal("AssemblyTree", Find(SceneRoot, "Plate").parent.name);
            Mesh imported = Assert.Single(Meshes(SceneRoot));
            Assert.Equal((4, 6), (imported.vertexCount, imported.triangles.Length));
            Assert.Equal(Color.blue, Assert.Single(Colours(SceneRoot)));
        }
    }
}
