using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.DataModel.Data.Modifications;
using CAD2VR.DataModel.Data.Rendered;
using MellaRix.Analysis;
using MellaRix.Networking.NetworkFile;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.Modules
{
    public class UserChangesReportTests : ModulesHost
    {
        private static InternalComponent Part(string name, float x)
        {
            return new InternalComponent
            {
                Name = name,
                Transformation = new InternalTransformation(new InternalVector3(x, 0f, 0f), new InternalVector4(0f, 0f, 0f, 1f), new InternalVector3(1f, 1f, 1f))
            };
        }

        /// <summary>
        /// The scene in the DataManager (a loaded file with user changes) is written as Reports/&lt;file&gt;_report.csv:
        /// one row per changed component with its path, positions in mm, colour and visibility. The FileManager's
        /// object holds its FileDataContainer, as its prefab does.
        /// </summary>
        [Fact]
        public void ChangedComponentsAreListedInTheCsv()
        {
            string model = Path.Combine(Path.GetTempPath(), "j15_gearbox.xvr");
            File.WriteAllText(model, "model");
            LoadMain((type, go) => { if (type == typeof(FileManager)) go.AddComponent<FileDataContainer>(); });
            Frames(3);
            // The loaded file as FileDataContainer.OnCreateFile leaves it (set by reflection, test only: that path
            // asks Windows' mpr.dll whether the path is a network drive, which this machine lacks).
            typeof(FileDataContainer).GetField("_fileData", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(FileManager.Instance.GetComponent<FileDataContainer>(), new FileData(model, "0"));

            InternalComponent moved = Part("Shaft", 0.1f), painted = Part("Cover", 0.2f), hidden = Part("Bolt", 0f), kept = Part("Seal", 0.3f);
            moved.UserChanges = new InternalUserChanges(true, new InternalTransformation(new InternalVector3(0.25f, 0f, 0f), new InternalVector4(0f, 0f, 0f, 1f), new InternalVector3(1f, 1f, 1f)), null);
            painted.UserChanges = new InternalUserChanges(true, null, new InternalColor(new[] { 255, 0, 0, 255 }));
            hidden.UserChanges = new InternalUserChanges(false, null, null);
            kept.UserChanges = new InternalUserChanges(true, new InternalTransformation(new InternalVector3(0.3f, 0f, 0f), new InternalVector4(0f, 0f, 0f, 1f), new InternalVector3(1f, 1f, 1f)), null);
            InternalComponent root = Part("Gearbox", 0f);
            root.Children = new List<InternalComponent> { moved, painted, hidden, kept };
            DataManager.Instance.SetScene(new InternalScene(model, new InternalAssemblyTree { Root = root }));

            string csv = Path.Combine(AppRoot, "Reports", "j15_gearbox_report.csv");
            if (File.Exists(csv)) File.Delete(csv);
            new GameObject("Report").AddComponent<AnalysisExportScript>().StartReport();
            Until(() =>
            {
                System.Threading.Thread.Sleep(1); // the worker thread's time, also on a loaded machine
                return File.Exists(csv) && File.ReadAllLines(csv).Length >= 7;
            }, 5000);
            // The report is written on a worker thread that reads the scene: it ends before the engine is reset.
            System.Threading.Thread.Sleep(200);
            Frames(5);

            string[] lines = File.ReadAllLines(csv);
            Assert.Equal(new[] { " File Name : ", model }, lines[0].Split(';'));
            Assert.Equal("Element Name;Original Position (mm);Original Rotation ;New Position (mm);New Rotation ;Color ;Visible", lines[3]);
            // Name, original and new position (mm), colour, visibility; rotations are left out (unchanged here).
            string[][] rows = lines[4..].Select(l => l.Split(';')).Select(f => new[] { f[0], f[1], f[3], f[5], f[6] }).ToArray();
            Assert.Equal(new[]
            {
                new[] { "Gearbox / Shaft", "(100.00, 0.00, 0.00)", "(250.00, 0.00, 0.00)", "", "" },
                new[] { "Gearbox / Cover", "", "", "Red", "" },
                new[] { "Gearbox / Bolt", "", "", "", " Hidden " },
            }, rows);
        }
    }
}
