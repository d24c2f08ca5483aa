using System.IO;
using MellaRix.Data.Import;
using CAD2VR.DataModel.Data;
using CAD2VR.UnityExport;
using MellaRix.GIF;
using MellaRix.ProcessDocumentation;
using UnityEngine;
using Xunit;
using Scenes = MellaRix.Player.Scenes;

namespace MellaRix.Tests.Start
{
    public class ClearAndExitTests : StartHost
    {
        private static string Reports => Path.Combine(AppRoot, "Reports");

        public ClearAndExitTests()
        {
            if (Directory.Exists(Reports)) Directory.Delete(Reports, true);
        }

        public override void Dispose()
        {
            base.Dispose();
            if (Directory.Exists(Reports)) Directory.Delete(Reports, true);
        }

        [Fact]
        public void ClearEnvironmentRemovesTheLoadedScene()
        {
            Load(Scenes.Main);
            // A model's scene as the import builds it (its object step), with the post importer that the import's
            // start makes on first use.
            ModelImportBase.Instance.PostImporter = new MellaRix.PostImport.PostImporter();
            Transform root = UnityObjectManager.Instance.CreateObject(new InternalScene("model.xvr"), null);
            Assert.True(UserPermissions.IsFileInEnvironment);
            int cleared = 0;
            ApplicationManager.Instance.OnEnvironmentCleared += () => cleared++;

            ApplicationManager.Instance.ClearEnvironment();
            Frames(1);

            Assert.False(UserPermissions.IsFileInEnvironment);
            Assert.True(root == null);
            Assert.Equal(1, cleared);
        }

        [Fact]
        public void ExitStopsTheAnalysisAndQuits()
        {
            UnityEngine.StandIn.Player.LoadScene(Scenes.Main);
            // The GIF recorder prefab that the inspector wires into the process manager.
            UnityEngine.StandIn.Player.RegisterPrefab("GIFRecorder", () => new GameObject("GIFRecorder", typeof(GIFRecorder)));
            ProcessManager.Instance.GifRecorderPrefab = Resources.Load<GameObject>("GIFRecorder");
            Frames(3);
            ProcessManager.Instance.StartAnalysis();
            Frames(2);

            ApplicationManager.Instance.ExitMellaRix();

            Assert.False(ProcessManager.Instance.GetComponentInChildren<GIFRecorder>().IsRecording);
            // ProcessManager.Start begins an analysis too: a second one started in another second has its own folder.
            string[] analyses = Directory.GetDirectories(Reports);
            Assert.NotEmpty(analyses);
            Assert.All(analyses, analysis => Assert.True(File.Exists(Path.Combine(analysis, Path.GetFileName(analysis) + ".html"))));
            Assert.True(UnityEngine.StandIn.Player.QuitRequested);
        }

        /// <summary>Only a user who has a model in the environment clears it; without one nothing is announced.</summary>
        [Fact]
        public void ClearEnvironmentWithoutAModelDoesNothing()
        {
            Load(Scenes.Main);
            int cleared = 0;
            ApplicationManager.Instance.OnEnvironmentCleared += () => cleared++;

            ApplicationManager.Instance.ClearEnvironment();

            Assert.Equal(0, cleared);
        }
    }
}
