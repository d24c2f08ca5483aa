/*
 * Drives the data-export page as a user would: it picks a format in the dropdown, presses the
 * button and waits for the localized success message. It then inspects the OBJ, MTL and PNG files
 * written to the single folder in IOUtility.CADDirectory. ImportPair and ExportPage build the
 * shared state: two textured or coloured quads from two OBJ files with one MTL, a licence granting
 * both export formats, and the page's prefab parts wired up by hand. The failure tests listen to
 * ICADExportManager.OnExportFailed instead of the page message. They check that no export folder
 * is left behind and that the page or manager is ready again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.CADExport;
using MellaRix.Localization;
using MellaRix.Selection;
using MellaRix.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ID = MellaRix.FileFormat.FormatID;

namespace MellaRix.Tests.SaveExport
{
    public class ExportTests : SceneHost
    {
        /// <summary>Two parts in two files: the left quad in red with a texture, the right one in blue.</summary>
        private SceneScript ImportPair()
        {
            // A 2×2 all-red PNG, so that the red material has a map_Kd texture to carry into the
            // export.
            var texture = new Texture2D(2, 2);
            texture.SetPixels(Enumerable.Repeat(Color.red, 4).ToArray());
            File.WriteAllBytes(Path.Combine(Dir, "red.png"), texture.EncodeToPNG());
            File.WriteAllText(Path.Combine(Dir, "pair.mtl"), "newmtl Red\nKd 1 0 0\nmap_Kd red.png\nnewmtl Blue\nKd 0 0 1\n");
            // Four corners and four texture coordinates. Each file's single face pairs them as
            // v/vt, and no normals are given.
            const string quad = "v 0 0 0\nv 1 0 0\nv 1 1 0\nv 0 1 0\nvt 0 0\nvt 1 0\nvt 1 1\nvt 0 1\n";
            File.WriteAllText(Path.Combine(Dir, "left.obj"), "mtllib pair.mtl\n" + quad + "usemtl Red\nf 1/1 2/2 3/3 4/4\n");
            File.WriteAllText(Path.Combine(Dir, "right.obj"), "mtllib pair.mtl\n" + quad + "usemtl Blue\nf 1/1 2/2 3/3 4/4\n");
            // Both export formats are granted, so the dropdown lists two options, and the OBJ
            // import format is granted as well.
            Grant(ID.XVR, ID.OBJ, ID.FBXExport, ID.OBJExport);
            SceneScript scene = Import(Path.Combine(Dir, "left.obj"), Path.Combine(Dir, "right.obj"));
            Wait(() => !UserMenuSuppress.IsMenuSuppress);
            return scene;
        }

        /// <summary>The export's folder: the one folder in the models folder, named after the open scene file.</summary>
        private static string ExportDir => Directory.GetDirectories(IOUtility.CADDirectory).Single();

        /// <summary>
        /// Single throws unless the export folder holds exactly one file with the extension, so
        /// each lookup also checks that the file is unique.
        /// </summary>
        private static string Exported(string extension) => Directory.GetFiles(ExportDir, "*." + extension).Single();

        [Fact]
        public void ExportPageWritesTheSceneAsObjWithMaterialsAndTextures()
        {
            ImportPair();
            DataExport page = ExportPage(out MainMenu menu, out TMP_Dropdown formats);
            Assert.Equal(new[] { "FBXExport", "OBJExport" }, formats.options.Select(o => o.text));
            // Index 1 selects "OBJExport", as the options asserted above are in the order
            // FBXExport, OBJExport.
            formats.value = 1;
            Assert.True(page.ExportButton.interactable);

            page.ExportButton.onClick.Invoke();
            Wait(() => page.Message.text == LocalizationManager.Instance.Messages.EXPORT_SUCCEEDED.Msg);

            string obj = File.ReadAllText(Exported("obj"));
            string mtl = File.ReadAllText(Exported("mtl"));
            Assert.Contains("mtllib " + Path.GetFileName(Exported("mtl")), obj);
            // Two parts give two objects and 4 + 4 vertices. Four "f " lines means each quad is
            // written as two triangles.
            Assert.Equal(2, Lines(obj, "o "));
            Assert.Equal(8, Lines(obj, "v "));
            Assert.Equal(4, Lines(obj, "f "));
            Assert.Contains("v 1 1 0", obj);
            // Materials are renamed on export. Material_1 is the textured one, and its texture is
            // written beside the export as the only PNG, while the blue colour survives in the MTL
            // as Kd 0 0 1.
            Assert.Contains("usemtl Material_1", obj);
            Assert.Contains("Kd 0 0 1", mtl);
            Assert.Contains("map_Kd Material_1.png", mtl);
            Assert.Equal(new[] { "Material_1.png" }, Directory.GetFiles(ExportDir, "*.png").Select(Path.GetFileName));
            // After a successful export the menu bar may switch again and no menu stays
            // suppressed.
            Assert.True(menu.Bar.SwitchAllowed);
            Assert.False(UserMenuSuppress.IsMenuSuppress);
        }

        [Fact]
        public void ExportPointsEachFaceAtItsOwnPartsTextureCoordinatesAndNormals()
        {
            // a.obj has neither texture coordinates nor normals, while b.obj has texture
            // coordinates only. The export must still index each face into the right part's
            // entries.
            File.WriteAllText(Path.Combine(Dir, "a.obj"), "v 0 0 0\nv 1 0 0\nv 1 1 0\nf 1 2 3\n");
            File.WriteAllText(Path.Combine(Dir, "b.obj"), "v 0 0 0\nv 1 0 0\nv 1 1 0\nvt 0 0\nvt 1 0\nvt 1 1\nf 1/1 2/2 3/3\n");
            Grant(ID.XVR, ID.OBJ, ID.FBXExport, ID.OBJExport);
            Import(Path.Combine(Dir, "a.obj"), Path.Combine(Dir, "b.obj"));
            Wait(() => !UserMenuSuppress.IsMenuSuppress);
            DataExport page = ExportPage(out _, out TMP_Dropdown formats);
            formats.value = 1;

            page.ExportButton.onClick.Invoke();
            Wait(() => page.Message.text == LocalizationManager.Instance.Messages.EXPORT_SUCCEEDED.Msg);

            string obj = File.ReadAllText(Exported("obj"));
            int uvs = Lines(obj, "vt "), normals = Lines(obj, "vn ");
            // Each corner is a "v/vt/vn" token after "f ". Two triangles of 3 corners give the 6
            // that are asserted.
            string[] corners = obj.Split('\n').Where(l => l.StartsWith("f ")).SelectMany(l => l.Trim().Split(' ').Skip(1)).ToArray();
            Assert.Equal(6, corners.Length);
            // Every corner must carry a normal index within 1..count of "vn " lines, even though
            // neither source file had normals.
            Assert.All(corners, c => Assert.InRange(int.Parse(c.Split('/')[2]), 1, normals));
            // Corners of the part without texture coordinates have an empty middle field ("v//vn")
            // and are skipped. Every other corner must point into the "vt " list.
            Assert.All(corners.Where(c => c.Split('/')[1] != ""), c => Assert.InRange(int.Parse(c.Split('/')[1]), 1, uvs));
        }

        [Fact]
        public void ExportPageWithObjAsTheOnlyFormatCanExportAtOnce()
        {
            ImportPair();
            // The licence is reduced after the import, so the page built next offers OBJExport
            // alone and the button is usable without a dropdown choice.
            Grant(ID.XVR, ID.OBJ, ID.OBJExport);
            DataExport page = ExportPage(out _, out TMP_Dropdown formats);

            Assert.Equal(new[] { "OBJExport" }, formats.options.Select(o => o.text));
            Assert.True(page.ExportButton.interactable);
        }

        [Fact]
        public void ExportOfTheSelectionWritesOnlyTheSelectedPart()
        {
            SceneScript scene = ImportPair();
            DataExport page = ExportPage(out _, out TMP_Dropdown formats);
            // With the toggle on, only the selected parts are exported.
            page.ExportSelectToggle.isOn = true;
            // Each part's component is named after its source file.
            ComponentScript right = scene.GetComponentsInChildren<ComponentScript>().Single(c => c.name == "right.obj");
            SelectionManager.Instance.SelectObject(right);
            formats.value = 1;

            page.ExportButton.onClick.Invoke();
            Wait(() => page.Message.text == LocalizationManager.Instance.Messages.EXPORT_SUCCEEDED.Msg);

            string obj = File.ReadAllText(Exported("obj"));
            Assert.Equal(1, Lines(obj, "o "));
            // Only the blue right quad is written: one object with 4 vertices. Its material has no
            // texture, so the export has no map_Kd line and no PNG.
            Assert.Equal(4, Lines(obj, "v "));
            Assert.DoesNotContain("map_Kd", File.ReadAllText(Exported("mtl")));
            Assert.Empty(Directory.GetFiles(ExportDir, "*.png"));
        }

        [Fact]
        public void ExportOfAnEmptySelectionFailsAndLeavesNoFolder()
        {
            ImportPair();
            DataExport page = ExportPage(out _, out TMP_Dropdown formats);
            // The toggle is on, but nothing is selected.
            page.ExportSelectToggle.isOn = true;
            Exception error = null;
            ICADExportManager.Instance.OnExportFailed.AddListener(e => error = e);
            formats.value = 1;

            page.ExportButton.onClick.Invoke();
            Wait(() => error != null);

            // The failure is reported with this exact message, the page shows the localized
            // failure text, no folder is created and the button is usable again.
            Assert.Equal("No Objects found in Environment", error.Message);
            Assert.Equal(LocalizationManager.Instance.Messages.EXPORT_FAILED.Msg, page.Message.text);
            Assert.Empty(Directory.GetDirectories(IOUtility.CADDirectory));
            Assert.True(page.ExportButton.interactable);
        }

        [Fact]
        public void ExportIsRefusedWhenTheLicenceLacksObj()
        {
            ImportPair();
            // The licence keeps OBJExport but drops the OBJ format, and StartExport is called
            // directly instead of through the page.
            Grant(ID.XVR, ID.OBJExport);
            Exception error = null;
            ICADExportManager.Instance.OnExportFailed.AddListener(e => error = e);

            ICADExportManager.Instance.StartExport(FileFormat.OBJ, Path.Combine(IOUtility.CADDirectory, "pair.obj"));
            Wait(() => error != null);

            // StartsWith is used because the message has more text after this prefix.
            Assert.StartsWith("File format not supported by the license", error.Message);
            Assert.False(ICADExportManager.Instance.IsInProgress);
            Assert.Empty(Directory.GetDirectories(IOUtility.CADDirectory));
        }

        /// <summary>
        /// The trailing space in prefixes such as "v " keeps "vt " and "vn " lines out of the
        /// count.
        /// </summary>
        private static int Lines(string text, string prefix) => text.Split('\n').Count(l => l.StartsWith(prefix));

        /// <summary>
        /// The export page on the menu's screen as the prefab holds it: its texts, button, selection toggle and the
        /// format panel with its dropdown.
        /// </summary>
        private static DataExport ExportPage(out MainMenu menu, out TMP_Dropdown formats)
        {
            // Every page field below is set before MenuPage, which initialises the menu and opens
            // this page.
            menu = Menu(out MenuScreen screen);
            DataExport page = Child<DataExport>(screen.gameObject);
            page.Headline = Child<TextMeshProUGUI>(page.gameObject);
            page.Message = Child<TextMeshProUGUI>(page.gameObject);
            page.ExportButton = Child<Button>(page.gameObject);
            page.ExportBottonText = Child<TextMeshProUGUI>(page.gameObject);
            page.ExportSelectLabel = Child<TextMeshProUGUI>(page.gameObject);
            page.ExportSelectTooltip = Child<TextMeshProUGUI>(page.gameObject);
            page.ExportSelectToggle = Child<Toggle>(page.gameObject);
            var panel = Child<DropdownCADFormatsExport>(page.gameObject);
            panel.PanelType = DataExport.ExportSettingsMenusType.CADFormat;
            panel.ActiveOnlyAt = new List<FileFormat.FormatID>();
            panel.CADFileLabel = Child<TextMeshProUGUI>(panel.gameObject);
            panel.CADFileTooltip = Child<TextMeshProUGUI>(panel.gameObject);
            // The chained assignment hands the same dropdown to the caller through the out
            // parameter.
            panel.CADFileList = formats = Child<TMP_Dropdown>(panel.gameObject);
            MenuPage(menu, screen, ScreenPages.DataExport);
            return page;
        }
    }
}
