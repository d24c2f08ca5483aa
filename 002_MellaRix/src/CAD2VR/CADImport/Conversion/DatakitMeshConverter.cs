/*
 * Converts one Datakit mesh into VirtualMeshes and groups its triangles by a string key. The key
 * is built from a colour or, for a face with its own texture, from a running texture number.
 * ConvertFromDatakit resets the per-call fields, reads an optional mesh-level texture, then walks
 * every face. AddMeshFace picks a key for each face, AddTriangle may change it per triangle, and
 * AddTriangleVertex copies a Datakit vertex into the keyed VirtualMesh the first time that key
 * sees it. All working state lives in instance fields shared by these methods, so one instance
 * serves one conversion at a time and ConvertFromDatakit must run before any helper.
 */
using CAD2VR.CADImport.Conversion.Threaded.InternalContainers;
using CAD2VR.CADImport.Textures;
using MellaRix;
using MellaRix.Data.Import;
using LorneNex;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CAD2VR.CADImport.Conversion
{
    internal class DatakitMeshConverter
    {
        /// <summary>
        /// Every vertex coordinate is multiplied by this in FetchVertex, so a coordinate of 1500
        /// becomes 1.5.
        /// </summary>
        private static float scaleFactor = 0.001f;
        /// <summary>
        /// Starting capacity for VirtualMeshes created per vertex colour or per textured face,
        /// where no triangle count is at hand.
        /// </summary>
        private const int INITIAL_CAPACITY = 65535;

        /// <summary>
        /// The mesh being converted; FetchVertex and the other per-vertex readers read from it,
        /// which is why ConvertFromDatakit sets it first.
        /// </summary>
        private IDtk_Mesh _dtkMesh;
        private bool _hasNormals;
        private bool _hasUVs;
        /// <summary>
        /// True only when a mesh-level texture was read; every colour mesh created while it is set
        /// carries that texture, and vertex colours are turned off.
        /// </summary>
        private bool _hasTexture;
        private bool _hasVertexColors;
        private bool _isBackfaceCulled;

        /// <summary>
        /// Mesh colour, used as the starting key for each face when vertex colours are on.
        /// </summary>
        private int[] _meshColor;

        private List<VirtualMesh> _vMeshes;
        /// <summary>
        /// Maps each colour code or texture key to its VirtualMesh; _vMeshes holds the same meshes
        /// in creation order, which is the order ConvertFromDatakit returns.
        /// </summary>
        private Dictionary<string, VirtualMesh> _colorVertexListMap;
        /// <summary>
        /// Maps a Datakit vertex index to its index inside the VirtualMesh of the current key;
        /// AddTriangle swaps in the map of _currentColorCode before any vertex is added.
        /// </summary>
        private Dictionary<int, int> _vertexMap;
        /// <summary>
        /// Holds one vertex map per key, so a Datakit vertex used under two keys is copied into
        /// both meshes.
        /// </summary>
        private Dictionary<string, Dictionary<int, int>> _meshVertexMaps;
        /// <summary>
        /// Key of the VirtualMesh that AddTriangleVertex and AddTriangle write into.
        /// </summary>
        private string _currentColorCode;

        private VirtualTexture _texture;
        /// <summary>
        /// Next number for a per-face texture key; ConvertFromDatakit resets it to zero for each
        /// conversion.
        /// </summary>
        private int _textureCounter;

        /// <summary>
        /// Splits one Datakit mesh into one VirtualMesh per distinct colour or per textured face. A
        /// Datakit vertex index seen before is reused only within the same VirtualMesh, so a vertex
        /// shared by faces of different VirtualMeshes is added to each of them.
        /// </summary>
        public VirtualMesh[] ConvertFromDatakit(IDtk_Mesh mesh, bool isSolid = false)
        {
            _dtkMesh = mesh;

            _hasNormals = mesh.HasNormals();
            _hasUVs = mesh.HasUVs();
            _isBackfaceCulled = isSolid;

            _hasTexture = false;
            _textureCounter = 0;

            _texture = FetchTextureInfo(mesh);

            // Vertex colours are used only when no mesh-level texture exists, so FetchTextureInfo
            // must run before this line.
            _hasVertexColors = (!_hasTexture && mesh.HasColors());

            // The RGB handle is disposed once its values are copied into an array.
            using (IDtk_RGB temp = mesh.GetMeshColor())
            {
                _meshColor = temp.GetAsArray();
            }

            int nbVertex = mesh.get_nb_vertices();
            int nbFaces = mesh.get_nb_mesh_face();

            _vMeshes = new List<VirtualMesh>(64);
            _colorVertexListMap = new Dictionary<string, VirtualMesh>(64);
            // One vertex map is kept per colour key, so a vertex index is only reused within the
            // VirtualMesh that added it.
            _vertexMap = new Dictionary<int, int>(nbVertex);
            _meshVertexMaps = new Dictionary<string, Dictionary<int, int>>(64);

            for (int i = 0; i < nbFaces; i++)
            {
                // Each face handle is disposed right after its triangles have been copied.
                using (var meshFace = mesh.get_mesh_face(i))
                {
                    AddMeshFace(meshFace);
                }
            }

            return _vMeshes.ToArray();
        }

        /// <summary>
        /// Tries to build one texture for the whole mesh. A NoTextureFoundException is the normal
        /// no-texture case and passes without logging; any other exception is logged as a warning.
        /// In both cases _hasTexture stays false and the result is null.
        /// </summary>
        private VirtualTexture FetchTextureInfo(IDtk_Mesh mesh)
        {
            VirtualTexture texture = null;
            _hasTexture = false;

            try
            {
                var textureReader = TextureReader.CreateTextureReader(mesh);
                texture = textureReader.ToVirtualTexture();
                _hasTexture = true;
            }
            catch (NoTextureFoundException)
            {
                _hasTexture = false;
            }
            catch (Exception e)
            {
                CCLogger.LogWarning(e);
                _hasTexture = false;
            }

            return texture;
        }

        /// <summary>
        /// Picks the target VirtualMesh for the face in priority order: the face's own texture, the
        /// mesh-level texture, the face colour, then the mesh colour. With vertex colours the
        /// choice is refined per triangle in AddTriangle.
        /// </summary>
        private void AddMeshFace(IDtk_mesh_face meshFace)
        {
            meshFace.explode();
            _currentColorCode = "";

            int numberOfTriangles = meshFace.get_nb_triangles();

            VirtualTexture virtualTexture = null;
            bool faceHasTexture;

            // Per-face textures are looked up only when the mesh has UVs.
            if (_hasUVs)
            {
                virtualTexture = ReadTexture(meshFace);
                faceHasTexture = virtualTexture != null;
            }
            else
            {
                faceHasTexture = false;
            }

            if (faceHasTexture)
            {
                _currentColorCode = AddVirtualMeshWithTexture(virtualTexture);
            }
            else if (_hasTexture)
            {
                // Faces of a textured mesh that have no texture of their own share one mesh keyed
                // by the colour {-1,-1,-1,-1}, whose code is "-001-001-001-001". AddVirtualMesh
                // gives that mesh the mesh-level texture when it first creates it.
                _currentColorCode = AddVirtualMesh(new int[] { -1, -1, -1, -1 }, numberOfTriangles);
            }
            else if (!_hasVertexColors)
            {
                // Each distinct face colour gets its own mesh, sized by the triangle count of the
                // first face that uses that colour.
                var faceColor = FetchMeshfaceColor(meshFace);
                _currentColorCode = AddVirtualMesh(faceColor, numberOfTriangles);
            }
            else
            {
                // Set only as a starting key; each triangle replaces it with its first vertex's
                // colour code.
                _currentColorCode = AddVirtualMesh(_meshColor, numberOfTriangles);
            }

            for (int j = 0; j < numberOfTriangles; j++)
            {
                AddTriangle(meshFace, j);
            }
        }

        /// <summary>
        /// Returns a texture for one face. It returns null when the format is not JT, or when the
        /// face info, its render info or its texture info is missing, and AddMeshFace then falls
        /// back to the mesh-level choices.
        /// </summary>
        private VirtualTexture ReadTexture(IDtk_mesh_face meshFace)
        {
            if (Singleton<ModelImportBase>.Instance.CurrentFormat != FileFormat.JT)
            {
                return null;
            }

            TextureReader reader;
            // The Datakit face queries run under the importer's global lock; only the reader is
            // created inside it, and its values are read after the lock is released.
            lock (Singleton<ModelImportBase>.Instance.GlobalLock)
            {
                using (var info = meshFace.Info())
                {
                    if (info.IsNull()) { return null; }

                    using (var renderInfo = info.GetRenderInfos())
                    {
                        if (renderInfo.IsNull()) { return null; }

                        using (var texInfo = renderInfo.GetTexture())
                        {
                            if (texInfo.IsNull()) { return null; }

                            reader = TextureReader.CreateTextureReader(texInfo);
                        }
                    }
                }
            }
            // Each call builds a new VirtualTexture, so every textured face gets its own texture
            // object and, through AddVirtualMeshWithTexture, its own mesh.
            return new VirtualTexture(
                reader.ReadWidth(),
                reader.ReadHeight(),
                reader.ReadColors(),
                reader.ReadScale(),
                reader.ReadOffset());
        }

        /// <summary>
        /// Adds triangle j of the face to the mesh of the current key, mapping each corner to an
        /// index in that mesh.
        /// </summary>
        private void AddTriangle(IDtk_mesh_face meshFace, int j)
        {
            int[] vertices = new int[3];
            if (_hasVertexColors)
            {
                // The key comes from the colour of corner 0 only, so a triangle whose corners have
                // different colours goes whole into corner 0's mesh.
                _currentColorCode = AddVirtualMesh(FetchVertexColor(meshFace.get_triangle_indices_vertex(j, 0)));
            }
            // Looks up the vertex map of this key, creating it on first use. AddTriangleVertex
            // reads _vertexMap, so this lookup must come before the corner loop.
            if (!_meshVertexMaps.TryGetValue(_currentColorCode, out _vertexMap))
            {
                _vertexMap = new Dictionary<int, int>();
                _meshVertexMaps.Add(_currentColorCode, _vertexMap);
            }
            for (int k = 0; k < 3; k++)
            {
                int triIndex = meshFace.get_triangle_indices_vertex(j, k);
                int vIndex = AddTriangleVertex(triIndex);
                vertices[k] = vIndex;
            }

            // With vertex colours, _currentColorCode holds the colour of the triangle's first
            // vertex, so the triangle goes into that vertex's mesh.
            _colorVertexListMap[_currentColorCode].AddTriangle(vertices);
        }

        /// <summary>
        /// Returns the mesh-local index of a Datakit vertex and appends the vertex to the current
        /// key's mesh the first time this key sees it. For example, triangles (5,6,7) and (6,7,8)
        /// under one key append four vertices, and the second triangle reuses the indices of 6 and
        /// 7.
        /// </summary>
        private int AddTriangleVertex(int triIndex)
        {
            if (!_vertexMap.ContainsKey(triIndex))
            {
                VertexInfo vertex = FetchVertexInfo(triIndex);

                var vIndex = _colorVertexListMap[_currentColorCode].AddVertex(vertex.Position, vertex.Normal, vertex.UV);

                _vertexMap.Add(triIndex, vIndex);
            }

            return _vertexMap[triIndex];
        }


        /// <summary>
        /// Returns the key for a colour and creates its VirtualMesh with the given capacity only on
        /// the first request for that colour. A repeated colour reuses the existing mesh and
        /// ignores the capacity, and a null colour yields the empty key without creating a mesh.
        /// </summary>
        private string AddVirtualMesh(int[] color, int capacity)
        {
            if (color == null)
            {
                return "";
            }

            string color_code = CreateColorCode(color);

            if (!_colorVertexListMap.ContainsKey(color_code))
            {
                var vMesh = new VirtualMesh(color, _isBackfaceCulled, capacity);
                if (_hasTexture)
                {
                    vMesh.SetTexture(_texture);
                }
                _colorVertexListMap.Add(color_code, vMesh);
                _vMeshes.Add(vMesh);
            }
            return color_code;
        }

        /// <summary>
        /// Works like the overload above but uses INITIAL_CAPACITY, for per-vertex colours where no
        /// triangle count is known.
        /// </summary>
        private string AddVirtualMesh(int[] color)
        {
            if (color == null)
            {
                return "";
            }

            string color_code = CreateColorCode(color);

            if (!_colorVertexListMap.ContainsKey(color_code))
            {
                var vMesh = new VirtualMesh(color, _isBackfaceCulled, INITIAL_CAPACITY);
                if (_hasTexture)
                {
                    vMesh.SetTexture(_texture);
                }
                _colorVertexListMap.Add(color_code, vMesh);
                _vMeshes.Add(vMesh);
            }
            return color_code;
        }

        /// <summary>
        /// Always creates a new mesh under a fresh key "texture0", "texture1" and so on, skipping
        /// any key already in the map, so textured faces are never merged with each other.
        /// </summary>
        private string AddVirtualMeshWithTexture(VirtualTexture texture)
        {
            string color_code;
            do
            {
                color_code = $"texture{_textureCounter++}";
            }
            while (_colorVertexListMap.ContainsKey(color_code));

            var vMesh = new VirtualMesh(new int[] { -1, -1, -1, -1 }, _isBackfaceCulled, INITIAL_CAPACITY);
            vMesh.SetTexture(texture);
            _colorVertexListMap.Add(color_code, vMesh);
            _vMeshes.Add(vMesh);

            return color_code;
        }

        private int[] FetchMeshfaceColor(IDtk_mesh_face meshFace)
        {
            int[] color;
            using (var temp = meshFace.get_face_color())
            {
                color = temp.GetAsArray();
            }
            return color;
        }

        /// <summary>
        /// Per-vertex data gathered by FetchVertexInfo; a field stays null when the mesh lacks the
        /// matching data.
        /// </summary>
        protected struct VertexInfo
        {
            public float[] Position;
            public float[] Normal;
            public float[] UV;
            public int[] Color;
        }

        /// <summary>
        /// Position is always read, while normals and UVs are read only when the mesh has them.
        /// Color is filled only when vertex colours are in use; otherwise any vertex colour that is
        /// found is only written to the Unity log.
        /// </summary>
        private VertexInfo FetchVertexInfo(int vertexIndex)
        {
            VertexInfo vertex = new VertexInfo();

            vertex.Position = FetchVertex(vertexIndex);
            if (_hasNormals)
            {
                vertex.Normal = FetchVertexNormal(vertexIndex);
            }
            
            if(_hasVertexColors)
            {
                vertex.Color = FetchVertexColor(vertexIndex);
            }
            else
            {
                var temp = FetchVertexColor(vertexIndex);
                if (temp[0] != -1)
                {
                    Debug.Log($"Vertex color found: {temp[0]}, {temp[1]}, {temp[2]}");
                }
            }

            if (_hasUVs)
            {
                vertex.UV = FetchVertexUV(vertexIndex);
            }

            return vertex;
        }

        private float[] FetchVertexUV(int vertexIndex)
        {
            return _dtkMesh.GetUV(vertexIndex);
        }

        /// <summary>
        /// Returns the vertex colour as an array, or {-1,-1,-1,-1} when GetVertexColor reports a
        /// non-zero result.
        /// </summary>
        private int[] FetchVertexColor(int vertexIndex)
        {
            int[] color = new int[] { -1, -1, -1, -1 };
            IDtk_RGB colorSet;

            if (_dtkMesh.GetVertexColor(vertexIndex, out colorSet) == 0)
            {
                color = colorSet.GetAsArray();
            }

            colorSet.Dispose();
            return color;
        }

        /// <summary>
        /// Joins the components as zero-padded three-digit numbers, so {255,0,128,255} gives
        /// "255000128255" and -1 gives "-001". Meshes whose codes are equal share one VirtualMesh.
        /// </summary>
        private string CreateColorCode(int[] color)
        {
            var colorCodeBuilder = new System.Text.StringBuilder();
            for (int i = 0; i < color.Length; i++)
            {
                colorCodeBuilder.Append(color[i].ToString("D3"));
            }

            return colorCodeBuilder.ToString();
        }

        /// <summary>
        /// Reads the normal as doubles and narrows each value to float.
        /// </summary>
        private float[] FetchVertexNormal(int vertexIndex)
        {
            using (var dirSet = _dtkMesh.GetNormal(vertexIndex))
            {
                return Array.ConvertAll(dirSet.GetValues(), x => (float)x);
            }
        }

        /// <summary>
        /// Reads x, y and z and scales each by scaleFactor.
        /// </summary>
        private float[] FetchVertex(int vertexIndex)
        {
            return new float[]
            {
                ((float)_dtkMesh.get_vertex_coordinate(vertexIndex, 0)) * scaleFactor,
                ((float)_dtkMesh.get_vertex_coordinate(vertexIndex, 1)) * scaleFactor,
                ((float)_dtkMesh.get_vertex_coordinate(vertexIndex, 2)) * scaleFactor
            };
        }
    }
}
