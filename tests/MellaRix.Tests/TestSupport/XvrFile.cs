/*
 * Builds a one-part scene in memory with SceneFactory, exports it to the given path with
 * ModelExporter, and blocks until the success callback has fired, then returns that same path. A
 * failure is rethrown from the ExportFailed callback, and a wait that ends without success fails
 * the xUnit assertion.
 */
using CAD2VR.CADImport;
using CAD2VR.DataExport.XVR;
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data.AssemblyTree;
using MellaRix.Data.Import;

namespace MellaRix.Tests
{
    /// <summary>The product's own scene file, as ModelExporter writes it (the main scene must be loaded).</summary>
    public static class XvrFile
    {
        /// <summary>Writes a frame holding a plate with one red quad (4 vertices, 6 triangle indices, y up to 1).</summary>
        public static string Write(string path)
        {
            var factory = new SceneFactory();
            // Each Add call returns an id that the next call uses as its parent, so frame sits
            // under the tree, plate under frame, and the mesh's LOD group on a node for plate. The
            // tree is named after the file.
            int tree = factory.AddAssemblyTree(System.IO.Path.GetFileName(path), new float[] { 0, 0, 0, 1 }, ScaleUnit.Meter);
            int frame = factory.AddComponent("Frame", (int)InternalComponent.AssemblyComponentType.Structure, true, tree);
            int plate = factory.AddComponent("Plate", (int)InternalComponent.AssemblyComponentType.Prototype, true, frame);
            int lod = factory.AddLODGroup(factory.AddNode("Plate", new[] { plate }));
            float[][] quad = { new float[] { 0, 0, 0 }, new float[] { 1, 0, 0 }, new float[] { 1, 1, 0 }, new float[] { 0, 1, 0 } };
            factory.AddMesh(quad, new[] { 0, 1, 2, 0, 2, 3 }, null, null, new[] { 255, 0, 0, 255 }, -1, true, lod);
            var exporter = new ModelExporter();
            bool written = false;
            // The flag is only ever set here; the loop below polls it.
            exporter.ExportSuccessful = (_, __) => written = true;
            exporter.ExportFailed = (_, e) => throw e;
            exporter.Initialize(ModelImportBase.Instance, factory, path);
            exporter.StartExport();
            // RunUntil keeps running the player loop and checking the flag, and a false result
            // fails the assertion with the message.
            Xunit.Assert.True(UnityEngine.StandIn.Player.RunUntil(() =>
            {
                System.Threading.Thread.Sleep(1);
                return written;
            }, 30000, 1f / 60f), "the scene file was not written");
            return path;
        }
    }
}
