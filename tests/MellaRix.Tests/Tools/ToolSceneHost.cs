using System.Collections.Generic;
using System.IO;
using System.Linq;
using CAD2VR.CADImport;
using CAD2VR.DataExport.XVR;
using CAD2VR.DataModel;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix;
using MellaRix.Data.Import;
using MellaRix.Networking.NetworkFile;

namespace MellaRix.Tests.Tools
{
    /// <summary>
    /// The main scene started behind the licence dialog (the free Viewer opens .xvr files), with a small model opened
    /// through the app's own import: the test builds an <c>InternalScene</c> with <see cref="SceneFactory"/>, writes it
    /// with <see cref="ModelExporter"/> and opens it through <see cref="FileManager.StartLoadProcess"/>.
    /// The model: assembly "Tree" with the component "Root" holding "A" and "B", each with one mesh (a triangle).
    /// </summary>
    public abstract class ToolSceneHost : AppHost
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "mellarix-tools-" + Path.GetRandomFileName());

        protected ComponentScript Root, A, B;

        /// <summary>Wires more scene content after the scene is built and before its first frame.</summary>
        protected System.Action BeforeStart = () => { };

        protected void LoadModel()
        {
            UnityEngine.StandIn.Player.LoadScene(MellaRix.Player.Scenes.Main);
            // The tools that the scene holds as children of their managers (scene content, not written here).
            Child<MellaRix.Tools.ColorAnnotation.ColorAnnotationToolManager, MellaRix.Tools.ColorAnnotation.ColorAnnotationTool>();
            Child<MellaRix.Tools.DeleteComponentManager, MellaRix.Tools.DeleteComponentTool>();
            Child<MellaRix.Tools.Duplicate.DuplicateManager, MellaRix.Tools.Duplicate.DuplicateTool>();
            Child<MellaRix.Tools.GroupComponentsManager, MellaRix.Tools.GroupComponentsTool>();
            // The desktop assembly tree's view, which the scene wires into AssemblyTreeDesktop.treeView.
            MellaRix.UI.AssemblyTreeDesktop.Instance.treeView = new UnityEngine.GameObject("TreeView").AddComponent<MellaRix.UI.CCAssemblyTreeView>();
            // The tree panel's mover with its opening button, which the scene wires into AssemblyTreeActivation (its
            // Awake finds none, as no panel content is written).
            var mover = new UnityEngine.GameObject("ATreeMovement").AddComponent<DesktopATreeMovement>();
            mover.OpeningButton = new UnityEngine.GameObject("OpeningButton").AddComponent<UnityEngine.UI.Button>();
            MellaRix.UI.AssemblyTree.AssemblyTreeActivation.Instance.ATreeMovement = mover;
            BeforeStart();
            Frames(5);
            Directory.CreateDirectory(_dir);
            string path = Path.Combine(_dir, "model.xvr");

            var factory = new SceneFactory();
            int tree = factory.AddAssemblyTree("model.step", new[] { 0f, 0f, 0f, 1f }, ScaleUnit.Meter);
            int root = factory.AddComponent("Root", ComponentType.Assembly, true, tree);
            int a = factory.AddComponent("A", new[] { -1f, 0f, 0f }, new[] { 0f, 0f, 0f, 1f }, new[] { 1f, 1f, 1f }, new[] { 255, 0, 0, 255 }, ComponentType.Assembly, true, root);
            int b = factory.AddComponent("B", new[] { 1f, 0f, 0f }, new[] { 0f, 0f, 0f, 1f }, new[] { 1f, 1f, 1f }, new[] { 0, 0, 255, 255 }, ComponentType.Assembly, true, root);
            foreach (int c in new[] { a, b })
            {
                // As the OBJ importer builds a body: a part (prototype) below the component carries the mesh node.
                int part = factory.AddComponent("Body", ComponentType.Part, true, c);
                int lod = factory.AddLODGroup(factory.AddNode("Part", new[] { part }));
                factory.AddMesh(new[] { new[] { 0f, 0f, 0f }, new[] { 0.5f, 0f, 0f }, new[] { 0f, 0.5f, 0f } }, new[] { 0, 1, 2 },
                    null, null, new[] { 128, 128, 128, 255 }, -1, true, lod);
            }
            bool written = false;
            _3DExportManager.Instance.Export<ModelExporter>(factory, path, _ => written = true, e => throw e);
            Until(() => written);

            bool imported = false;
            // Heard first: a later listener whose scene content is not written (e.g. the screenshot tool's prefab)
            // throws and ends the call chain, as a C# event does in Unity too.
            ModelImportBase.Instance.OnImportSucceed = (System.Action<ISceneScript>)(_ => imported = true) + ModelImportBase.Instance.OnImportSucceed;
            FileManager.Instance.StartLoadProcess(new List<string> { path });
            Until(() => imported);
            // AssemblyTreeActivation builds the tree on import; its Awake needs the tree panel (scene content, not
            // written), so the test starts the build as its import handler does.
            var treeUi = MellaRix.UI.AssemblyTreeDesktop.Instance;
            treeUi.StartCoroutine(treeUi.CreateAssemblyTree(UnityObjectManager.Instance.SceneRoot.Assemblies.ToArray()));
            Until(() => treeUi.IsReady);

            var objects = UnityObjectManager.Instance;
            Root = objects.GetComponentByID(root);
            A = objects.GetComponentByID(a);
            B = objects.GetComponentByID(b);
        }

        private static void Child<TManager, TTool>() where TManager : UnityEngine.Component where TTool : UnityEngine.Component
        {
            var child = new UnityEngine.GameObject(typeof(TTool).Name);
            child.transform.SetParent(UnityEngine.Object.FindObjectOfType<TManager>().transform, false);
            child.AddComponent<TTool>();
        }

        public override void Dispose()
        {
            base.Dispose();
            if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
        }
    }
}
