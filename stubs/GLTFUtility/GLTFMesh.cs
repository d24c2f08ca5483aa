// Stand-in for the Unity asset Siccity.GLTFUtility (not served by a registry): a small working replacement,
// written from the app's callers and the public glTF 2.0 spec. This file: meshes; each glTF mesh becomes one
// Unity mesh with one sub-mesh per (triangle) primitive, converted to Unity's axes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Siccity.GLTFUtility.Converters;
using Siccity.GLTFUtility.Importer;
using UnityEngine;
using UnityEngine.Rendering;

namespace Siccity.GLTFUtility
{
    /// <summary>A glTF mesh: a list of primitives.</summary>
    public class GLTFMesh
    {
        [JsonProperty("name")] public string name;
        [JsonProperty("primitives", Required = Required.Always)] public List<GLTFPrimitive> primitives;

        /// <summary>A Unity mesh and the material of each of its sub-meshes.</summary>
        public class ImportResult
        {
            public Mesh mesh;
            public Material[] materials;
        }

        /// <summary>Vertex data of one mesh, already in Unity's axes (made off the main thread).</summary>
        public class MeshData
        {
            public string name;
            public List<Vector3> vertices = new List<Vector3>();
            public List<Vector3> normals = new List<Vector3>();
            public List<Vector4> tangents = new List<Vector4>();
            public List<Vector2> uv0 = new List<Vector2>();
            public List<Vector2> uv1 = new List<Vector2>();
            public List<Color> colors = new List<Color>();
            public List<int[]> submeshes = new List<int[]>();
            public List<int?> materials = new List<int?>();
            private bool _hasNormals, _hasTangents, _hasUv0, _hasUv1, _hasColors;
            private readonly Dictionary<string, (int start, int n)> _ranges = new Dictionary<string, (int start, int n)>();

            /// <summary>Reads the triangle primitives of <paramref name="gltfMesh"/>.</summary>
            public MeshData(GLTFMesh gltfMesh, GLTFAccessor.ImportResult[] accessors)
            {
                name = gltfMesh.name;
                foreach (GLTFPrimitive primitive in gltfMesh.primitives)
                {
                    // Draco-compressed primitives are always skipped in this stub, whereas
                    // GLTFUtility decodes them when the Draco for Unity package is installed.
                    if (primitive.extensions != null && primitive.extensions["KHR_draco_mesh_compression"] != null)
                    {
                        Debug.LogWarning("GLTFUtility: Draco-compressed primitives are not supported and are skipped");
                        continue;
                    }
                    if (primitive.mode < 4 || primitive.mode > 6 || !primitive.attributes.TryGetValue("POSITION", out int position))
                    {
                        Debug.LogWarning("GLTFUtility: primitive mode " + primitive.mode + " without triangles is skipped");
                        continue;
                    }
                    AddPrimitive(primitive, accessors, position);
                }
            }

            private void AddPrimitive(GLTFPrimitive primitive, GLTFAccessor.ImportResult[] accessors, int position)
            {
                Dictionary<string, int> a = primitive.attributes;
                // Primitives reading the same accessors share their vertices.
                string key = string.Join(";", a.OrderBy(x => x.Key, System.StringComparer.Ordinal).Select(x => x.Key + "=" + x.Value));
                if (!_ranges.TryGetValue(key, out (int start, int n) range))
                {
                    range.start = vertices.Count;
                    foreach (Vector3 v in accessors[position].ReadVec3()) vertices.Add(GLTFHandedness.Position(v.x, v.y, v.z));
                    range.n = vertices.Count - range.start;
                    AddAttributes(a, accessors, range.n);
                    _ranges[key] = range;
                }
                AddTriangles(primitive, accessors, range.start, range.n);
            }

            private void AddAttributes(Dictionary<string, int> a, GLTFAccessor.ImportResult[] accessors, int n)
            {
                // Only normals, tangents, two UV sets and COLOR_0 are read here; JOINTS_0,
                // WEIGHTS_0 and morph targets are ignored, while GLTFUtility's own MeshData turns
                // them into bone weights and blend shapes.
                _hasNormals |= Fill(normals, n, a, "NORMAL", i => ConvertAll(accessors[i].ReadVec3(), v => GLTFHandedness.Position(v.x, v.y, v.z)), Vector3.zero, accessors);
                _hasTangents |= Fill(tangents, n, a, "TANGENT", i => ConvertAll(accessors[i].ReadVec4(), GLTFHandedness.Tangent), new Vector4(1, 0, 0, 1), accessors);
                _hasUv0 |= Fill(uv0, n, a, "TEXCOORD_0", i => ConvertAll(accessors[i].ReadVec2(), GLTFHandedness.UV), Vector2.zero, accessors);
                _hasUv1 |= Fill(uv1, n, a, "TEXCOORD_1", i => ConvertAll(accessors[i].ReadVec2(), GLTFHandedness.UV), Vector2.zero, accessors);
                _hasColors |= Fill(colors, n, a, "COLOR_0", i => accessors[i].ReadColor(), Color.white, accessors);
            }

            private void AddTriangles(GLTFPrimitive primitive, GLTFAccessor.ImportResult[] accessors, int start, int n)
            {
                int[] indices;
                if (primitive.indices.HasValue) indices = accessors[primitive.indices.Value].ReadInt();
                else
                {
                    indices = new int[n];
                    for (int i = 0; i < n; i++) indices[i] = i;
                }
                int[] triangles = Triangulate(indices, primitive.mode);
                for (int i = 0; i < triangles.Length; i++) triangles[i] += start;
                submeshes.Add(GLTFHandedness.FlipWinding(triangles));
                materials.Add(primitive.material);
            }

            /// <summary>Adds an attribute's values, or <paramref name="fallback"/> when the primitive lacks it
            /// (so the lists stay aligned with the vertices); true when the attribute was there.</summary>
            private static bool Fill<T>(List<T> list, int n, Dictionary<string, int> attributes, string key, System.Func<int, T[]> read, T fallback, GLTFAccessor.ImportResult[] accessors)
            {
                if (attributes.TryGetValue(key, out int index) && index < accessors.Length)
                {
                    T[] values = read(index);
                    for (int i = 0; i < n; i++) list.Add(i < values.Length ? values[i] : fallback);
                    return true;
                }
                for (int i = 0; i < n; i++) list.Add(fallback);
                return false;
            }

            private static TOut[] ConvertAll<TIn, TOut>(TIn[] values, System.Func<TIn, TOut> convert)
            {
                return System.Array.ConvertAll(values, x => convert(x));
            }

            /// <summary>Triangle lists from TRIANGLES (4), TRIANGLE_STRIP (5) or TRIANGLE_FAN (6).</summary>
            private static int[] Triangulate(int[] p, int mode)
            {
                if (mode == 4) return p;
                List<int> t = new List<int>();
                for (int i = 0; i + 2 < p.Length; i++)
                {
                    if (mode == 5) t.AddRange(i % 2 == 0 ? new[] { p[i], p[i + 1], p[i + 2] } : new[] { p[i + 1], p[i], p[i + 2] });
                    else t.AddRange(new[] { p[i + 1], p[i + 2], p[0] });
                }
                return t.ToArray();
            }

            /// <summary>Builds the Unity mesh (main thread).</summary>
            public Mesh ToMesh()
            {
                Mesh mesh = new Mesh();
                mesh.name = name ?? "mesh";
                if (vertices.Count > 65535) mesh.indexFormat = IndexFormat.UInt32;
                mesh.SetVertices(vertices);
                if (_hasNormals) mesh.SetNormals(normals);
                if (_hasTangents) mesh.SetTangents(tangents);
                if (_hasUv0) mesh.SetUVs(0, uv0);
                if (_hasUv1) mesh.SetUVs(1, uv1);
                if (_hasColors) mesh.SetColors(colors);
                mesh.subMeshCount = submeshes.Count;
                for (int i = 0; i < submeshes.Count; i++) mesh.SetTriangles(submeshes[i], i);
                if (!_hasNormals) mesh.RecalculateNormals();
                mesh.RecalculateBounds();
                return mesh;
            }
        }

        /// <summary>Reads the meshes off the main thread, then builds Unity meshes with their materials.</summary>
        public class ImportTask : ImportTask<ImportResult[]>
        {
            private readonly GLTFMaterial.ImportTask _materialTask;
            private readonly ImportSettings _importSettings;
            private MeshData[] _data;

            public ImportTask(IReadOnlyList<GLTFMesh> meshes, GLTFAccessor.ImportTask accessorTask, GLTFBufferView.ImportTask bufferViewTask, GLTFMaterial.ImportTask materialTask, ImportSettings importSettings)
                : base(accessorTask, bufferViewTask, materialTask)
            {
                _materialTask = materialTask;
                _importSettings = importSettings ?? new ImportSettings();
                task = CreateTask(() =>
                {
                    int n = meshes?.Count ?? 0;
                    _data = new MeshData[n];
                    for (int i = 0; i < n; i++) _data[i] = new MeshData(meshes[i], accessorTask.Result);
                });
            }

            public override IEnumerator OnCoroutine(System.Action<float> onProgress = null)
            {
                Result = new ImportResult[_data.Length];
                Material defaultMaterial = null;
                for (int i = 0; i < _data.Length; i++)
                {
                    MeshData data = _data[i];
                    Material[] materials = new Material[data.materials.Count];
                    for (int m = 0; m < materials.Length; m++)
                    {
                        int? index = data.materials[m];
                        Material[] imported = _materialTask.Result;
                        if (index.HasValue && imported != null && index.Value < imported.Length) materials[m] = imported[index.Value];
                        else materials[m] = defaultMaterial ?? (defaultMaterial = GLTFMaterial.CreateDefaultMaterial(_importSettings.shaderOverrides));
                    }
                    Result[i] = new ImportResult { mesh = data.ToMesh(), materials = materials };
                    onProgress?.Invoke((i + 1f) / _data.Length);
                    yield return null;
                }
                _data = null;
                IsCompleted = true;
            }
        }
    }

    /// <summary>One draw of a mesh: vertex attributes (accessor indices by name), indices, material.</summary>
    public class GLTFPrimitive
    {
        /// <summary>
        /// A name-to-accessor dictionary here, whereas GLTFUtility's GLTFPrimitive holds a typed
        /// attributes object with one field per known attribute.
        /// </summary>
        [JsonProperty("attributes", Required = Required.Always)] public Dictionary<string, int> attributes;
        [JsonProperty("indices")] public int? indices;
        [JsonProperty("material")] public int? material;
        /// <summary>0 points, 1 lines, 2 line loop, 3 line strip, 4 triangles, 5 strip, 6 fan.</summary>
        [JsonProperty("mode")] public int mode = 4;
        [JsonProperty("extensions")] public JObject extensions;
    }
}
