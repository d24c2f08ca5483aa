using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CAD2VR.CADImport;
using CAD2VR.DataExport.XVR;
using CAD2VR.DataModel;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Data.Import;
using MellaRix.Licensing;
using MellaRix.Measurement;
using MellaRix.Tools;
using MellaRix.Tools.ColorAnnotation;
using MellaRix.Tools.Duplicate;
using MellaRix.Tools.Screenshot;
using MellaRix.Tools.Teleport;
using MellaRix.Tools.TeleportPoints;
using MellaRix.Tools.Info;
using MellaRix.Tools.Isolated;
using MellaRix.Tools.Reset;
using MellaRix.Tools.VisibleTool;
using MellaRix.UI;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.ToolsMore
{
    /// <summary>
    /// The main scene with a small model imported through the app's own import: an <c>.xvr</c> that
    /// <see cref="ModelExporter"/> writes from a scene built with <see cref="SceneFactory"/> (two boxes "A" and "B"
    /// under "Root"), opened by <see cref="ModelImportManager"/> under the free Viewer licence, which reads .xvr.
    /// </summary>
    public abstract class ToolScene : AppHost
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "mellarix-toolsmore-" + Guid.NewGuid().ToString("N"));
        protected ComponentScript A, B, Root;

        /// <summary>
        /// The main scene as the player builds it, plus what the scene's objects and the project's prefabs hold in the
        /// editor (set here before the objects wake, in this test area only): each tool manager's tool component on a
        /// child object (the managers find it with GetComponentInChildren), the XR rig, the hand menu's container and
        /// anchors, and the prefabs that the tools load from Resources.
        /// </summary>
        protected virtual void BuildMainScene()
        {
            foreach (Type type in MellaRix.Player.Scenes.MainScene())
            {
                if (UnityEngine.Object.FindObjectOfType(type) == null) new GameObject(type.Name).AddComponent(type);
            }
            Child<ColorAnnotationToolManager, ColorAnnotationTool>();
            Child<VisibleToolManager, VisibleTool>();
            Child<IsolatedManager, IsolatedTool>();
            Child<ResetToolManager, ResetTool>();
            Child<ComponentInfoManager, InfoDimensionsTool>();
            Child<DeleteComponentManager, DeleteComponentTool>();
            Child<DuplicateManager, DuplicateTool>();
            Child<GroupComponentsManager, GroupComponentsTool>();
            // The XR rig that holds the VR camera (XR Origin > Camera Floor Offset > camera).
            var rig = new GameObject("XR Rig").AddComponent<UnityEngine.XR.Interaction.Toolkit.XRRig>();
            rig.cameraFloorOffsetObject = new GameObject("Camera Floor Offset");
            rig.cameraFloorOffsetObject.transform.SetParent(rig.transform);
            UnityEngine.Object.FindObjectOfType<VRCamera>().transform.SetParent(rig.cameraFloorOffsetObject.transform);
            // The teleport point's marker and floor plane, as the project's prefabs hold them.
            Prefab<TeleportPlane>("TeleportPlane", go =>
            {
                var plane = go.AddComponent<TeleportPlane>();
                plane.Plane = new GameObject("Plane");
                plane.Plane.transform.SetParent(go.transform);
                plane.PlaneMeshRenderer = plane.Plane.AddComponent<MeshRenderer>();
                plane.PlaneMeshRenderer.sharedMaterial = new Material(Shader.Find("Standard"));
            });
            Prefab<TeleportPointEnvironmentObject>("TeleportLocationsDirectionGauge", go =>
            {
                var label = new GameObject("Name", typeof(TMPro.TextMeshPro));
                label.transform.SetParent(go.transform);
                go.SetActive(false);
                var marker = go.AddComponent<TeleportPointEnvironmentObject>();
                SetSerialized(marker, "_pointName", label.GetComponent<TMPro.TextMeshPro>());
                go.SetActive(true);
            });
            UnityEngine.Object.FindObjectOfType<MellaRix.UI.AssemblyTreeDesktop>().treeView = Child<MellaRix.UI.AssemblyTreeDesktop, MellaRix.UI.CCAssemblyTreeView>();
            // The dimensions tool's box, extents labels and name label.
            Prefab<MellaRix.Gizmos.BoundingBox>("Prefabs/BoundingBox");
            Prefab<CreateLineMeshBounds>("CreateLineMeshBounds");
            Prefab<MellaRix.Tools.Scaling.BoundsExtentsDisplay>("BoundsExtentsDisplay", go =>
            {
                var display = go.AddComponent<MellaRix.Tools.Scaling.BoundsExtentsDisplay>();
                display.XText = Label(go, "X");
                display.YText = Label(go, "Y");
                display.ZText = Label(go, "Z");
            });
            Prefab<InfoNameDisplay>("InfoNameDisplay", go => go.AddComponent<InfoNameDisplay>().NameText = Label(go, "Name"));
            // The hand menu's button container, and its button prefabs ("<type>HandMenuButton", each a button of its type).
            var menuContainer = Child<MellaRix.UI.HandMenuManager, MellaRix.UI.HandMenu.HandMenuPermission>();
            var navigation = UnityEngine.Object.FindObjectOfType<MellaRix.UI.HandMenu.HandMenuNavigation>();
            navigation.Visible = menuContainer.transform;
            navigation.Hidden = new GameObject("Hidden").transform;
            navigation.Hidden.SetParent(navigation.transform);
            // The hand anchors (palm and pinch points) that the hand menu attaches to.
            foreach (string hand in new[] { "_left", "_right" })
            {
                var anchorHand = Child<MellaRix.VRInput.AnchorManager, MellaRix.VRInput.AnchorHand>();
                foreach (string point in new[] { "_palm", "_pinch" })
                {
                    var anchor = new GameObject(point, typeof(MellaRix.VRInput.AnchorPoint));
                    anchor.transform.SetParent(anchorHand.transform);
                    SetSerialized(anchorHand, point, anchor.GetComponent<MellaRix.VRInput.AnchorPoint>());
                }
                SetSerialized(UnityEngine.Object.FindObjectOfType<MellaRix.VRInput.AnchorManager>(), hand, anchorHand);
            }
            UnityEngine.StandIn.Player.ResourceFallback = (path, type) =>
            {
                const string suffix = "HandMenuButton";
                if (!path.EndsWith(suffix) || !Enum.TryParse(path.Substring(0, path.Length - suffix.Length), out MellaRix.UI.HandMenu.HandMenuButtonTypes buttonType)) return null;
                var go = new GameObject(path);
                go.SetActive(false);
                var button = go.AddComponent<MellaRix.UI.HandMenu.ButtonHandMenu>();
                SetSerialized<MellaRix.UI.HandMenu.HandMenuButtonBase>(button, "_menuButtonType", buttonType);
                go.SetActive(true);
                return go;
            };
            var screenshot = Child<ScreenShotToolManager, ScreenshotTool>();
            screenshot.CountDownToolPrefab = Prefab<MellaRix.CountDown.CountDownTool>("CountDownTool", go => new GameObject("Text", typeof(TMPro.TextMeshPro)).transform.SetParent(go.transform));
            screenshot.ScreenShotCamera = Prefab<ScreenshotCamera>("ScreenshotCamera");
        }

        protected static TTool Child<TManager, TTool>() where TManager : Component where TTool : Component
        {
            var child = new GameObject(typeof(TTool).Name);
            child.transform.SetParent(UnityEngine.Object.FindObjectOfType<TManager>().transform);
            return child.AddComponent<TTool>();
        }

        /// <summary>The measurement prefab's parts: two points, the line, its renderer and the distance display.</summary>
        protected static void MeasurementToolContent(GameObject go)
        {
            GameObject Part(string name, Transform parent, params Type[] types)
            {
                var part = new GameObject(name, types);
                part.transform.SetParent(parent);
                return part;
            }
            var start = Part("Start", go.transform, typeof(MeasurePoint), typeof(Leap.Unity.Interaction.InteractionBehaviour));
            var end = Part("End", go.transform, typeof(MeasurePoint), typeof(Leap.Unity.Interaction.InteractionBehaviour));
            var line = Part("Line", go.transform, typeof(Leap.Unity.Interaction.InteractionBehaviour));
            var tool = go.AddComponent<MeasurementTool>();
            tool.MeasurementStart = start.GetComponent<MeasurePoint>();
            tool.MeasurementEnd = end.GetComponent<MeasurePoint>();
            tool.MeasurementLine = line;
            tool.LineRenderer = go.AddComponent<LineRenderer>();
            var display = Part("Display", go.transform);
            var text1 = Part("Distance1", display.transform, typeof(MeshRenderer), typeof(TMPro.TextMeshPro));
            var text2 = Part("Distance2", display.transform, typeof(MeshRenderer), typeof(TMPro.TextMeshPro));
            // Its fields are set before it wakes, as a prefab's are.
            display.SetActive(false);
            var measurementDisplay = display.AddComponent<MeasurementDisplay>();
            measurementDisplay.DistanceDisplay1 = text1.GetComponent<TMPro.TextMeshPro>();
            measurementDisplay.DistanceDisplay2 = text2.GetComponent<TMPro.TextMeshPro>();
            measurementDisplay.DistanceDisplay1.text = measurementDisplay.DistanceDisplay2.text = "";
            measurementDisplay.DisplayPlane = Part("DisplayPlane", display.transform).transform;
            measurementDisplay.DirectionPlane = Part("DirectionPlane", display.transform).transform;
            display.SetActive(true);
        }

        /// <summary>Sets a private [SerializeField] as the inspector does.</summary>
        protected static void SetSerialized<T>(T target, string field, object value)
            => typeof(T).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);

        private static TMPro.TextMeshPro Label(GameObject parent, string name)
        {
            var label = new GameObject(name, typeof(MeshRenderer), typeof(TMPro.TextMeshPro));
            label.transform.SetParent(parent.transform);
            return label.GetComponent<TMPro.TextMeshPro>();
        }

        /// <summary>A prefab (an object outside the scene, as the editor's asset) holding one component.</summary>
        protected static GameObject Prefab<T>(string name, Action<GameObject> content = null) where T : Component
        {
            UnityEngine.StandIn.Player.RegisterPrefab(name, () =>
            {
                var go = new GameObject(name);
                content?.Invoke(go);
                if (go.GetComponent<T>() == null) go.AddComponent<T>();
                return go;
            });
            return Resources.Load<GameObject>(name);
        }

        /// <summary>
        /// The desktop toolbar page as its prefab holds it (a headline and one toggle per tool), opened on the desktop
        /// main menu's screen (the main menu manager's inspector field holds that menu). Returns the tools' buttons.
        /// </summary>
        protected static UIWidgets.ButtonAdvanced[] OpenToolsBar(params ToolBarButton[] tools)
        {
            MainMenu menu = new UnityEngine.GameObject("MainMenu").AddComponent<MainMenu>();
            MenuScreen screen = new UnityEngine.GameObject("Screen").AddComponent<MenuScreen>();
            ToolsBar bar = new UnityEngine.GameObject("ToolsBar").AddComponent<ToolsBar>();
            bar._headline = bar.gameObject.AddComponent<TMPro.TextMeshProUGUI>();
            var buttons = tools.Select(tool =>
            {
                var go = new UnityEngine.GameObject(tool.ToString());
                go.transform.SetParent(bar.transform, false);
                ToolBarSwitch toggle = go.AddComponent<ToolBarSwitch>();
                (toggle.Type, toggle.ButtonType) = (tool, ToolBarButtonType.Toggle);
                return toggle.ButtonSelect;
            }).ToArray();
            MainMenuManager.Instance.MainMenuPC = menu;
            Frames(1);
            bar.Initialize(menu, screen);
            screen.OnPageChanged(ScreenPages.ToolsBar);
            return buttons;
        }

        /// <summary>
        /// Begins behind the licence check: the licence manager's private licence state is set by reflection (in tests
        /// only) as its check leaves it after a valid Pro licence, and its success event is raised as it does.
        /// </summary>
        protected static void GrantPro()
        {
            var licenseManager = (LicenseManager)Singleton<ILicenseManager>.Instance;
            var state = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(LicenseManager).GetField("_isFreeVersion", state).SetValue(licenseManager, false);
            typeof(LicenseManager).GetField("_licenseFile", state).SetValue(licenseManager, new LicenseFile
            {
                Version = 1,
                License = new LicenseConfiguration_v1
                {
                    LicenseType = LicenseType.Pro,
                    SupportedFileFormats = new[] { FileFormat.FormatID.XVR },
                    ActiveModules = new[] { Module.ModuleID.COOP_2 },
                },
            });
            try
            {
                licenseManager.OnSuccess.Invoke();
            }
            catch (NullReferenceException)
            {
                // The rebuilt hand menu opens and asks the desktop menu (not wired here) for its page; Unity logs that
                // and goes on, after the module has changed.
            }
            Frames(1);
        }

        /// <summary>The main scene, as above, without a model.</summary>
        protected void LoadMain()
        {
            UnityEngine.StandIn.Player.RegisterScene(MellaRix.Player.Scenes.Main, BuildMainScene);
            Load(MellaRix.Player.Scenes.Main);
        }

        protected void LoadModel()
        {
            LoadMain();
            Directory.CreateDirectory(Dir);
            string xvr = Path.Combine(Dir, "boxes.xvr");
            WriteXvr(xvr);
            Import(xvr);
        }

        /// <summary>Opens a model file through the app's import and waits for its end.</summary>
        protected void Import(string file)
        {
            bool done = false;
            Exception failed = null;
            ModelImportBase.Instance.OnImportSucceed += _ => done = true;
            ModelImportBase.Instance.OnImportFailed += e => { failed = e; done = true; };
            ModelImportBase.Instance.StartModelImport(new List<string> { file });
            Until(() => done);
            Assert.Null(failed);
            Frames(2);
            A = Component("A");
            B = Component("B");
            Root = Component("Root");
        }

        protected static ComponentScript Component(string name)
        {
            foreach (var cs in UnityEngine.Object.FindObjectsOfType<ComponentScript>(true))
            {
                if (cs.name == name) return cs;
            }
            throw new Xunit.Sdk.XunitException("no component " + name);
        }

        private void WriteXvr(string path)
        {
            var factory = new SceneFactory();
            int tree = factory.AddAssemblyTree(path, new[] { 0f, 0f, 0f, 1f }, ScaleUnit.Meter);
            int root = factory.AddComponent("Root", 2, true, tree);
            AddBox(factory, "A", root, new[] { 0f, 0f, 0f });
            AddBox(factory, "B", root, new[] { 3000f, 0f, 0f }); // mm, as CAD data holds positions
            var exporter = new ModelExporter();
            bool done = false;
            Exception failed = null;
            exporter.ExportSuccessful = (_, __) => done = true;
            exporter.ExportFailed = (_, e) => { failed = e; done = true; };
            exporter.Initialize(ModelImportBase.Instance, factory, path);
            exporter.StartExport();
            Until(() => done);
            Assert.Null(failed);
        }

        /// <summary>A 1 x 2 x 1 box component at <paramref name="position"/>.</summary>
        private static void AddBox(SceneFactory factory, string name, int parent, float[] position)
        {
            // As the CAD import lays out a body: an assembly component holding one prototype with the part.
            int comp = factory.AddComponent(name, position, new[] { 0f, 0f, 0f, 1f }, new[] { 1f, 1f, 1f }, new[] { -1, -1, -1, 255 }, 0, true, parent);
            int body = factory.AddComponent(name, 1, true, comp);
            int node = factory.AddNode(name, new[] { body });
            int lod = factory.AddLODGroup(node);
            var v = new List<float[]>();
            for (int i = 0; i < 8; i++) v.Add(new[] { (i & 1) * 1f, ((i >> 1) & 1) * 2f, ((i >> 2) & 1) * 1f });
            int[] tris = { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 };
            factory.AddMesh(v.ToArray(), tris, null, null, new[] { 200, 200, 200, 255 }, -1, true, lod);
        }

        public override void Dispose()
        {
            base.Dispose();
            if (Directory.Exists(Dir)) Directory.Delete(Dir, true);
        }
    }
}
