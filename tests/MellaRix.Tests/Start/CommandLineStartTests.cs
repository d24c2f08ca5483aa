using System;
using System.IO;
using System.Reflection;
using CAD2VR.UnityExport;
using MellaRix.Data.Import;
using MellaRix.UI;
using UnityEngine;
using Xunit;
using Scenes = MellaRix.Player.Scenes;

namespace MellaRix.Tests.Start
{
    /// <summary>
    /// The main start with model paths on the program's command line, under the free Viewer licence: MainMenuManager.Start
    /// hands them to CommandLineManager instead of opening the welcome page. The test sets the runtime's command line
    /// (Environment's private s_commandLineArgs, by reflection) to what the player would receive.
    /// </summary>
    public class CommandLineStartTests : StartHost
    {
        private readonly string[] _realArgs = System.Environment.GetCommandLineArgs();
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "mellarix-start-" + Guid.NewGuid().ToString("N"));

        public CommandLineStartTests() => Directory.CreateDirectory(_dir);

        [Fact]
        public void TheMainStartOpensTheXvrFileOfTheCommandLine()
        {
            Load(Scenes.Main);
            string file = XvrFile.Write(Path.Combine(_dir, "frame.xvr"));
            NewProgramStart();

            var (scene, error) = StartMain(file);

            Assert.Null(error);
            Assert.NotNull(scene);
            Transform plate = Array.Find(UnityObjectManager.Instance.SceneRoot.GetComponentsInChildren<Transform>(true), t => t.name == "Plate");
            Assert.Equal("Frame", plate.parent.name);
            Assert.NotEqual(ScreenPages.WelcomeGreeting, MainMenuManager.Instance.MainMenuPC.Screen.CurrentPage);
            // The file's hash is worked out on another thread: the test ends after it.
            Until(() =>
            {
                System.Threading.Thread.Sleep(1);
                return !string.IsNullOrEmpty(MellaRix.Networking.NetworkFile.FileManager.Instance.GetFileData?.Hash);
            }, 5000);
        }

        [Fact]
        public void TheFreeLicenceRefusesAnObjFileOfTheCommandLineWithItsMessage()
        {
            string obj = Path.Combine(_dir, "part.obj");
            File.WriteAllText(obj, "v 0 0 0\nv 1 0 0\nv 1 1 0\nf 1 2 3\n");

            var (scene, error) = StartMain(obj);

            Assert.Null(scene);
            Assert.Equal("File format not supported by the license: " + obj, error.Message);
        }

        /// <summary>
        /// The program started with a model path: the main scene is loaded (its objects wake), the import's report is
        /// listened to, then the frames run (Start, the import). The user prefab that NetworkManager's inspector holds
        /// is placed for the room that the import enters.
        /// </summary>
        private static (ISceneScript Scene, Exception Error) StartMain(string modelPath)
        {
            SetCommandLine("MellaRix", modelPath);
            UserPrefab.Register();
            Load(Scenes.Main, 0);
            UserPrefab.Wire();
            ISceneScript scene = null;
            Exception error = null;
            ModelImportBase importer = ModelImportBase.Instance;
            importer.OnImportSucceed = (Action<ISceneScript>)Delegate.Combine(new Action<ISceneScript>(s => scene = s), importer.OnImportSucceed);
            importer.OnImportFailed = (Action<Exception>)Delegate.Combine(new Action<Exception>(e => error ??= e), importer.OnImportFailed);
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (scene == null && error == null)
            {
                Assert.True(clock.Elapsed.TotalSeconds < 30, "the import did not end");
                Frames(1);
                System.Threading.Thread.Sleep(1);
            }
            return (scene, error);
        }

        private static void SetCommandLine(params string[] args) =>
            typeof(System.Environment).GetField("s_commandLineArgs", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, args);

        public override void Dispose()
        {
            SetCommandLine(_realArgs);
            base.Dispose();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }
    }
}
