using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CAD2VR.UnityExport;
using MellaRix.Data.Import;
using MellaRix.Licensing;
using MellaRix.Networking.NetworkFile;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.Import
{
    /// <summary>
    /// The main scene started as the player starts it (behind the licence dialog), a temp folder for the test's
    /// files, and the import run through <see cref="FileManager.StartLoadProcess"/> until the app reports its end.
    /// </summary>
    public abstract class ImportHost : AppHost
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "mellarix-import-" + Guid.NewGuid().ToString("N"));

        /// <param name="beforeLoad">Settings and prefabs that the app reads while the main scene starts.</param>
        protected ImportHost(Action beforeLoad = null)
        {
            Directory.CreateDirectory(Dir);
            beforeLoad?.Invoke();
            Load(MellaRix.Player.Scenes.Main, 5);
        }

        protected string Write(string name, string text)
        {
            string path = Path.Combine(Dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        protected string Write(string name, byte[] bytes)
        {
            string path = Path.Combine(Dir, name);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        /// <summary>
        /// Tests of the formats that the free Viewer licence does not grant begin behind the licence check: this
        /// sets the licence manager's private state (by reflection, in tests only) as its Start leaves it after a
        /// verified licence file that grants these formats.
        /// </summary>
        protected static void GrantFormats(params FileFormat.FormatID[] formats)
        {
            var manager = (LicenseManager)Singleton<ILicenseManager>.Instance;
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(LicenseManager).GetField("_isFreeVersion", flags).SetValue(manager, false);
            typeof(LicenseManager).GetField("_licenseFile", flags).SetValue(manager, new LicenseFile
            {
                Version = 1,
                License = new LicenseConfiguration_v1
                {
                    LicenseType = LicenseType.Studio, SupportedFileFormats = formats, ActiveModules = new Module.ModuleID[0],
                },
            });
        }

        /// <summary>Runs the load through FileManager and returns the app's report: the scene, or the failure.</summary>
        protected static (ISceneScript Scene, Exception Error) Run(Action start)
        {
            ISceneScript scene = null;
            Exception error = null;
            bool done = false;
            ModelImportBase importer = ModelImportBase.Instance;
            // The test listens first: listeners of other tools whose prefab parts are not placed throw after it.
            importer.OnImportSucceed = (Action<ISceneScript>)Delegate.Combine(new Action<ISceneScript>(s => { scene = s; done = true; }), importer.OnImportSucceed);
            importer.OnImportFailed = (Action<Exception>)Delegate.Combine(new Action<Exception>(e => { error ??= e; done = true; }), importer.OnImportFailed);
            start();
            WaitFor(() => done);
            return (scene, error);
        }

        /// <summary>Steps frames until the condition holds; the importers read on worker threads, so the cap is time.</summary>
        protected static void WaitFor(Func<bool> condition, double seconds = 30)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(clock.Elapsed.TotalSeconds < seconds, "condition not reached");
                Frames(1);
                System.Threading.Thread.Sleep(1);
            }
        }

        protected static ISceneScript Open(params string[] files)
        {
            var (scene, error) = Run(() => FileManager.Instance.StartLoadProcess(files.ToList()));
            Assert.Null(error);
            return scene;
        }

        protected static Exception OpenFails(params string[] files)
        {
            var (_, error) = Run(() => FileManager.Instance.StartLoadProcess(files.ToList()));
            Assert.NotNull(error);
            return error;
        }

        /// <summary>The root GameObject of the imported scene.</summary>
        protected static Transform SceneRoot => UnityObjectManager.Instance.SceneRoot.transform;

        protected static Mesh[] Meshes(Transform root) =>
            root.GetComponentsInChildren<MeshFilter>(true).Select(f => f.sharedMesh).Where(m => m != null).ToArray();

        protected static Color[] Colours(Transform root) =>
            root.GetComponentsInChildren<MeshRenderer>(true).Select(r => r.sharedMaterial.color).ToArray();

        protected static Transform Find(Transform root, string name) =>
            root.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == name);

        public override void Dispose()
        {
            base.Dispose();
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
