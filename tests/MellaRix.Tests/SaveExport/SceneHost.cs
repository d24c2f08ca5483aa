using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Data.Import;
using MellaRix.Licensing;
using MellaRix.Networking.NetworkFile;
using MellaRix.UI;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.SaveExport
{
    /// <summary>
    /// The main scene with a model imported through the app's own import (FileManager.StartLoadProcess), in a
    /// temp folder that the test owns.
    /// </summary>
    public abstract class SceneHost : AppHost
    {
        /// <summary>A unit cube in two colours (8 corners, 6 quads).</summary>
        protected const string CubeObj =
            "mtllib cube.mtl\no Cube\n" +
            "v 0 0 0\nv 1 0 0\nv 1 1 0\nv 0 1 0\nv 0 0 1\nv 1 0 1\nv 1 1 1\nv 0 1 1\n" +
            "usemtl Red\nf 1 4 3 2\nf 5 6 7 8\nf 1 2 6 5\n" +
            "usemtl Blue\nf 2 3 7 6\nf 3 4 8 7\nf 4 1 5 8\n";

        protected const string CubeMtl = "newmtl Red\nKd 1 0 0\nnewmtl Blue\nKd 0 0 1\n";

        protected readonly string Dir = Directory.CreateTempSubdirectory("saveexport").FullName;

        protected SceneHost()
        {
            Start();
        }

        /// <summary>The main scene started (again) on a clean engine, as the player starts it, free Viewer licence.</summary>
        /// <param name="place">Puts what the scene holds beyond the managers on its objects, before their first frame.</param>
        protected static void Start(Action place = null)
        {
            UnityEngine.StandIn.Player.Reset(forgetRegistrations: true);
            MellaRix.Player.Scenes.Register();
            // A new run of the program: menus not suppressed and the config read anew (both are static).
            MellaRix.UI.UserMenuSuppress.ClearSuppressedMenus();
            typeof(MellaRix.Configuration.ConfigManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            UnityEngine.StandIn.Player.LoadScene(MellaRix.Player.Scenes.Main);
            place?.Invoke();
            Frames(3);
        }

        protected static void GrantObj()
        {
            Grant(FileFormat.FormatID.XVR, FileFormat.FormatID.OBJ);
        }

        /// <summary>
        /// Tests of the formats that the free Viewer does not grant begin behind the licence check: the licence
        /// state is set here as the LicenseManager sets it from a verified licence file (a test-only step; no
        /// licence file is written).
        /// </summary>
        protected static void Grant(params FileFormat.FormatID[] formats)
        {
            var manager = (LicenseManager)Singleton<ILicenseManager>.Instance;
            var file = new LicenseFile
            {
                Version = 1,
                License = new LicenseConfiguration_v1
                {
                    LicenseType = LicenseType.Pro,
                    ExpirationDate = DateTime.MaxValue,
                    SupportedFileFormats = formats,
                    ActiveModules = new Module.ModuleID[0],
                },
            };
            typeof(LicenseManager).GetField("_licenseFile", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, file);
            typeof(LicenseManager).GetField("_isFreeVersion", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, false);
        }

        /// <summary>
        /// Listeners of tools whose prefab parts are not placed throw when an import succeeds and stop the
        /// listeners after them: the listener of the given tool is moved to the front.
        /// </summary>
        protected static void ListensFirst(Type tool)
        {
            ModelImportBase importer = ModelImportBase.Instance;
            Delegate[] listeners = importer.OnImportSucceed.GetInvocationList();
            Delegate first = listeners.Single(d => d.Target?.GetType() == tool || d.Target?.GetType().DeclaringType == tool);
            importer.OnImportSucceed = (Action<ISceneScript>)Delegate.Combine(new[] { first }.Concat(listeners.Where(d => d != first)).ToArray());
        }

        /// <summary>Loads the files as the file menu does and steps frames until the import ends.</summary>
        protected static SceneScript Import(params string[] files)
        {
            SceneScript scene = null;
            Exception error = null;
            ModelImportBase importer = ModelImportBase.Instance;
            // The test listens first: listeners of tools whose prefab parts are not placed throw after it.
            importer.OnImportSucceed = (Action<ISceneScript>)Delegate.Combine(new Action<ISceneScript>(s => scene = (SceneScript)s), importer.OnImportSucceed);
            importer.OnImportFailed = (Action<Exception>)Delegate.Combine(new Action<Exception>(e => error ??= e), importer.OnImportFailed);
            FileManager.Instance.StartLoadProcess(new List<string>(files));
            Wait(() => scene != null || error != null);
            Assert.Null(error);
            return scene;
        }

        /// <summary>
        /// Steps frames until the condition holds. Saving and exporting work on threads (protobuf-net's first use
        /// takes a while), so this waits by the clock, not by a frame count.
        /// </summary>
        protected static void Wait(Func<bool> condition, double seconds = 30)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!condition() && clock.Elapsed.TotalSeconds < seconds)
            {
                Frames(1);
                System.Threading.Thread.Sleep(1);
            }
            Assert.True(condition(), "condition not reached");
        }

        /// <summary>Each mesh of the scene as "name vertices/indices colour", in hierarchy order.</summary>
        protected static string[] Describe(SceneScript scene)
        {
            var list = new List<string>();
            foreach (MeshFilter f in scene.GetComponentsInChildren<MeshFilter>(true))
            {
                Color c = f.GetComponent<MeshRenderer>().sharedMaterial.color;
                list.Add($"{f.name} {f.sharedMesh.vertexCount}/{f.sharedMesh.triangles.Length} {c}");
            }
            return list.ToArray();
        }

        /// <summary>
        /// A main menu as its prefab holds it, inactive until <see cref="MenuPage"/> initialises it: the bar, the
        /// left part and the screen with its background.
        /// </summary>
        protected static MainMenu Menu(out MenuScreen screen)
        {
            var root = new GameObject("Menu");
            root.SetActive(false);
            MainMenu menu = root.AddComponent<MainMenu>();
            Child<MenuBar>(root).MainMenuType = MainMenuType.Bar;
            Child<MenuLeft>(root).MainMenuType = MainMenuType.Left;
            screen = Child<MenuScreen>(root);
            screen.MainMenuType = MainMenuType.Screen;
            Child<ScreenBackground>(screen.gameObject);
            return menu;
        }

        /// <summary>The menu initialises its parts and pages (as at the scene's start) and the page is opened.</summary>
        protected static void MenuPage(MainMenu menu, MenuScreen screen, ScreenPages page)
        {
            menu.Initialize();
            screen.OpenPage(page);
            Frames(2);
        }

        protected static T Child<T>(GameObject parent) where T : Component
        {
            var child = new GameObject(typeof(T).Name);
            child.AddComponent<RectTransform>();
            child.transform.SetParent(parent.transform);
            return child.AddComponent<T>();
        }

        protected string WriteCube(string name = "cube.obj")
        {
            File.WriteAllText(Path.Combine(Dir, "cube.mtl"), CubeMtl);
            string path = Path.Combine(Dir, name);
            File.WriteAllText(path, CubeObj);
            return path;
        }

        public override void Dispose()
        {
            base.Dispose();
            Directory.Delete(Dir, true);
            foreach (string dir in new[] { IOUtility._3D_MODEL_FOLDER, IOUtility.SCREENSHOT_FOLDER })
            {
                string path = Path.Combine(AppRoot, dir);
                if (Directory.Exists(path)) Directory.Delete(path, true);
            }
        }
    }
}
