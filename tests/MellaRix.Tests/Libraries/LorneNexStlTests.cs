/*
 * Drives LorneNex as the import pipeline does: the constructor starts an API session in a fresh
 * temp folder and activates the STL reader; each test opens a file and walks document, root
 * component, node, mesh and mesh face; Dispose stops the session and deletes the folder. xUnit
 * builds a new instance per test, so each test gets its own session and folder.
 */
using System;
using System.IO;
using LorneNex;
using Xunit;

namespace MellaRix.Tests.Libraries
{
    /// <summary>
    /// LorneNex through the native stand-in of the CAD kernel, called as the import pipeline calls it.
    /// </summary>
    public class LorneNexStlTests : IDisposable
    {
        /// <summary>
        /// Four facets of three vertices each, none shared, give 12 vertices; the last facet's
        /// third vertex (index 3 × 3 + 2 = 11) is the only one with z = 2.5, and vertex 9 opens the
        /// facet whose normal is 0.577 on each axis.
        /// </summary>
        private const string Tetra =
            "solid tetra\n" +
            " facet normal 0 0 -1\n  outer loop\n   vertex 0 0 0\n   vertex 0 1 0\n   vertex 1 0 0\n  endloop\n endfacet\n" +
            " facet normal 0 -1 0\n  outer loop\n   vertex 0 0 0\n   vertex 1 0 0\n   vertex 0 0 1\n  endloop\n endfacet\n" +
            " facet normal -1 0 0\n  outer loop\n   vertex 0 0 0\n   vertex 0 0 1\n   vertex 0 1 0\n  endloop\n endfacet\n" +
            " facet normal 0.577 0.577 0.577\n  outer loop\n   vertex 1 0 0\n   vertex 0 1 0\n   vertex 0 0 2.5\n  endloop\n endfacet\n" +
            "endsolid tetra\n";

        private readonly string _dir = Directory.CreateTempSubdirectory("lornenex").FullName;
        private readonly IDtk_API _api;

        public LorneNexStlTests()
        {
            _api = Dtk_API.StartApi("serial", _dir, "");
            Dtk_API.ActivateReader_STL();
        }

        public void Dispose()
        {
            Dtk_API.StopApi(_api);
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void OpensAsciiStlAsOnePartWithOneMesh()
        {
            string path = Path.Combine(_dir, "bracket.stl");
            File.WriteAllText(path, Tetra);

            using IDtk_MainDoc doc = _api.OpenDocument(path);
            using IDtk_Component root = doc.RootComponent();
            // The root component is named from the file name without its extension, while the node
            // below takes its name from the solid line.
            Assert.Equal("bracket", root.Name());
            Assert.Equal(0, root.GetNumChildren());
            Assert.NotEqual(0, root.ComponentAvailability());

            using IDtk_Node node = _api.ReadComponent(root);
            Assert.Equal("tetra", node.Name());
            Assert.Equal(2, node.GetNodeType());
            using (IDtk_Info info = node.GetInfos())
                Assert.Equal(0, info.GetBlankedStatus());

            using IDtk_Mesh mesh = node.GetDtk_Mesh();
            Assert.Equal(12, mesh.get_nb_vertices());
            Assert.Equal(4, mesh.get_nb_facets());
            Assert.Equal(1, mesh.get_nb_mesh_face());
            Assert.Equal(2.5, mesh.get_vertex_coordinate(11, 2));
            Assert.Equal(new[] { 0.577, 0.577, 0.577 }, mesh.GetNormal(9).GetValues());
            using (IDtk_mesh_face face = mesh.get_mesh_face(0))
            {
                Assert.Equal(4, face.get_nb_triangles());
                // Triangle 3, corner 2 is vertex 11, so triangle indices follow the per-facet
                // vertex numbering.
                Assert.Equal(11, face.get_triangle_indices_vertex(3, 2));
            }
            _api.EndComponent(root);
        }

        [Fact]
        public void RefusesFilesThatAreNotAsciiStl()
        {
            string step = Path.Combine(_dir, "part.step");
            File.WriteAllText(step, "ISO-10303-21;\nHEADER;\nENDSEC;\n");
            string binary = Path.Combine(_dir, "binary.stl");
            // Zero bytes under an .stl name: the extension alone does not get a file accepted.
            File.WriteAllBytes(binary, new byte[84]);

            foreach (string path in new[] { step, binary })
            {
                Dtk_Exception e = Assert.Throws<Dtk_Exception>(() => _api.OpenDocument(path));
                Assert.Equal((int)DtkErrorStatus.dtkErrorUnknownFileType, e.ErrorCode);
            }
        }
    }
}
