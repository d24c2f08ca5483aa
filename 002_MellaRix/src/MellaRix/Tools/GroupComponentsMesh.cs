/*
 * Builds one new component whose meshes combine all meshes of the given components, expressed in
 * the frame of a parent component. CombiningAllMesh turns every submesh into a standalone,
 * unindexed mesh whose vertices and normals are re-expressed relative to the parent and mirrored
 * on X. Textured submeshes stay separate and have their texture exported to PNG, while untextured
 * ones are merged per material colour. CreateObjectComponent then records these in the scene
 * factory and creates their Unity objects. All fields hold per-call state that each
 * GroupComponents call overwrites.
 */
using CAD2VR;
using CAD2VR.CADImport;
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data.Modifications;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.LayerManagement;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace MellaRix.Tools
{
    public class GroupComponentsMesh : MonoBehaviour
    {
        /// <summary>
        /// Set by GetPath. Because TryExportTexture calls GetPath every time, each exported texture
        /// gets a newly created folder.
        /// </summary>
        private string _path;
        /// <summary>
        /// Maps PNG bytes already written to their file path. CompareByteArray matches keys by
        /// content, since a byte[] key only matches the same array instance. GetPath replaces the
        /// dictionary with an empty one.
        /// </summary>
        private Dictionary<byte[], string> _textureContainer = new Dictionary<byte[], string>();
        private List<ComponentContainer> _components;
        private SceneFactory _factory;
        private ComponentScript _component;
        /// <summary>
        /// Next suffix GetName tries. CreatingNameComponent resets it to 0 before each search.
        /// </summary>
        private int _nameCount = 0;

        /// <summary>
        /// _components and _factory are set here and read by the private steps, so those steps only
        /// work inside this call. Once the component exists, AddLinksWithParent adds its renderers
        /// and colliders to its ancestor components.
        /// </summary>
        public ComponentScript GroupComponents(ComponentScript componentParent, List<ComponentContainer> components)
        {
            _components = components;
            _factory = DataManager.Instance.GetFactory();

            List<MeshContainer> face = CombiningAllMesh(componentParent);

            // CombiningAllMesh returns an empty list, never null, when no component has a submesh
            // paired with a material. With no geometry there is nothing to build.
            if (face == null || face.Count <= 0)
            {
                throw new System.NullReferenceException("No Mesh elements found");
            }

            string nameComponent = CreatingNameComponent(componentParent);
            ComponentScript component = CreateObjectComponent(nameComponent, face, componentParent);

            ComponentUtility.Instance.AddLinksWithParent(component);

            return component;
        }

        /// <summary>
        /// A single component gives "Group " plus its name. Several components give "Group Multiple
        /// Component " plus the smallest counter from 0 that no direct child component of the
        /// parent already uses as its full name. For example, children named with suffixes 0 and 1
        /// lead to suffix 2.
        /// </summary>
        private string CreatingNameComponent(ComponentScript newComponentParent)
        {
            _nameCount = 0;
            string name = "Group ";

            if (_components.Count == 1)
            {
                return $"{name}{_components[0].Target.name}";
            }

            name += "Multiple Component ";

            List<string> names = new List<string>();
            foreach (Transform child in newComponentParent.transform)
            {
                ComponentScript component = child.GetComponent<ComponentScript>();
                if (component != null)
                {
                    names.Add(component.name);
                }
            }

            return GetName(names, name);
        }

        /// <summary>
        /// Recurses once per taken name, with _nameCount carrying the counter between calls.
        /// </summary>
        private string GetName(List<string> names, string name)
        {
            string countName = name + _nameCount;
            _nameCount += 1;

            if (names.Contains(countName))
            {
                return GetName(names, name);
            }

            return countName;
        }

        /// <summary>
        /// When the parent is an assembly tree that already has children, a new assembly tree
        /// copying its transform becomes the parent, and that tree is returned. Otherwise the new
        /// top component is returned.
        /// </summary>
        private ComponentScript CreateObjectComponent(string componentName, List<MeshContainer> face, ComponentScript componentParent)
        {
            ComponentScript returnComponent = null;

            if (componentParent is AssemblyTreeScript && componentParent.transform.childCount > 0)
            {
                componentParent = CreatingAssemblyTreeScript(componentName, componentParent);
                returnComponent = componentParent;
            }

            // Factory records are chained: a component under the parent, a sub-component under
            // that, a node naming the sub-component, and an LOD group for the node. Every mesh
            // below goes into that LOD group.
            int assemblyID = _factory.AddComponent(componentName, 0, true, componentParent.AssemblyID);

            int subComponentID = _factory.AddComponent(componentName, 1, true, assemblyID);
            int nodeID = _factory.AddNode(componentName, new[] { subComponentID });
            int lodID = _factory.AddLODGroup(nodeID);

            foreach (MeshContainer mesh in face)
            {
                // Vertices, normals and UVs are flattened element by element into the float arrays
                // AddMesh takes. A mesh without UVs gives an empty UV array.
                List<float[]> vertexFloat = new List<float[]>();

                foreach (Vector3 vertex in mesh.Mesh.vertices)
                {
                    vertexFloat.Add(new float[] { vertex.x, vertex.y, vertex.z });
                }

                int[] faces = mesh.Mesh.triangles;

                List<float[]> normalFloat = new List<float[]>();
                foreach (Vector3 normal in mesh.Mesh.normals)
                {
                    normalFloat.Add(new float[] { normal.x, normal.y, normal.z });
                }

                List<float[]> uvFloat = new List<float[]>();
                foreach (Vector2 uv in mesh.Mesh.uv)
                {
                    uvFloat.Add(new float[] { uv.x, uv.y });
                }

                Color meshColor = mesh.Material.color;
                // Colour channels go from 0–1 floats to 0–255 ints by truncation. For example, r =
                // 0.5 gives 127.
                int[] color = new[] { (int)(meshColor.r * 255.0f), (int)(meshColor.g * 255.0f), (int)(meshColor.b * 255.0f), (int)(meshColor.a * 255.0f) };

                // Stays 0 when the container has no texture, including when LoadTexture returned
                // null.
                int textureID = 0;

                if (mesh.MaterialTexture != null)
                {
                    textureID = _factory.AddTexture(mesh.MaterialTexture.Width, mesh.MaterialTexture.Height, mesh.MaterialTexture.Data,
                        mesh.MaterialTexture.FileType, mesh.MaterialTexture.Scale, mesh.MaterialTexture.Offset);
                }

                _factory.AddMesh(vertexFloat.ToArray(), faces, normalFloat.ToArray(),
                                    uvFloat.ToArray(), color, textureID, false, lodID);
            }

            // Unity objects are created only after all factory records exist: first the component
            // under the parent, then the sub-component under it. The layer manager then registers
            // the whole new hierarchy.
            _component = CreatingComponentScript(assemblyID, componentParent.AssemblyID);

            CreatingComponentScript(subComponentID, _component.AssemblyID);

            LayerManager.Instance.AddObjectRecursive(_component.gameObject);

            if (returnComponent == null)
            {
                returnComponent = _component;
            }

            return returnComponent;
        }

        /// <summary>
        /// Looks both IDs up in the data reader, has UnityObjectManager create the child object
        /// under the parent, and returns that object's ComponentScript.
        /// </summary>
        private ComponentScript CreatingComponentScript(int cildID, int parentID)
        {
            IData childData = DataManager.Instance.GetReader().GetById(cildID);
            IData parentData = DataManager.Instance.GetReader().GetById(parentID);

            return UnityObjectManager.Instance.CreateObject(childData, parentData).GetComponent<ComponentScript>();
        }

        /// <summary>
        /// Creates an assembly tree named "No Name" directly under the scene. Its data-model
        /// transformation uses the parent's position converted, with X negated and every axis
        /// divided by 1000: a converted position of (2000, 500, 0) becomes (-2, 0.5, 0). It also
        /// uses the parent's converted rotation and scale.
        /// </summary>
        private ComponentScript CreatingAssemblyTreeScript(string nameComponent, ComponentScript parent)
        {
            InternalTransformation parentTransformation = parent.GetTransformation();

            float[] position = UnityConverter.ConvertPosition(parentTransformation.GetPosition(), true);
            float[] convertPosition = new[] { position[0] * -1f / 1000f, position[1] / 1000f, position[2] / 1000f };

            float[] rotation = UnityConverter.ConvertRotation(parentTransformation.GetRotation(), true);
            float[] convertScale = UnityConverter.ConvertScale(parentTransformation.GetScale());
            ScaleUnit unit = IOUtility.ConvertToUnit(convertScale);

            int assemblyTreeID = DataManager.Instance.GetFactory().AddAssemblyTree("No Name", rotation, unit);
            IData assemblyData = DataManager.Instance.GetReader().GetById(assemblyTreeID);

            IData sceneData = DataManager.Instance.GetReader().GetScene();

            ComponentScript assemblyTree = UnityObjectManager.Instance.CreateObject(assemblyData, sceneData).GetComponent<ComponentScript>();

            assemblyTree.SetTransformation(convertPosition, rotation, convertScale);

            // The Unity transform then takes the parent's local values directly, separately from
            // SetTransformation.
            assemblyTree.transform.localPosition = parent.transform.localPosition;
            assemblyTree.transform.localRotation = parent.transform.localRotation;
            assemblyTree.transform.localScale = parent.transform.localScale;

            return assemblyTree;
        }

        /// <summary>
        /// Walks every mesh filter under every component, inactive ones included. Each submesh, up
        /// to the material count, becomes a standalone mesh built from vertices and normals already
        /// converted into the parent's frame. Submeshes whose material has a main texture each get
        /// their own container with an exported texture. The others are grouped by material colour
        /// so that CreatingFace merges each group into one mesh.
        /// </summary>
        private List<MeshContainer> CombiningAllMesh(ComponentScript parent)
        {
            Dictionary<Color, MeshContainer> combineMesh = new Dictionary<Color, MeshContainer>();
            List<MeshContainer> combineMeshTexture = new List<MeshContainer>();

            foreach (ComponentContainer componentContainer in _components)
            {
                foreach (MeshFilter meshFilter in componentContainer.Target.GetComponentsInChildren<MeshFilter>(true))
                {
                    Material[] materials = meshFilter.GetComponent<MeshRenderer>().materials;

                    Mesh mesh = meshFilter.mesh;
                    bool isUVs = mesh.uv.Length != 0;

                    List<Vector3> _vertices = GetMeshVertices(meshFilter, mesh, parent);
                    List<Vector3> _normals = GetMeshNormals(meshFilter, mesh, parent);

                    Vector3[] vertice = _vertices.ToArray();
                    Vector3[] normal = _normals.ToArray();
                    Vector2[] uv = isUVs ? mesh.uv : null;

                    int subMeshCount = meshFilter.sharedMesh.subMeshCount;

                    // Submeshes beyond the material count are dropped so materials[j] stays in
                    // range.
                    if (materials.Length < subMeshCount)
                    {
                        subMeshCount = materials.Length;
                    }

                    for (int j = 0; j < subMeshCount; j++)
                    {
                        int[] triangles = mesh.GetTriangles(j);
                        Mesh newSubMesh = CreateSingleMesh(triangles, vertice, normal, uv, isUVs);

                        // Identity transform, because the vertices were already moved into the
                        // parent's frame.
                        CombineInstance combineInstance = new CombineInstance()
                        {
                            transform = Matrix4x4.identity,
                            mesh = newSubMesh
                        };

                        if (materials[j].mainTexture != null)
                        {
                            MeshContainer container = new MeshContainer()
                            {
                                MaterialTexture = CreatingTexture("_MainTex", materials[j]),
                                Mesh = newSubMesh,
                                Material = materials[j],
                            };
                            container.CombineMesh.Add(combineInstance);
                            combineMeshTexture.Add(container);
                        }
                        else
                        {
                            // Colour is the key, so untextured submeshes with equal colours share
                            // one merged mesh and keep the first material seen for that colour.
                            if (!combineMesh.ContainsKey(materials[j].color))
                            {
                                MeshContainer container = new MeshContainer
                                {
                                    Material = materials[j]
                                };
                                combineMesh.Add(materials[j].color, container);
                            }

                            combineMesh[materials[j].color].CombineMesh.Add(combineInstance);
                        }
                    }
                }
            }

            return CreatingFace(combineMesh, combineMeshTexture);
        }

        /// <summary>
        /// Inverse of the world rotation as x, y, z, w floats for the float-array
        /// RotateAroundPoint. Multiplying by identity leaves it unchanged.
        /// </summary>
        private float[] GetInverseParentRotation(Transform transform)
        {
            Quaternion inverse = Quaternion.identity * Quaternion.Inverse(transform.rotation);
            return new[] { inverse.x, inverse.y, inverse.z, inverse.w };
        }

        /// <summary>
        /// Re-expresses each local vertex relative to the group parent, using the nearest
        /// ComponentScript at or above the mesh filter as its owner. Each vertex is scaled by the
        /// owner's lossy scale over the parent's and rotated by the owner's world rotation. It is
        /// then shifted by their world offset divided by the parent's lossy scale, rotated by the
        /// inverse parent rotation and mirrored on X. With identity rotations, owner scale 2,
        /// parent scale 1 and offset (1,0,0), the vertex (1,0,0) becomes (2,0,0), then (3,0,0),
        /// then (-3,0,0).
        /// </summary>
        private List<Vector3> GetMeshVertices(MeshFilter meshFilter, Mesh mesh, ComponentScript parent)
        {
            List<Vector3> _vertices = new List<Vector3>();
            List<Vector3> meshVertex = new List<Vector3>();

            Transform parentMesh = meshFilter.GetComponentInParent<ComponentScript>(true).transform;

            mesh.GetVertices(meshVertex);

            Transform transformParent = parent.transform;
            float[] inverseRotation = GetInverseParentRotation(transformParent);
            float distanceOffsetX = parentMesh.position.x - transformParent.position.x;
            float distanceOffsetY = parentMesh.position.y - transformParent.position.y;
            float distanceOffsetZ = parentMesh.position.z - transformParent.position.z;
            float[] rotationOffset = new[] { parentMesh.rotation.x, parentMesh.rotation.y, parentMesh.rotation.z, parentMesh.rotation.w };
            float calcScaleX = parentMesh.lossyScale.x / transformParent.lossyScale.x;
            float calcScaleY = parentMesh.lossyScale.y / transformParent.lossyScale.y;
            float calcScaleZ = parentMesh.lossyScale.z / transformParent.lossyScale.z;
            float offsetX = distanceOffsetX / transformParent.lossyScale.x;
            float offsetY = distanceOffsetY / transformParent.lossyScale.y;
            float offsetZ = distanceOffsetZ / transformParent.lossyScale.z;

            foreach (Vector3 vertex in meshVertex)
            {
                float[] vertices = new[] { vertex.x, vertex.y, vertex.z };

                vertices[0] *= calcScaleX;
                vertices[1] *= calcScaleY;
                vertices[2] *= calcScaleZ;

                vertices = RotateAroundPoint(vertices, new float[3], rotationOffset);

                vertices[0] += offsetX;
                vertices[1] += offsetY;
                vertices[2] += offsetZ;

                vertices = RotateAroundPoint(vertices, new float[3], inverseRotation);

                // The X mirror matches the one GetMeshNormals applies, and CreateSingleMesh
                // reverses winding to compensate.
                _vertices.Add(new Vector3(-vertices[0], vertices[1], vertices[2]));
            }

            return _vertices;
        }

        /// <summary>
        /// Applies the same rotations as GetMeshVertices, with no offset, and the same X mirror.
        /// </summary>
        private List<Vector3> GetMeshNormals(MeshFilter meshFilter, Mesh mesh, ComponentScript parent)
        {
            List<Vector3> _normals = new List<Vector3>();
            List<Vector3> meshNormal = new List<Vector3>();

            Transform transformChildren = meshFilter.GetComponentInParent<ComponentScript>(true).transform;
            Transform transformParent = parent.transform;
            Quaternion inverseRotation = Quaternion.identity * Quaternion.Inverse(transformParent.rotation);

            mesh.GetNormals(meshNormal);
            foreach (Vector3 n in meshNormal)
            {
                Vector3 normal = n;

                // Normals are scaled by the inverse of the scale and normalised before rotating.
                Vector3 childScale = transformChildren.lossyScale;
                normal = MultiplyVec3s(normal, new Vector3(1f / childScale.x, 1f / childScale.y, 1f / childScale.z)).normalized;
                normal = RotateAroundPoint(normal, Vector3.zero, transformChildren.rotation);
                normal = RotateAroundPoint(normal, Vector3.zero, inverseRotation);

                normal.x *= -1;

                _normals.Add(normal);
            }

            return _normals;
        }

        /// <summary>
        /// Unrolls the indexed triangle list so each triangle corner gets its own vertex, normal
        /// and UV. Twelve indices give twelve vertices, indexed 0–11. Vertices no triangle
        /// references are dropped.
        /// </summary>
        private Mesh CreateSingleMesh(int[] triangles, Vector3[] subVertex, Vector3[] subNormals, Vector2[] subUVs, bool isUVs)
        {
            Mesh subMesh = new Mesh();

            Vector3[] newVertices = new Vector3[triangles.Length];
            Vector3[] newNormals = new Vector3[triangles.Length];
            Vector2[] newUVs = isUVs ? new Vector2[triangles.Length] : null;

            List<int> newTriangles = new List<int>();

            for (int i = 0; i < triangles.Length; i += 3)
            {
                int index1 = triangles[i];
                int index2 = triangles[i + 1];
                int index3 = triangles[i + 2];

                newVertices[i] = subVertex[index1];
                newVertices[i + 1] = subVertex[index2];
                newVertices[i + 2] = subVertex[index3];

                newNormals[i] = subNormals[index1];
                newNormals[i + 1] = subNormals[index2];
                newNormals[i + 2] = subNormals[index3];

                if (isUVs)
                {
                    newUVs[i] = subUVs[index1];
                    newUVs[i + 1] = subUVs[index2];
                    newUVs[i + 2] = subUVs[index3];
                }

                // Reversing each triangle's index order undoes the winding flip caused by
                // mirroring X, so faces keep pointing the same way.
                newTriangles.Add(i + 2);
                newTriangles.Add(i + 1);
                newTriangles.Add(i);
            }

            // 32-bit indices, because the unrolled vertex count can pass the 65,535 limit of
            // Unity's default 16-bit format.
            subMesh.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;
            subMesh.SetVertices(newVertices);
            subMesh.SetNormals(newNormals);
            if (isUVs)
            {
                subMesh.SetUVs(0, newUVs);
            }

            subMesh.SetTriangles(newTriangles, 0, true);

            return subMesh;
        }

        /// <summary>
        /// TryExportTexture returns the string "false" instead of a path when the property is
        /// missing or isn't a Texture2D. LoadTexture returns null whenever no file exists at the
        /// path it gets.
        /// </summary>
        private TextureContainer CreatingTexture(string mainTex, Material material)
        {
            string texturePath = TryExportTexture(mainTex, material.name, material);
            return LoadTexture(texturePath);
        }

        /// <summary>
        /// Only .png files get their bytes stored, tagged with FileType 5. Other extensions log an
        /// error and still return a container without Data. Width and Height are fixed at 1, scale
        /// at (1,1) and offset at (0,0).
        /// </summary>
        private TextureContainer LoadTexture(string fn)
        {
            if (!File.Exists(fn))
            {
                return null;
            }

            byte[] bytes = File.ReadAllBytes(fn);
            string extension = Path.GetExtension(fn).ToLower();
            string fileName = Path.GetFileName(fn);

            TextureContainer container = new TextureContainer
            {
                Width = 1,
                Height = 1,
                Offset = new float[] { 0, 0 },
                Scale = new float[] { 1, 1 }
            };

            if (extension == ".png")
            {
                container.FileType = 5;
                container.Data = bytes;
            }
            else
            {
                CCLogger.LogError("Could not load texture " + fileName + " because its format is not supported : " + fn);
            }

            return container;
        }

        /// <summary>
        /// First runs GetPath, which creates a fresh folder and empties _textureContainer. It then
        /// encodes the texture to PNG and writes it as "&lt;material name&gt;.png", unless
        /// identical bytes were already stored, in which case path is redirected to that earlier
        /// file.
        /// </summary>
        private string TryExportTexture(string propertyName, string name, Material m)
        {
            GetPath();
            if (m.HasProperty(propertyName))
            {
                Texture2D t = m.GetTexture(propertyName) as Texture2D;

                if (t == null)
                {
                    return "false";
                }

                string path = $"{_path}/{name}.png";

                byte[] bytes = t.EncodeToPNG();

                if (!CompareByteArray(ref path, bytes))
                {
                    _textureContainer.Add(bytes, path);
                    File.WriteAllBytes(path, bytes);
                }

                return path;
            }
            else
            {
                return "false";
            }
        }

        /// <summary>
        /// Searches every stored PNG, comparing length and then every byte. On a match it rewrites
        /// the ref path to the stored file and returns true.
        /// </summary>
        private bool CompareByteArray(ref string path, byte[] bytes)
        {
            foreach (KeyValuePair<byte[], string> container in _textureContainer)
            {
                if (container.Key.Length == bytes.Length)
                {
                    bool isValid = true;

                    for (int i = 0; i < container.Key.Length; i++)
                    {
                        if (container.Key[i] != bytes[i])
                        {
                            isValid = false;
                        }
                    }

                    if (isValid)
                    {
                        path = container.Value;
                        return true;
                    }
                }
            }

            return false;
        }

        private void GetPath()
        {
            _textureContainer = new Dictionary<byte[], string>();

            string nameDirectory = IOUtility.CADDirectory;
            string nameFolder = "Grouping Texture";

            _path = CreateDirectory(nameDirectory, nameFolder);
        }

        /// <summary>
        /// Picks the first folder name that doesn't exist yet, using a backslash separator. If
        /// "Grouping Texture" and "Grouping Texture_1" exist, it creates "Grouping Texture_2".
        /// </summary>
        private string CreateDirectory(string nameDirectory, string nameFolder, int counter = 0)
        {
            string path = nameDirectory + "\\" + nameFolder + (counter == 0 ? "" : $"_{counter}");

            if (Directory.Exists(path))
            {
                counter++;
                return CreateDirectory(nameDirectory, nameFolder, counter);
            }
            else
            {
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Each colour group's submeshes are combined into one mesh using their identity
        /// transforms. Textured containers are appended unchanged after all colour groups.
        /// </summary>
        private List<MeshContainer> CreatingFace(Dictionary<Color, MeshContainer> combineMesh, List<MeshContainer> combineMeshTexture)
        {
            List<MeshContainer> faces = new List<MeshContainer>();

            foreach (KeyValuePair<Color, MeshContainer> container in combineMesh)
            {
                Mesh face = new Mesh();
                face.CombineMeshes(container.Value.CombineMesh.ToArray());

                MeshContainer meshContainer = new MeshContainer()
                {
                    Mesh = face,
                    Material = container.Value.Material,
                };

                faces.Add(meshContainer);
            }

            foreach (MeshContainer container in combineMeshTexture)
            {
                faces.Add(container);
            }

            return faces;
        }

        #region MathHelper

        private Vector3 MultiplyVec3s(Vector3 v1, Vector3 v2)
        {
            return new Vector3(v1.x * v2.x, v1.y * v2.y, v1.z * v2.z);
        }

        /// <summary>
        /// With the zero pivot used in this class, this is just the rotation.
        /// </summary>
        private Vector3 RotateAroundPoint(Vector3 point, Vector3 pivot, Quaternion angle)
        {
            return angle * (point - pivot) + pivot;
        }

        /// <summary>
        /// Same as the Vector3 overload, but the point and pivot come as x, y, z arrays and the
        /// rotation as an x, y, z, w array.
        /// </summary>
        private float[] RotateAroundPoint(float[] pointFloat, float[] pivotFloat, float[] angleFloat)
        {
            Quaternion angle = new Quaternion(angleFloat[0], angleFloat[1], angleFloat[2], angleFloat[3]);
            Vector3 point = new Vector3(pointFloat[0], pointFloat[1], pointFloat[2]);
            Vector3 pivot = new Vector3(pivotFloat[0], pivotFloat[1], pivotFloat[2]);

            Vector3 position = angle * (point - pivot) + pivot;

            return new[] { position.x, position.y, position.z };
        }

        #endregion MathHelper
    }
}
