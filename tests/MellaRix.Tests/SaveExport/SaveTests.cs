/*
 * Covers the ways a scene gets saved. Importing a model saves an .xvr beside it, or a dated
 * MultiFileImport_ file in IOUtility.CADDirectory when several files are imported together. The
 * save page saves the open scene and writes numbered copies of it. A save into a missing folder
 * fails. After each save, a test waits until the file exists and is non-empty and the menus are
 * released, then calls Start to reset the engine before reopening the file. The meshes compared
 * after that can only come from the saved file.
 */
using System;
using System.IO;
using System.Linq;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Data.Save;
using MellaRix.Localization;
using MellaRix.Networking.NetworkFile;
using MellaRix.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace MellaRix.Tests.SaveExport
{
    public class SaveTests : SceneHost
    {
        [Fact]
        public void ImportSavesTheSceneBesideTheModelAndTheViewerOpensItAgain()
        {
            GrantObj();
            string[] imported = Describe(Import(WriteCube()));
            // Menus are suppressed right after the import while the automatic save runs. Waiting
            // until they are released marks the end of the save.
            Assert.True(UserMenuSuppress.IsMenuSuppress);
            string saved = Path.Combine(Dir, "cube.xvr");
            // The length check waits for the content, as the file can exist before it is written.
            Wait(() => File.Exists(saved) && new FileInfo(saved).Length > 0 && !UserMenuSuppress.IsMenuSuppress);

            Start();
            SceneScript reopened = Import(saved);

            // 36 indices = 6 quads × 2 triangles × 3. The colour is the first material, Red (Kd 1
            // 0 0).
            Assert.Equal(new[] { "cube_Mesh 16/36 RGBA(1.000, 0.000, 0.000, 1.000)" }, imported);
            Assert.Equal(imported, Describe(reopened));
            // A scene file opened alone is not saved again (a save would have started before the import's end).
            Assert.False(UserMenuSuppress.IsMenuSuppress);
        }

        [Fact]
        public void CadImportSavesTheSceneBesideTheModel()
        {
            string stl = Path.Combine(Dir, "tetra.stl");
            File.WriteAllText(stl, "solid tetra\n" +
                " facet normal 0 0 -1\n  outer loop\n   vertex 0 0 0\n   vertex 0 1 0\n   vertex 1 0 0\n  endloop\n endfacet\n" +
                " facet normal 0 -1 0\n  outer loop\n   vertex 0 0 0\n   vertex 1 0 0\n   vertex 0 0 1\n  endloop\n endfacet\n" +
                " facet normal -1 0 0\n  outer loop\n   vertex 0 0 0\n   vertex 0 0 1\n   vertex 0 1 0\n  endloop\n endfacet\n" +
                " facet normal 0.577 0.577 0.577\n  outer loop\n   vertex 1 0 0\n   vertex 0 1 0\n   vertex 0 0 1\n  endloop\n endfacet\n" +
                "endsolid tetra\n");
            // STL needs its own licence grant alongside XVR.
            Grant(FileFormat.FormatID.XVR, FileFormat.FormatID.Stl);
            string[] imported = Describe(Import(stl));
            string saved = Path.Combine(Dir, "tetra.xvr");
            Wait(() => File.Exists(saved) && new FileInfo(saved).Length > 0 && !UserMenuSuppress.IsMenuSuppress);

            Start();
            Assert.Single(imported);
            // Four facets with 3 corners each give 12 vertices and 12 indices, so no corners are
            // shared.
            Assert.Contains(" 12/12 ", imported[0]);
            Assert.Equal(imported, Describe(Import(saved)));
        }

        [Fact]
        public void ImportOfTwoFilesSavesOneDatedSceneThatOpensWithBoth()
        {
            GrantObj();
            Directory.CreateDirectory(IOUtility.CADDirectory);
            // Earlier dated files in the shared models folder are removed first, so that
            // Assert.Single and saved[0] refer to this run's file.
            foreach (string old in Directory.GetFiles(IOUtility.CADDirectory, "MultiFileImport_*.xvr")) File.Delete(old);
            string[] imported = Describe(Import(WriteCube("a.obj"), WriteCube("b.obj")));
            string[] saved = null;
            // The assignment inside the condition keeps the last file listing for use after Wait.
            Wait(() => (saved = Directory.GetFiles(IOUtility.CADDirectory, "MultiFileImport_*.xvr")).Length > 0
                        && new FileInfo(saved[0]).Length > 0 && !UserMenuSuppress.IsMenuSuppress);
            Assert.Single(saved);

            Start();
            SceneScript reopened = Import(saved[0]);

            Assert.Equal(2, imported.Length);
            Assert.Equal(imported, Describe(reopened));
            // The reopened scene has one component per source file, named after that file.
            Assert.Equal(new[] { "a.obj", "b.obj" }, reopened.GetComponentsInChildren<ComponentScript>().Select(c => c.name).Where(n => n.EndsWith(".obj")).OrderBy(n => n));
        }

        [Fact]
        public void SavePageSavesAndCopiesTheOpenScene()
        {
            GrantObj();
            string[] imported = Describe(Import(WriteCube()));
            Wait(() => !UserMenuSuppress.IsMenuSuppress);
            // The automatic save's file is deleted, so the file asserted below can only come from
            // the page's save.
            File.Delete(Path.Combine(Dir, "cube.xvr"));
            DataSave page = SavePage(out MainMenu menu);

            page.SaveButton.onClick.Invoke();
            // SwitchAllowed becoming true again marks the end of each save or copy started from
            // the page.
            Wait(() => menu.Bar.SwitchAllowed);
            string saved = Path.Combine(Dir, "cube.xvr");
            // The message is the localized success text, two CRLFs, then the saved path. The open
            // file now points at that path.
            Assert.Equal(LocalizationManager.Instance.Messages.SAVE_SUCCEEDED_LOCAL.Msg + "\r\n\r\n" + saved, page.Message.text);
            Assert.Equal(saved, FileManager.Instance.GetFileData.Path);

            page.CopyButton.onClick.Invoke();
            Wait(() => menu.Bar.SwitchAllowed);
            // The first copy is named " - Copy" and the second " - Copy (2)". The open file's path
            // stays on the original throughout.
            string copy = Path.Combine(Dir, "cube - Copy.xvr");
            Assert.EndsWith(copy, page.Message.text);
            Assert.Equal(saved, FileManager.Instance.GetFileData.Path);
            page.CopyButton.onClick.Invoke();
            Wait(() => menu.Bar.SwitchAllowed);
            Assert.EndsWith(Path.Combine(Dir, "cube - Copy (2).xvr"), page.Message.text);

            Start();
            Assert.Equal(imported, Describe(Import(copy)));
        }

        [Fact]
        public void SaveIntoAMissingFolderFailsAndReleasesTheMenus()
        {
            Exception noFolder = null;
            int failures = 0;
            // The handler is attached before the import, so a failing automatic save would also be
            // counted. Expecting 1 shows that only the save into the missing folder failed.
            ModelSaveManager.Instance.OnSaveFailed += _ => failures++;
            GrantObj();
            Import(WriteCube());
            Wait(() => !UserMenuSuppress.IsMenuSuppress);
            string target = Path.Combine(Dir, "missing", "cube.xvr");
            // No success callback is given; the error reaches the third argument.
            FileManager.Instance.Save(target, null, e => noFolder = e);
            Wait(() => noFolder != null);

            // A missing directory raises DirectoryNotFoundException, which derives from
            // IOException.
            Assert.IsAssignableFrom<IOException>(noFolder);
            Assert.False(File.Exists(target));
            Assert.Equal(1, failures);
            Assert.False(UserMenuSuppress.IsMenuSuppress);
        }

        /// <summary>The save page on the menu's screen as the prefab holds it, with its texts and buttons.</summary>
        private static DataSave SavePage(out MainMenu menu)
        {
            menu = Menu(out MenuScreen screen);
            DataSave page = Child<DataSave>(screen.gameObject);
            page.Headline = Child<TextMeshProUGUI>(page.gameObject);
            // The message sits in a block that the page moves and sizes.
            var block = new GameObject("Block", typeof(RectTransform));
            block.transform.SetParent(page.transform);
            page.Message = Child<TextMeshProUGUI>(block);
            page.SaveButton = Child<Button>(page.gameObject);
            page.CopyButton = Child<Button>(page.gameObject);
            page.SaveButtonText = Child<TextMeshProUGUI>(page.gameObject);
            page.CopyButtonText = Child<TextMeshProUGUI>(page.gameObject);
            MenuPage(menu, screen, ScreenPages.DataSave);
            return page;
        }
    }
}
