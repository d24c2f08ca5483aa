/*
 * Imports an OBJ file in two phases on a background thread. Load first streams the text line by
 * line into shared lists of positions, normals and texture coordinates and into groups of
 * per-material MeshBuilders. It then turns each group into components, nodes, LOD groups and
 * meshes in the SceneFactory. StartImport needs Initialize to have run, since it uses the owner
 * for coroutines and the factory for output. WatchImport waits on the Unity side for the thread to
 * end and raises the success or failure callback there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using CAD2VR.CADImport;
using CAD2VR.DataModel;
using CAD2VR.FBXImport;
using CAD2VR.Utils;
using MellaRix;
using MellaRix.Configuration;
using MellaRix.Data.Import;
using UnityEngine;

namespace CAD2VR.OBJImport
{
    /// <summary>
    /// Imports Wavefront OBJ files (with their MTL materials and diffuse textures) into the scene
    /// model on a worker thread. Unit and up axis come from the exporting tool found in the header
    /// (see <see cref="OBJUtility"/>), else from the OBJ format settings; the split mode decides
    /// whether each object/group becomes its own component (with a body part holding its node).
    /// Every material becomes its own mesh;
    /// faces are fanned into triangles, and missing normals are smoothed from the faces.
    /// </summary>
    public class OBJImporter : I3DImporter, IProgressInfo
    {
        /// <summary>
        /// Guards progress and status, which the worker thread writes while the progress handler
        /// reads them.
        /// </summary>
        private readonly object _lock = new object();
        private MonoBehaviour _owner;
        private SceneFactory _factory;
        private Thread _thread;
        private ProgressHandler _progressHandler;
        private int _progress;
        private string _status = "";
        /// <summary>
        /// Volatile because the main thread sets it while the worker polls it once per line.
        /// </summary>
        private volatile bool _aborted;
        /// <summary>
        /// Written only by the worker; WatchImport reads it only after the thread has ended.
        /// </summary>
        private Exception _exception;

        public Action<I3DImporter, ISceneReader> ImportSuccessful { get; set; }
        public Action<I3DImporter, Exception> ImportFailed { get; set; }

        public int CurrentProgress { get { lock (_lock) return _progress; } private set { lock (_lock) _progress = value; } }
        public int MaximumProgress => 100;
        public string ProgressStatus { get { lock (_lock) return _status; } private set { lock (_lock) _status = value; } }

        public void Initialize(MonoBehaviour owner)
        {
            _owner = owner;
            _factory = Singleton<DataManager>.Instance.GetFactory();
        }

        public void StartImport(string path)
        {
            // Resetting these lets one importer run several imports in a row.
            _aborted = false;
            _exception = null;
            _progressHandler = new ProgressHandler(this, Singleton<ModelImportBase>.Instance.UpdateProgress);
            _progressHandler.Start();
            _owner.StartCoroutine(_progressHandler.UpdateProgress());
            // The format settings are read on the calling thread and passed into the worker.
            var config = ConfigManager.Instance.Import.Format(FileFormat.FormatID.OBJ);
            _thread = new Thread(() => Run(path, config)) { IsBackground = true, Name = "OBJImport" };
            _thread.Start();
            _owner.StartCoroutine(WatchImport());
        }

        /// <summary>Stops the reading at the next line; no result is reported.</summary>
        public void Abort()
        {
            // Only the reading loop checks the flag, so an abort during mesh building lets Load
            // finish; WatchImport still reports nothing.
            _aborted = true;
        }

        private void Run(string path, FormatConfig config)
        {
            try
            {
                Load(path, config);
            }
            catch (Exception e)
            {
                // Caught here so the background thread doesn't die with the error; the exception
                // is reported on the main thread instead.
                _exception = e;
            }
        }

        private IEnumerator WatchImport()
        {
            // Polls once per frame until Load has returned or thrown.
            while (_thread.IsAlive)
                yield return null;
            _progressHandler.Stop();
            // An abort wins over a captured exception, so neither callback runs.
            if (_aborted)
                yield break;
            if (_exception != null)
                ImportFailed?.Invoke(this, _exception);
            else
                ImportSuccessful?.Invoke(this, _factory);
        }

        /// <summary>The faces of one material in one group, with their vertices made unique.</summary>
        private class MeshBuilder
        {
            /// <summary>
            /// Vertices, Normals and UVs are parallel lists indexed by builder vertex. Lookup maps
            /// each (position, uv, normal) index triple to the vertex already made for it, so
            /// repeated corners share one vertex.
            /// </summary>
            public readonly List<float[]> Vertices = new List<float[]>();
            /// <summary>
            /// Holds unnormalised sums of face normals for corners without an explicit normal;
            /// AddMesh normalises them.
            /// </summary>
            public readonly List<Vector3> Normals = new List<Vector3>();
            public readonly List<float[]> UVs = new List<float[]>();
            public readonly List<int> Triangles = new List<int>();
            public readonly Dictionary<(int, int, int), int> Lookup = new Dictionary<(int, int, int), int>();
            /// <summary>
            /// Becomes false once any corner lacks a texture coordinate, and then the whole mesh is
            /// built without UVs.
            /// </summary>
            public bool HasUV = true;
        }

        /// <summary>An object or group of the file: its meshes by material name.</summary>
        private class Group
        {
            public string Name;
            public readonly Dictionary<string, MeshBuilder> Meshes = new Dictionary<string, MeshBuilder>();
        }

        /// <summary>A material of the MTL file.</summary>
        private class ObjMaterial
        {
            /// <summary>
            /// RGBA in 0..255, opaque grey until Kd or d/Tr change it.
            /// </summary>
            public int[] Color = { 204, 204, 204, 255 };
            public string DiffuseMap;
            public ImageLoader.Texture Texture;
            /// <summary>
            /// -2 means not loaded yet, -1 means no texture or a failed load, and any other value
            /// is the factory texture id; the value is shared by every mesh using the material.
            /// </summary>
            public int TextureId = -2;
        }

        private void Load(string path, FormatConfig config)
        {
            var software = OBJUtility.ThirdPartySoftware.Detect(path);
            var settings = software.DetectImportSettings();
            // A unit detected from the exporting tool wins; Unknown falls back to the configured
            // unit.
            var unit = settings.FileUnit == Unit.Unknown ? config.Unit : settings.FileUnit.ConvertToScaleUnit();
            var splitByObject = config.SplitMode == SplitMode.Object;
            // Base folder for mtllib files and relative texture paths.
            var folder = Path.GetDirectoryName(Path.GetFullPath(path)) ?? "";

            var positions = new List<float[]>();
            var normals = new List<Vector3>();
            var uvs = new List<float[]>();
            var materials = new Dictionary<string, ObjMaterial>();
            var groups = new List<Group>();
            // Takes faces that come before any o/g line, and every face when splitting by object
            // is off.
            var current = new Group { Name = Path.GetFileNameWithoutExtension(path) };
            groups.Add(current);
            // Faces before any usemtl go under the key "", which has no MTL entry, so they get the
            // default grey.
            var material = "";

            ProgressStatus = "Reading file from disk...";
            using (var stream = File.OpenRead(path))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                var buffer = new CharWordReader(reader, 1 << 16);
                var lines = 0;
                while (!buffer.endReached && !_aborted)
                {
                    buffer.SkipWhitespaces();
                    if (buffer.endReached)
                        break;
                    buffer.ReadUntilNewLine();
                    var line = buffer.GetMinString();
                    // Progress is updated only every 4096 lines to keep lock traffic low; reading
                    // is scaled into 0..80, leaving 80..100 for mesh building.
                    if (++lines % 4096 == 0)
                        CurrentProgress = (int)(buffer.Progress * 80f);
                    if (line.Length == 0 || line[0] == '#')
                        continue;

                    // Only the first space separates keyword and rest; a line without a space has
                    // the whole line as keyword and an empty rest.
                    var space = line.IndexOf(' ');
                    var keyword = space < 0 ? line : line.Substring(0, space);
                    var rest = space < 0 ? "" : line.Substring(space + 1);
                    switch (keyword)
                    {
                        case "v":
                            positions.Add(Floats(rest, 3));
                            break;
                        case "vn":
                            var n = Floats(rest, 3);
                            normals.Add(new Vector3(n[0], n[1], n[2]));
                            break;
                        case "vt":
                            uvs.Add(Floats(rest, 2));
                            break;
                        case "o":
                        case "g":
                            // Without splitting, o/g lines are ignored and every face stays in the
                            // initial group.
                            if (splitByObject)
                            {
                                // Unnamed groups are numbered by the current count, e.g. "Group 1"
                                // when only the initial group exists.
                                var name = rest.Length > 0 ? rest : "Group " + groups.Count;
                                // A group that has no faces yet is renamed and reused rather than
                                // replaced, e.g. "o Box" then "g Side" before any face gives one
                                // group named "Side".
                                current = current.Meshes.Count == 0 && groups.Count > 0 ? current : new Group();
                                current.Name = name;
                                // Skips the add when the reused group is already in the list.
                                if (!groups.Contains(current))
                                    groups.Add(current);
                            }
                            break;
                        case "usemtl":
                            material = rest;
                            break;
                        case "mtllib":
                            // The library path is resolved against the OBJ file's folder; a later
                            // material of the same name replaces an earlier one.
                            ReadMaterials(Path.Combine(folder, rest), materials);
                            break;
                        case "f":
                            AddFace(rest, current, material, positions, normals, uvs);
                            break;
                    }
                }
            }
            // An aborted read creates nothing in the factory.
            if (_aborted)
                return;

            CurrentProgress = 80;
            ProgressStatus = "Creating Mesh";
            var fileName = Path.GetFileName(path);
            var treeId = _factory.AddAssemblyTree(fileName, software.GetDefaultRotation(), unit);
            var rootId = AddComponent(fileName, treeId);
            // Decides whether textured meshes keep the material color as a tint (see AddMesh).
            var coloring = software.GetAdditionalColoringTexture();
            var built = 0;
            foreach (var group in groups)
            {
                // Groups with no faces, such as an initial group followed at once by "o", produce
                // no components.
                if (group.Meshes.Count == 0)
                    continue;
                // Split groups each get their own component under the file's root component;
                // otherwise all body parts sit directly under the root.
                var componentId = splitByObject ? AddComponent(group.Name, rootId) : rootId;
                var bodyId = _factory.AddComponent(group.Name, ComponentType.Part, true, componentId);
                var nodeId = _factory.AddNode(group.Name, new[] { bodyId });
                // One node and LOD group per group; each material in it adds one mesh to that LOD
                // group.
                var lodGroupId = _factory.AddLODGroup(nodeId);
                foreach (var entry in group.Meshes)
                    AddMesh(entry.Value, materials.TryGetValue(entry.Key, out var m) ? m : null, folder, coloring, lodGroupId);
                // Integer arithmetic with multiplication first: with 3 groups, after the second is
                // built 80 + 40 / 3 = 93.
                CurrentProgress = 80 + 20 * ++built / groups.Count;
            }
            // Skipped empty groups don't advance built, so 100 is set explicitly.
            CurrentProgress = 100;
        }

        private int AddComponent(string name, int parentId)
        {
            // Identity transform: zero position, quaternion (0, 0, 0, 1) and unit scale.
            return _factory.AddComponent(name, new float[3], new float[] { 0, 0, 0, 1 }, new float[] { 1, 1, 1 }, new[] { -1, -1, -1, -1 }, 0, true, parentId);
        }

        /// <summary>Adds a face "v/vt/vn ..." (indices from 1, negative ones count from the end).</summary>
        private static void AddFace(string text, Group group, string material, List<float[]> positions, List<Vector3> normals, List<float[]> uvs)
        {
            // Fewer than three corners make no polygon, so the line is ignored.
            var corners = text.Split(' ');
            if (corners.Length < 3)
                return;
            if (!group.Meshes.TryGetValue(material, out var mesh))
            {
                mesh = new MeshBuilder();
                group.Meshes.Add(material, mesh);
            }

            // indices, facePoints and keys are filled corner by corner, with count as the shared
            // position.
            var indices = new int[corners.Length];
            var count = 0;
            var facePoints = new Vector3[corners.Length];
            var keys = new (int v, int t, int n)[corners.Length];
            foreach (var corner in corners)
            {
                var parts = corner.Split('/');
                var v = Index(parts[0], positions.Count);
                // A corner whose position index fails to parse or is out of range drops the whole
                // face; nothing has been added to the mesh by then.
                if (v < 0)
                    return;
                // An empty or out-of-range texture or normal index (as in "v//vn") becomes -1,
                // meaning absent.
                var t = parts.Length > 1 ? Index(parts[1], uvs.Count) : -1;
                var n = parts.Length > 2 ? Index(parts[2], normals.Count) : -1;
                keys[count] = (v, t, n);
                facePoints[count] = new Vector3(positions[v][0], positions[v][1], positions[v][2]);
                count++;
            }

            var faceNormal = Vector3.zero;
            for (var i = 0; i < count; i++)
                faceNormal += Vector3.Cross(facePoints[i], facePoints[(i + 1) % count]);

            for (var i = 0; i < count; i++)
            {
                var key = keys[i];
                // The whole triple is the key, so a position with different UVs or normals gets
                // separate vertices.
                if (!mesh.Lookup.TryGetValue(key, out var index))
                {
                    index = mesh.Vertices.Count;
                    mesh.Lookup.Add(key, index);
                    mesh.Vertices.Add(positions[key.v]);
                    mesh.Normals.Add(key.n >= 0 ? normals[key.n] : Vector3.zero);
                    mesh.UVs.Add(key.t >= 0 ? uvs[key.t] : new float[2]);
                    mesh.HasUV &= key.t >= 0;
                }
                // Only corners without a given normal accumulate the face normal, also when the
                // vertex already exists; a vertex shared by several faces thus sums their normals,
                // which smooths the shading.
                if (key.n < 0)
                    mesh.Normals[index] += faceNormal;
                indices[i] = index;
            }

            // Fan triangulation: corners 0,1,2,3 give (0,1,2) and (0,2,3), count − 2 triangles in
            // all; the result is correct only for convex polygons.
            for (var i = 1; i + 1 < count; i++)
            {
                mesh.Triangles.Add(indices[0]);
                mesh.Triangles.Add(indices[i]);
                mesh.Triangles.Add(indices[i + 1]);
            }
        }

        private void AddMesh(MeshBuilder mesh, ObjMaterial material, string folder, bool coloring, int lodGroupId)
        {
            // Drops builders with no triangles, e.g. a builder created for a face that was later
            // rejected.
            if (mesh.Triangles.Count == 0)
                return;
            var textureId = -1;
            // A texture is used only when every corner of the mesh has UVs.
            if (material != null && mesh.HasUV && material.DiffuseMap != null)
            {
                if (material.TextureId == -2)
                {
                    // The texture is loaded once, for the first mesh that needs it; a missing or
                    // unreadable file caches -1 and is not tried again.
                    var file = Path.IsPathRooted(material.DiffuseMap) ? material.DiffuseMap : Path.Combine(folder, material.DiffuseMap);
                    material.Texture = File.Exists(file) ? ImageLoader.Load(file) : null;
                    material.TextureId = material.Texture == null ? -1
                        : _factory.AddTexture(material.Texture.Width, material.Texture.Height, material.Texture.FileData, material.Texture.FileType, null, null);
                }
                textureId = material.TextureId;
            }

            var color = material?.Color ?? new[] { 204, 204, 204, 255 };
            // Without extra coloring, a textured mesh is set to white so the texture shows
            // untinted, while the material's alpha is kept.
            if (textureId >= 0 && !coloring)
                color = new[] { 255, 255, 255, color[3] };
            var normals = new float[mesh.Normals.Count][];
            for (var i = 0; i < normals.Length; i++)
            {
                // Unity's normalized returns a zero vector for zero length, so a corner whose face
                // normals cancel out keeps a zero normal.
                var n = mesh.Normals[i].normalized;
                normals[i] = new[] { n.x, n.y, n.z };
            }
            // UVs are passed as null when any corner of the mesh lacked them.
            _factory.AddMesh(mesh.Vertices.ToArray(), mesh.Triangles.ToArray(), normals, mesh.HasUV ? mesh.UVs.ToArray() : null, color, textureId, true, lodGroupId);
        }

        /// <summary>Reads newmtl, Kd, d/Tr and map_Kd of an MTL file (a missing file is skipped).</summary>
        private static void ReadMaterials(string path, Dictionary<string, ObjMaterial> materials)
        {
            if (!File.Exists(path))
            {
                Debug.LogWarning("OBJ material library not found: " + path);
                return;
            }
            ObjMaterial current = null;
            foreach (var raw in File.ReadAllLines(path))
            {
                // Tabs are turned into spaces so tab-separated keywords split like space-separated
                // ones.
                var line = raw.Trim().Replace('\t', ' ');
                var space = line.IndexOf(' ');
                if (space < 0)
                    continue;
                var keyword = line.Substring(0, space);
                var rest = line.Substring(space + 1).Trim();
                switch (keyword)
                {
                    case "newmtl":
                        current = new ObjMaterial();
                        materials[rest] = current;
                        break;
                    case "Kd" when current != null:
                        var kd = Floats(rest, 3);
                        // Kd keeps the alpha already set by d or Tr; e.g. 0.8 gives (int)(204 +
                        // 0.5) = 204.
                        current.Color = new[] { ToByte(kd[0]), ToByte(kd[1]), ToByte(kd[2]), current.Color[3] };
                        break;
                    case "d" when current != null:
                        current.Color[3] = ToByte(Floats(rest, 1)[0]);
                        break;
                    case "Tr" when current != null:
                        // Tr is transparency, so it is inverted: Tr 0.25 gives opacity 0.75, which
                        // is 191.
                        current.Color[3] = ToByte(1f - Floats(rest, 1)[0]);
                        break;
                    case "map_Kd" when current != null:
                        // Options such as "-s 1 1 1" come first; the file name is last.
                        var parts = rest.Split(' ');
                        current.DiffuseMap = parts[parts.Length - 1];
                        break;
                }
            }
        }

        private static int Index(string text, int count)
        {
            // OBJ indices start at 1, so 0 and unparsable text are invalid.
            if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var index) || index == 0)
                return -1;
            // A negative index counts back from the last element read so far: with count 10, -1
            // gives 9; a positive 3 gives 2.
            index = index < 0 ? count + index : index - 1;
            return index >= 0 && index < count ? index : -1;
        }

        private static float[] Floats(string text, int count)
        {
            var result = new float[count];
            var parts = text.Split(' ');
            // Fields that are missing or fail to parse stay 0; the invariant culture makes '.' the
            // decimal point whatever the system locale.
            for (var i = 0; i < count && i < parts.Length; i++)
                float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out result[i]);
            return result;
        }

        private static int ToByte(float value)
        {
            // Scales 0..1 to 0..255 rounding to nearest, and clamps out-of-range values.
            return Mathf.Clamp((int)(value * 255f + 0.5f), 0, 255);
        }
    }
}
