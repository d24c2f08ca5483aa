/*
 * Writes small mesh files in several formats to disk, grants each format, opens the file and
 * checks the meshes, names and colours under SceneRoot. The fixtures all encode the same unit
 * quad, so AssertQuad serves most formats. GltfBuffer, GltfJson and Glb build glTF files whose
 * byte lengths agree, and Fbx writes one node tree as FBX text or binary so both readers get the
 * same content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

namespace MellaRix.Tests.Import
{
    /// <summary>
    /// The mesh formats, each read through FileManager.StartLoadProcess into the scene. These formats are not granted
    /// by the free Viewer licence: each test begins behind the licence check (GrantFormats).
    /// </summary>
    public class FormatImportTests : ImportHost
    {
        /// <summary>A unit quad (two triangles) in the x-y plane.</summary>
        private static readonly float[] QuadPoints = { 0, 0, 0, 1, 0, 0, 1, 1, 0, 0, 1, 0 };

        /// <summary>
        /// XVR is granted along with the format under test before opening, since the free licence
        /// would stop the import.
        /// </summary>
        private static Transform ImportOne(FileFormat.FormatID format, string path)
        {
            GrantFormats(FileFormat.FormatID.XVR, format);
            Open(path);
            return SceneRoot;
        }

        /// <summary>
        /// Expects one part, one mesh and one colour. The 6 triangle indices make two triangles,
        /// and vertices defaults to 4 for a quad with shared corners. A vertex at y = 1 shows that
        /// the top edge arrived unscaled.
        /// </summary>
        private static void AssertQuad(Transform root, string part, Color colour, int vertices = 4)
        {
            Assert.NotNull(Find(root, part));
            Mesh mesh = Assert.Single(Meshes(root));
            Assert.Equal((vertices, 6), (mesh.vertexCount, mesh.triangles.Length));
            Assert.Contains(mesh.vertices, v => Mathf.Abs(v.y - 1f) < 1e-4f);
            Assert.Equal(colour, Assert.Single(Colours(root)));
        }

        [Fact]
        public void ImportsObjWithItsMtlColour()
        {
            // The material file is written under the name that the OBJ's mtllib line refers to;
            // usemtl red before the faces gives both triangles its Kd colour.
            Write("plate.mtl", "newmtl red\nKd 1 0 0\n");
            string obj = Write("plate.obj", "mtllib plate.mtl\nv 0 0 0\nv 1 0 0\nv 1 1 0\nv 0 1 0\nusemtl red\nf 1 2 3\nf 1 3 4\n");

            Transform root = ImportOne(FileFormat.FormatID.OBJ, obj);

            // The part, named after the file's base name, sits under a node that carries the full
            // file name.
            Assert.Equal("plate.obj", Find(root, "plate").parent.name);
            AssertQuad(root, "plate", Color.red);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ImportsFbx(bool binary)
        {
            // The same FbxQuad tree feeds both encodings, so one set of assertions covers the text
            // reader and the binary reader.
            string path = Write("quad.fbx", binary ? Fbx.Binary(FbxQuad) : Encoding.ASCII.GetBytes(Fbx.Ascii(FbxQuad)));

            Transform root = ImportOne(FileFormat.FormatID.FBX, path);

            Assert.Equal("quad.fbx", root.GetChild(0).GetChild(0).name);
            AssertQuad(root, "Quad", Color.red);
        }

        [Fact]
        public void ImportsVrml()
        {
            // The reader takes one statement a line, braces on lines of their own.
            string wrl = "#VRML V2.0 utf8\nTransform\n{\ntranslation 0 2 0\nchildren\n[\nShape\n{\nappearance Appearance\n{\nmaterial Material\n{\ndiffuseColor 0 0 1\n}\n}\n" +
                         "geometry IndexedFaceSet\n{\ncoord Coordinate\n{\npoint\n[\n0 0 0,\n1 0 0,\n1 1 0,\n0 1 0\n]\n}\ncoordIndex\n[\n0, 1, 2, -1,\n0, 2, 3, -1\n]\n}\n}\n]\n}\n";

            Transform root = ImportOne(FileFormat.FormatID.VRML, Write("panel.wrl", wrl));

            // The shape is named Shape_1 under a node named for its Transform; the translation 0 2
            // 0 lifts the top edge from y = 1 to y = 3.
            Assert.Equal("Transform", Find(root, "Shape_1").parent.name);
            Mesh mesh = Assert.Single(Meshes(root));
            Assert.Equal(6, mesh.triangles.Length);
            Assert.Contains(mesh.vertices, v => Mathf.Abs(v.y - 3f) < 1e-4f); // the transform's translation is baked in
            Assert.Equal(Color.blue, Assert.Single(Colours(root)));
        }

        [Fact]
        public void ImportsVrmlInTheUsualLayout()
        {
            // Braces on the statement's line, several nodes or fields on one line, DEF before the type, a lone USE.
            string wrl = "#VRML V2.0 utf8\nTransform {\n  translation 0 2 0\n  children [\n" +
                         "    DEF RedQuad Shape {\n      appearance Appearance { material Material { diffuseColor 1 0 0 } }\n" +
                         "      geometry IndexedFaceSet {\n        coord Coordinate { point [ 0 0 0, 1 0 0, 1 1 0, 0 1 0 ] }\n" +
                         "        coordIndex [ 0, 1, 2, -1, 0, 2, 3, -1 ]\n      }\n    }\n" +
                         "    Shape { appearance Appearance { material Material { diffuseColor 0 0 1 transparency 0 } }\n" +
                         "      geometry IndexedFaceSet { coord Coordinate { point [ 0 0 0, 1 0 0, 1 1 0 ] } coordIndex [ 0, 1, 2, -1 ] } }\n" +
                         "    USE RedQuad\n  ]\n}\n";

            Transform root = ImportOne(FileFormat.FormatID.VRML, Write("panels.wrl", wrl));

            // Three meshes: each quad has 6 vertices, so its triangles share no corners, and the
            // triangle has 3; USE RedQuad adds a second copy of the first shape.
            Assert.Equal(new[] { 6, 3, 6 }, Meshes(root).Select(m => m.vertexCount));
            Assert.Equal(new[] { Color.red, Color.blue, Color.red }, Colours(root));
            // Every mesh, the USE copy included, carries the enclosing translation.
            Assert.All(Meshes(root), m => Assert.Contains(m.vertices, v => Mathf.Abs(v.y - 3f) < 1e-4f));
        }

        [Fact]
        public void ImportsVrmlThatDefinesANameTwice()
        {
            string shape = "DEF Quad Shape { appearance Appearance { material Material { diffuseColor 1 0 0 } }\n" +
                           "  geometry IndexedFaceSet { coord Coordinate { point [ 0 0 0, 1 0 0, 1 1 0, 0 1 0 ] } coordIndex [ 0, 1, 2, -1, 0, 2, 3, -1 ] } }\n";
            // Both shapes use the DEF name Quad, and two meshes of 6 vertices are expected, so the
            // second neither replaces nor rejects the first.
            string wrl = "#VRML V2.0 utf8\nGroup {\n  children [\n" + shape + shape + "  ]\n}\n";

            Transform root = ImportOne(FileFormat.FormatID.VRML, Write("twice.wrl", wrl));

            Assert.Equal(new[] { 6, 6 }, Meshes(root).Select(m => m.vertexCount));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ImportsGltf(bool glb)
        {
            // The buffer holds 60 bytes: 12 position floats (48) and then 6 ushort indices (12),
            // as the JSON's byteLength and buffer views state.
            byte[] bin = GltfBuffer();
            string path;
            if (glb)
            {
                // A GLB carries the buffer in its BIN chunk, so its JSON buffer has no uri; the
                // .gltf instead points to quad.bin written beside it.
                path = Write("quad.glb", Glb(GltfJson(null), bin));
            }
            else
            {
                Write("quad.bin", bin);
                path = Write("quad.gltf", GltfJson("quad.bin"));
            }

            Transform root = ImportOne(FileFormat.FormatID.glTF, path);

            Assert.Equal(Path.GetFileName(path), Find(root, "Quad").parent.name);
            AssertQuad(root, "Quad", Color.green);
        }

        [Fact]
        public void ImportsGlbWithANonAsciiNodeName()
        {
            // The JSON chunk's length counts bytes; "ä" takes two. A .bin of the same name selects the deferred import.
            Write("quad.bin", GltfBuffer());
            // Only the node name changes; the mesh and the green colour are checked under the new
            // name.
            string path = Write("quad.glb", Glb(GltfJson(null).Replace("\"Quad\"", "\"Quäd\""), GltfBuffer()));

            Transform root = ImportOne(FileFormat.FormatID.glTF, path);

            AssertQuad(root, "Quäd", Color.green);
        }

        [Fact]
        public void ImportsACadFileThroughLorneNex()
        {
            // Two facets split the unit quad in the x-y plane; both the solid and the file are
            // named bracket.
            string stl = "solid bracket\n" + Facet("0 0 0", "1 0 0", "1 1 0") + Facet("0 0 0", "1 1 0", "0 1 0") + "endsolid bracket\n";

            Transform root = ImportOne(FileFormat.FormatID.Stl, Write("bracket.stl", stl));

            Assert.Equal("bracket", root.GetChild(0).GetChild(0).name);
            Mesh mesh = Assert.Single(Meshes(root));
            // Each facet keeps its own three vertices, so two facets give 6 vertices.
            Assert.Equal((6, 6), (mesh.vertexCount, mesh.triangles.Length));
            Assert.Equal(0.001f, mesh.vertices.Max(v => v.y), 6); // CAD coordinates are millimetres, the scene's metres
            // One colour is expected even though the STL text names none.
            Assert.Single(Colours(root));
        }

        /// <summary>
        /// One ASCII STL facet with a fixed +z normal and the three given corners, one keyword per
        /// line.
        /// </summary>
        private static string Facet(string a, string b, string c) =>
            $"facet normal 0 0 1\nouter loop\nvertex {a}\nvertex {b}\nvertex {c}\nendloop\nendfacet\n";

        /// <summary>
        /// BinaryWriter writes little-endian values. The positions come first, so the index view
        /// starts at byte 48.
        /// </summary>
        private static byte[] GltfBuffer()
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            foreach (float f in QuadPoints) writer.Write(f);
            foreach (ushort i in new ushort[] { 0, 1, 2, 0, 2, 3 }) writer.Write(i);
            return stream.ToArray();
        }

        /// <summary>
        /// The first accessor reads the 48-byte view as four VEC3 positions bounded by 0 and 1, and
        /// the second reads the 12-byte view as six indices. Base colour 0,1,0,1 is opaque green,
        /// and a null uri leaves out the field for a GLB.
        /// </summary>
        private static string GltfJson(string uri) =>
            "{\"asset\":{\"version\":\"2.0\"},\"scene\":0,\"scenes\":[{\"nodes\":[0]}],\"nodes\":[{\"name\":\"Quad\",\"mesh\":0}]," +
            "\"meshes\":[{\"primitives\":[{\"attributes\":{\"POSITION\":0},\"indices\":1,\"material\":0}]}]," +
            "\"materials\":[{\"pbrMetallicRoughness\":{\"baseColorFactor\":[0,1,0,1]}}]," +
            "\"buffers\":[{" + (uri == null ? "" : "\"uri\":\"" + uri + "\",") + "\"byteLength\":60}]," +
            "\"bufferViews\":[{\"buffer\":0,\"byteOffset\":0,\"byteLength\":48},{\"buffer\":0,\"byteOffset\":48,\"byteLength\":12}]," +
            "\"accessors\":[{\"bufferView\":0,\"componentType\":5126,\"count\":4,\"type\":\"VEC3\",\"min\":[0,0,0],\"max\":[1,1,0]}," +
            "{\"bufferView\":1,\"componentType\":5123,\"count\":6,\"type\":\"SCALAR\"}]}";

        /// <summary>A GLB container: header, the JSON chunk and the BIN chunk, each padded to 4 bytes.</summary>
        private static byte[] Glb(string json, byte[] bin)
        {
            // Pads the JSON with spaces to a multiple of 4 characters, for example 10 → (10 + 3) /
            // 4 * 4 = 12.
            byte[] text = Encoding.UTF8.GetBytes(json.PadRight((json.Length + 3) / 4 * 4));
            // Pads the buffer with zero bytes; the outer % 4 gives an aligned buffer none, so 60
            // bytes → (4 − 0) % 4 = 0.
            byte[] data = bin.Concat(new byte[(4 - bin.Length % 4) % 4]).ToArray();
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write(0x46546C67u);
            writer.Write(2u);
            // Total = 12-byte header + 8 for the JSON chunk header + JSON + 8 for the BIN chunk
            // header + data; 1000 bytes of JSON and 60 of data give 1088.
            writer.Write((uint)(12 + 8 + text.Length + 8 + data.Length));
            writer.Write((uint)text.Length);
            writer.Write(0x4E4F534Au);
            writer.Write(text);
            writer.Write((uint)data.Length);
            writer.Write(0x004E4942u);
            writer.Write(data);
            return stream.ToArray();
        }

        /// <summary>
        /// One quad polygon: FBX ends a polygon with a negated index, -4 being ~3, so 0,1,2,3 form
        /// one face that AssertQuad expects as two triangles. The connections hang the model (200)
        /// under the scene root (0), and the geometry (100) and material (300) under the model.
        /// </summary>
        private static readonly Fbx.Node FbxQuad = new Fbx.Node("Root", null,
            new Fbx.Node("FBXHeaderExtension", null, new Fbx.Node("FBXVersion", new object[] { 7400 })),
            new Fbx.Node("Objects", null,
                new Fbx.Node("Geometry", new object[] { 100L, "Geometry::Quad", "Mesh" },
                    new Fbx.Node("Vertices", new object[] { QuadPoints.Select(f => (double)f).ToArray() }),
                    new Fbx.Node("PolygonVertexIndex", new object[] { new[] { 0, 1, 2, -4 } })),
                new Fbx.Node("Model", new object[] { 200L, "Model::Quad", "Mesh" }, new Fbx.Node("Version", new object[] { 232 })),
                new Fbx.Node("Material", new object[] { 300L, "Material::Red", "" },
                    new Fbx.Node("Properties70", null, new Fbx.Node("P", new object[] { "DiffuseColor", "Color", "", "A", 1.0, 0.0, 0.0 })))),
            new Fbx.Node("Connections", null,
                new Fbx.Node("C", new object[] { "OO", 200L, 0L }),
                new Fbx.Node("C", new object[] { "OO", 100L, 200L }),
                new Fbx.Node("C", new object[] { "OO", 300L, 200L })));
    }

    /// <summary>Writes one FBX node tree as an FBX 7.4 text file or binary file.</summary>
    internal static class Fbx
    {
        internal sealed class Node
        {
            public readonly string Name;
            public readonly object[] Properties;
            public readonly Node[] Children;

            public Node(string name, object[] properties, params Node[] children)
            {
                Name = name;
                // A null property list becomes empty so that both writers can iterate it.
                Properties = properties ?? new object[0];
                Children = children;
            }
        }

        /// <summary>
        /// The root node is never written itself; only its children follow the header comment line.
        /// </summary>
        public static string Ascii(Node root)
        {
            var text = new StringBuilder("; FBX 7.4.0 project file\n");
            foreach (Node node in root.Children) WriteAscii(text, node);
            return text.ToString();
        }

        private static void WriteAscii(StringBuilder text, Node node)
        {
            text.Append(node.Name).Append(": ");
            // Strings are quoted, arrays are written as *count { a: ... }, and doubles use the
            // invariant culture so a decimal keeps its point in any locale.
            text.Append(string.Join(", ", node.Properties.Select(p => p switch
            {
                string s => "\"" + s + "\"",
                double[] d => "*" + d.Length + " {\na: " + string.Join(",", d.Select(x => x.ToString(System.Globalization.CultureInfo.InvariantCulture))) + "\n}",
                int[] i => "*" + i.Length + " {\na: " + string.Join(",", i) + "\n}",
                double d => d.ToString(System.Globalization.CultureInfo.InvariantCulture),
                _ => p.ToString(),
            })));
            // A node with children, or with no properties at all, gets a brace block, so Objects
            // and Connections open one; a node with only properties ends on its own line.
            if (node.Children.Length > 0 || node.Properties.Length == 0)
            {
                text.Append(" {\n");
                foreach (Node child in node.Children) WriteAscii(text, child);
                text.Append("}");
            }
            text.Append('\n');
        }

        public static byte[] Binary(Node root)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            // The fixed identification text, three marker bytes and then the version 7400 as a
            // 32-bit integer.
            writer.Write(Encoding.ASCII.GetBytes("Kaydara FBX Binary  "));
            writer.Write(new byte[] { 0, 0x1A, 0 });
            writer.Write(7400);
            foreach (Node node in root.Children) WriteBinary(writer, node);
            // Thirteen zero bytes end the top-level node list as a null record.
            writer.Write(new byte[13]);
            return stream.ToArray();
        }

        private static void WriteBinary(BinaryWriter writer, Node node)
        {
            // The record starts with zero placeholders for its end offset and its property-list
            // length, which are patched once the properties and children have been written.
            long start = writer.BaseStream.Position;
            writer.Write(0u);
            writer.Write((uint)node.Properties.Length);
            writer.Write(0u);
            // The name length takes one byte, so a name can hold at most 255 ASCII characters.
            writer.Write((byte)node.Name.Length);
            writer.Write(Encoding.ASCII.GetBytes(node.Name));
            long propertiesStart = writer.BaseStream.Position;
            foreach (object p in node.Properties)
            {
                switch (p)
                {
                    case int i: writer.Write((byte)'I'); writer.Write(i); break;
                    case long l: writer.Write((byte)'L'); writer.Write(l); break;
                    case double d: writer.Write((byte)'D'); writer.Write(d); break;
                    case string s:
                        int separator = s.IndexOf("::", StringComparison.Ordinal);
                        byte[] bytes = Encoding.UTF8.GetBytes(separator < 0 ? s : s.Substring(separator + 2) + "\0\u0001" + s.Substring(0, separator));
                        writer.Write((byte)'S'); writer.Write(bytes.Length); writer.Write(bytes);
                        break;
                    case double[] da:
                        // An array is written as its element count, an encoding field of 0, its
                        // byte length at 8 per double, and then the raw values.
                        writer.Write((byte)'d'); writer.Write(da.Length); writer.Write(0); writer.Write(da.Length * 8);
                        foreach (double d in da) writer.Write(d);
                        break;
                    case int[] ia:
                        writer.Write((byte)'i'); writer.Write(ia.Length); writer.Write(0); writer.Write(ia.Length * 4);
                        foreach (int i in ia) writer.Write(i);
                        break;
                }
            }
            long propertiesEnd = writer.BaseStream.Position;
            if (node.Children.Length > 0)
            {
                foreach (Node child in node.Children) WriteBinary(writer, child);
                // A nested list ends with its own 13-byte null record; leaf nodes have none.
                writer.Write(new byte[13]);
            }
            long end = writer.BaseStream.Position;
            writer.BaseStream.Position = start;
            // The end offset is the absolute stream position, which is the file offset because the
            // stream begins at the header.
            writer.Write((uint)end);
            writer.BaseStream.Position = start + 8;
            // The property-list length follows the end offset and the property count, 8 bytes into
            // the record.
            writer.Write((uint)(propertiesEnd - propertiesStart));
            writer.BaseStream.Position = end;
        }
    }
}
