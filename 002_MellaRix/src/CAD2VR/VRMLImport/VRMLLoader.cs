using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CAD2VR.CADImport.Conversion;
using CAD2VR.DataModel;
using CAD2VR.FBXImport;
using CAD2VR.Utils;
using MellaRix;
using MellaRix.Configuration;
using UnityEngine;

namespace CAD2VR.VRMLImport
{
    /// <summary>
    /// Loads a VRML 2.0 (.wrl) file into the scene factory: the <see cref="VRMLDataReader"/>
    /// builds the node tree (reading is the first half of the progress), then every Transform and
    /// Group becomes a component and every Shape with an IndexedFaceSet a body part with a mesh with its material
    /// colour and image texture. DEF names are kept in <see cref="DescriptionNode"/> so USE nodes
    /// resolve to them. Runs on a worker thread; an error ends up in <see cref="ExceptionThrown"/>.
    /// </summary>
    public class VRMLLoader : IProgressInfo
    {
        private readonly SceneFactory _factory;
        private readonly VRMLImporter _importer;
        private readonly object _lock = new object();
        private int _currentProgress;
        private string _status = "";
        private string _path;
        private int _shapeCount;
        private int _shapesBuilt;

        public VRMLLoader(SceneFactory factory, VRMLImporter importer)
        {
            _factory = factory;
            _importer = importer;
        }

        /// <summary>The DEF nodes by name.</summary>
        public Dictionary<string, VRMLNode> DescriptionNode { get; private set; } = new Dictionary<string, VRMLNode>();

        public Exception ExceptionThrown { get; private set; }

        public int CurrentProgress
        {
            get { lock (_lock) return _currentProgress; }
            private set { lock (_lock) _currentProgress = value; }
        }

        public int MaximumProgress => 100;

        public string ProgressStatus
        {
            get { lock (_lock) return _status; }
            private set { lock (_lock) _status = value; }
        }

        /// <summary>Reading progress (0-50) from the reader's position in the file.</summary>
        public void UpdateBufferProgress(CharWordReader buffer)
        {
            CurrentProgress = (int)(buffer.Progress * 50f);
        }

        /// <summary>Reads the file and builds its scene; errors are stored, not thrown.</summary>
        public void Load(string path)
        {
            try
            {
                ExceptionThrown = null;
                _path = path;
                DescriptionNode = new Dictionary<string, VRMLNode>();
                ProgressStatus = "Reading file from disk...";
                var root = new VRMLNode { Name = Path.GetFileNameWithoutExtension(path) };
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(ReaderLayout(File.ReadAllText(path, Encoding.UTF8)))))
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    var buffer = new CharWordReader(reader, 1 << 16);
                    _shapeCount = new VRMLDataReader().StartImportProcess(this, buffer, root);
                }

                CurrentProgress = 50;
                BuildScene(root);
                CurrentProgress = 100;
            }
            catch (Exception e)
            {
                ExceptionThrown = e;
            }
        }

        /// <summary>
        /// The file in the layout that <see cref="VRMLDataReader"/> reads, one statement a line: each brace, bracket
        /// and comment on a line of its own, each field (a word in lower case) on a new line, and a node's DEF or USE
        /// after its type ("DEF A Shape" as "Shape DEF A", a lone "USE A" as "Shape USE A"; a field's
        /// "geometry DEF A IndexedFaceSet" stays). Quoted texts stay whole; a texture's fields stay on its line.
        /// </summary>
        private static string ReaderLayout(string text)
        {
            var tokens = Regex.Matches(text, "\"[^\"]*\"|#[^\r\n]*|[{}\\[\\]]|[^\\s{}\\[\\]\"#]+").Select(m => m.Value).ToList();
            var types = new Dictionary<string, string>();
            var layout = new StringBuilder();
            var line = "";
            var textureDepth = 0;
            void Flush(string end)
            {
                layout.Append(line).Append(end);
                line = "";
            }
            for (var i = 0; i < tokens.Count; i++)
            {
                var token = tokens[i];
                // A texture's fields go on its own line, where the reader takes the url from, and its body stays empty.
                if (textureDepth > 0 || token == "{" && line.StartsWith("texture "))
                {
                    textureDepth += token == "{" ? 1 : token == "}" ? -1 : 0;
                    line += "{}[]".Contains(token[0]) ? "" : " " + token;
                    if (textureDepth == 0)
                        Flush("\n{\n}\n");
                    continue;
                }
                // DEF or USE right after a field's name ("geometry DEF A IndexedFaceSet") stays as it is.
                var field = line.Length > 0 && char.IsLower(line[0]) && !line.Contains(' ');
                var use = token == "USE" && !field;
                var statement = use || token == "DEF" && !field;
                if (token == "DEF" && i + 2 < tokens.Count)
                {
                    types[tokens[i + 1]] = tokens[i + 2];
                    token = field ? $"DEF {tokens[i + 1]} {tokens[i + 2]}" : $"{tokens[i + 2]} DEF {tokens[i + 1]}";
                    i += 2;
                }
                else if (token == "USE" && i + 1 < tokens.Count)
                {
                    var name = tokens[++i];
                    token = use && types.TryGetValue(name, out var type) ? $"{type} USE {name}" : "USE " + name;
                }
                var own = use || "{}[]#".Contains(token[0]);
                if (line.Length > 0 && (own || statement || char.IsLower(token[0])))
                    Flush("\n");
                line = line.Length > 0 ? line + " " + token : token;
                if (own)
                    Flush("\n");
            }
            return layout.Append(line).ToString();
        }

        private void BuildScene(VRMLNode root)
        {
            var config = ConfigManager.Instance.Import.Format(FileFormat.FormatID.VRML);
            var name = Path.GetFileName(_path);
            var treeId = _factory.AddAssemblyTree(name, DefaultRotationConverter.GetDefaultRotation(config.UpAxis), config.Unit);
            var rootId = _factory.AddComponent(name, new float[3], new float[] { 0, 0, 0, 1 }, new float[] { 1, 1, 1 }, new[] { -1, -1, -1, -1 }, 0, true, treeId);
            _shapesBuilt = 0;
            BuildChildren(root, rootId, Matrix4x4.identity);
        }

        private void BuildChildren(VRMLNode node, int componentId, Matrix4x4 world)
        {
            foreach (var child in node.Nodes)
                BuildNode(child, componentId, world);
        }

        /// <summary>
        /// Transforms become components at the origin; their translation and rotation are baked
        /// into the vertices below them (as the other mesh importers do).
        /// </summary>
        private void BuildNode(VRMLNode node, int componentId, Matrix4x4 world)
        {
            var content = Resolve(node);
            switch (node.Type)
            {
                case VRMLNodeType.Transform:
                case VRMLNodeType.Group:
                case VRMLNodeType.Anchor:
                    var translation = Floats(content, VRMLPropType.translation);
                    var rotation = Floats(content, VRMLPropType.rotation);
                    var position = translation.Count >= 3 ? new Vector3(translation[0], translation[1], translation[2]) : Vector3.zero;
                    var quaternion = rotation.Count >= 4 ? Quaternion.AngleAxis(rotation[3] * Mathf.Rad2Deg, new Vector3(rotation[0], rotation[1], rotation[2])) : Quaternion.identity;
                    var name = string.IsNullOrEmpty(node.Description) ? node.Type.ToString() : node.Description;
                    var id = _factory.AddComponent(name, new float[3], new float[] { 0, 0, 0, 1 }, new float[] { 1, 1, 1 }, new[] { -1, -1, -1, -1 }, 0, true, componentId);
                    BuildChildren(content, id, world * Matrix4x4.TRS(position, quaternion, Vector3.one));
                    break;
                case VRMLNodeType.children:
                    BuildChildren(content, componentId, world);
                    break;
                case VRMLNodeType.Shape:
                    BuildShape(node, content, componentId, world);
                    break;
            }
        }

        /// <summary>A USE node's content is the DEF node of its name.</summary>
        private VRMLNode Resolve(VRMLNode node)
        {
            if (node != null && node.UseType == VRMLUseType.USE && DescriptionNode.TryGetValue(node.Description, out var definition))
                return definition;
            return node;
        }

        /// <summary>The first node of the type in the subtree (not entering other shapes).</summary>
        private VRMLNode FindNode(VRMLNode node, VRMLNodeType type)
        {
            foreach (var child in node.Nodes)
            {
                var resolved = Resolve(child);
                if (child.Type == type)
                    return resolved;
                if (child.Type == VRMLNodeType.Shape)
                    continue;
                var found = FindNode(resolved, type);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>The numbers of the first property of the type in the node or below it.</summary>
        private List<float> Floats(VRMLNode node, VRMLPropType type, bool deep = false)
        {
            if (node == null)
                return new List<float>();
            var property = node.Propertys.FirstOrDefault(p => p.Type == type);
            if (property != null)
                return property.Flatten();
            if (deep)
            {
                foreach (var child in node.Nodes)
                {
                    if (child.Type == VRMLNodeType.Shape || child.Type == VRMLNodeType.texCoord || child.Type == VRMLNodeType.normal)
                        continue;
                    var values = Floats(Resolve(child), type, true);
                    if (values.Count > 0)
                        return values;
                }
            }
            return new List<float>();
        }

        private void BuildShape(VRMLNode node, VRMLNode shape, int componentId, Matrix4x4 world)
        {
            _shapesBuilt++;
            if (_shapeCount > 0)
                CurrentProgress = 50 + Math.Min(50, 50 * _shapesBuilt / _shapeCount);
            ProgressStatus = "Creating Mesh: " + (string.IsNullOrEmpty(node.Description) ? "Shape " + _shapesBuilt : node.Description);

            var geometry = FindNode(shape, VRMLNodeType.geometry) ?? shape;
            var points = Floats(FindNode(geometry, VRMLNodeType.coord) ?? geometry, VRMLPropType.point, true);
            var coordIndex = Floats(geometry, VRMLPropType.coordIndex, true);
            if (points.Count < 9 || coordIndex.Count < 3)
                return;

            var normals = Floats(FindNode(geometry, VRMLNodeType.normal), VRMLPropType.vector, true);
            var normalIndex = Floats(geometry, VRMLPropType.normalIndex, true);
            var uvs = Floats(FindNode(geometry, VRMLNodeType.texCoord), VRMLPropType.point, true);
            var uvIndex = Floats(geometry, VRMLPropType.texCoordIndex, true);
            var ccwValues = Floats(geometry, VRMLPropType.ccw);
            var ccw = ccwValues.Count == 0 || ccwValues[0] != 0;

            var material = FindNode(shape, VRMLNodeType.material) ?? shape;
            var diffuse = Floats(material, VRMLPropType.diffuseColor, true);
            var transparency = Floats(material, VRMLPropType.transparency, true);
            var color = diffuse.Count >= 3
                ? new[] { ToByte(diffuse[0]), ToByte(diffuse[1]), ToByte(diffuse[2]), ToByte(1f - (transparency.Count > 0 ? transparency[0] : 0f)) }
                : new[] { 204, 204, 204, 255 };

            var vertices = new List<float[]>();
            var vertexNormals = new List<float[]>();
            var vertexUVs = new List<float[]>();
            var triangles = new List<int>();
            var face = new List<int>();
            var faceNumber = 0;
            for (var i = 0; i <= coordIndex.Count; i++)
            {
                if (i < coordIndex.Count && coordIndex[i] >= 0)
                {
                    face.Add(i);
                    continue;
                }
                if (face.Count >= 3)
                    AddFace(face, faceNumber, points, coordIndex, normals, normalIndex, uvs, uvIndex, ccw, vertices, vertexNormals, vertexUVs, triangles);
                face.Clear();
                faceNumber++;
            }
            if (triangles.Count == 0)
                return;
            var normalMatrix = world.inverse.transpose;
            for (var i = 0; i < vertices.Count; i++)
            {
                var p = world.MultiplyPoint3x4(new Vector3(vertices[i][0], vertices[i][1], vertices[i][2]));
                var n = normalMatrix.MultiplyVector(new Vector3(vertexNormals[i][0], vertexNormals[i][1], vertexNormals[i][2])).normalized;
                vertices[i] = new[] { p.x, p.y, p.z };
                vertexNormals[i] = new[] { n.x, n.y, n.z };
            }

            var hasUV = uvs.Count > 0;
            var textureId = hasUV ? LoadTexture(shape) : -1;
            var name = string.IsNullOrEmpty(node.Description) ? "Shape_" + _shapesBuilt : node.Description;
            var bodyId = _factory.AddComponent(name, CADImport.ComponentType.Part, true, componentId);
            var nodeId = _factory.AddNode(name, new[] { bodyId });
            var lodGroupId = _factory.AddLODGroup(nodeId);
            _factory.AddMesh(vertices.ToArray(), triangles.ToArray(), vertexNormals.ToArray(), hasUV ? vertexUVs.ToArray() : null, color, textureId, true, lodGroupId);
        }

        /// <summary>
        /// Adds one polygon (the positions in coordIndex of its corners) as a fan of triangles
        /// with its own corner vertices; normals per vertex or per face, or the face's own normal.
        /// </summary>
        private static void AddFace(List<int> face, int faceNumber, List<float> points, List<float> coordIndex, List<float> normals, List<float> normalIndex,
            List<float> uvs, List<float> uvIndex, bool ccw, List<float[]> vertices, List<float[]> vertexNormals, List<float[]> vertexUVs, List<int> triangles)
        {
            var first = vertices.Count;
            var corners = new List<float[]>();
            foreach (var k in face)
            {
                var p = (int)coordIndex[k];
                if (p * 3 + 2 >= points.Count)
                    return;
                corners.Add(new[] { points[p * 3], points[p * 3 + 1], points[p * 3 + 2] });
            }

            var faceNormal = Vector3.zero;
            for (var i = 0; i < corners.Count; i++)
            {
                float[] a = corners[i], b = corners[(i + 1) % corners.Count];
                faceNormal += new Vector3((a[1] - b[1]) * (a[2] + b[2]), (a[2] - b[2]) * (a[0] + b[0]), (a[0] - b[0]) * (a[1] + b[1]));
            }
            faceNormal = (ccw ? faceNormal : -faceNormal).normalized;

            for (var c = 0; c < face.Count; c++)
            {
                var k = face[c];
                vertices.Add(corners[c]);
                vertexNormals.Add(Normal(k, faceNumber, (int)coordIndex[k], normals, normalIndex, coordIndex.Count) ?? new[] { faceNormal.x, faceNormal.y, faceNormal.z });
                var uvNumber = uvIndex.Count > k ? (int)uvIndex[k] : (int)coordIndex[k];
                vertexUVs.Add(uvNumber >= 0 && uvNumber * 2 + 1 < uvs.Count ? new[] { uvs[uvNumber * 2], uvs[uvNumber * 2 + 1] } : new float[2]);
            }

            for (var i = 1; i + 1 < face.Count; i++)
            {
                triangles.Add(first);
                triangles.Add(ccw ? first + i : first + i + 1);
                triangles.Add(ccw ? first + i + 1 : first + i);
            }
        }

        /// <summary>The given normal of a corner: by normalIndex, per vertex or per face.</summary>
        private static float[] Normal(int corner, int face, int point, List<float> normals, List<float> normalIndex, int cornerCount)
        {
            if (normals.Count < 3)
                return null;
            int n;
            if (normalIndex.Count >= cornerCount)
                n = (int)normalIndex[corner];
            else if (normalIndex.Count > face)
                n = (int)normalIndex[face];
            else
                n = point;
            return n >= 0 && n * 3 + 2 < normals.Count ? new[] { normals[n * 3], normals[n * 3 + 1], normals[n * 3 + 2] } : null;
        }

        /// <summary>Adds the shape's ImageTexture (url relative to the file) to the scene; -1 when none.</summary>
        private int LoadTexture(VRMLNode shape)
        {
            var texture = FindNode(shape, VRMLNodeType.texture);
            var url = texture?.Propertys.FirstOrDefault(p => p.Name == "url")?.PropName.FirstOrDefault();
            if (string.IsNullOrEmpty(url))
                return -1;
            url = url.Trim('"', '[', ']', ' ');
            var file = Path.IsPathRooted(url) ? url : Path.Combine(Path.GetDirectoryName(Path.GetFullPath(_path)) ?? "", url);
            var image = File.Exists(file) ? ImageLoader.Load(file) : null;
            return image == null ? -1 : _factory.AddTexture(image.Width, image.Height, image.FileData, image.FileType, null, null);
        }

        private static int ToByte(float value)
        {
            return Mathf.Clamp((int)(value * 255f + 0.5f), 0, 255);
        }
    }
}
