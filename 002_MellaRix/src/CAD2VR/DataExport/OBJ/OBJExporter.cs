using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CAD2VR.CADImport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix;
using MellaRix.Configuration;
using MellaRix.Localization;
using MellaRix.Selection;
using UnityEngine;

/// <summary>
/// Exports selected or all units of the scene package to a obj/mtl file. 
/// </summary> 
namespace CAD2VR.DataExport.OBJ
{
    /// <summary>
    /// Exports selected or all units to a obj/mtl file. 
    /// </summary> 
    public class OBJExporter : DataExporter
    {

        /// <summary>
        /// Known 3rd party software that produce this obj/mtl file
        /// </summary>
        public OBJImport.OBJUtility.ThirdPartySoftware OriginatingSoftware;

        /// <summary>
        /// OBJ File
        /// </summary> 
        private StringBuilder _sbObjects;

        /// <summary>
        /// MTL-File
        /// </summary> 
        private StringBuilder _sbMaterials;
        /// <summary>
        /// Keyed by material name, so each name gets exactly one newmtl block in the MTL file
        /// however many parts reference it.
        /// </summary>
        private Dictionary<string, bool> _materialCache = new Dictionary<string, bool>();

        /// <summary>
        /// Wall-clock time of the last yield; every loop below compares against it to decide when
        /// to give a frame back.
        /// </summary>
        private float _realtimeSinceLastFrame;
        /// <summary>
        /// Time budget in seconds per frame (0.04 s is about 25 frames per second) before the
        /// coroutine yields so the main thread stays responsive.
        /// </summary>
        private float _pauseExport = 0.04f;

        /// <summary>
        /// Save new generated materials
        /// </summary> 
        public List<Material> newMaterials = new List<Material>();

        /// <summary>
        /// Save generated textures
        /// </summary> 
        private Dictionary<byte[], string> _textureContainer = new Dictionary<byte[], string>();

        /// <summary>
        /// Save generated element names
        /// </summary> 
        private Dictionary<string, ElementNameContainer> _elementName = new Dictionary<string, ElementNameContainer>();

        /// <summary>
        /// Path to OBJ File
        /// </summary> 
        private string _pathOBJ;

        /// <summary>
        /// Path to MTL File
        /// </summary>
        private string _pathMTL;

        /// <summary>
        /// List of all Material-Elements
        /// </summary>
        private List<Material> _materials;

        /// <summary>
        /// Generate unique material
        /// </summary>
        private Dictionary<Material, MaterialContainer> _materialContainers = new Dictionary<Material, MaterialContainer>();

        /// <summary>
        /// List of all Objects
        /// </summary>
        private List<ElementContainer> _objects;

        /// <summary>
        /// Only the per-run lists are reset here; the material and name caches live as field
        /// initialisers, so one exporter instance is meant for one export.
        /// </summary>
        public override void Initialize(MonoBehaviour owner, object dataInfo, string path)
        {
            base.Initialize(owner, dataInfo, path);

            _materials = new List<Material>();
            _objects = new List<ElementContainer>();
        }

        /// <summary>
        /// Order matters: the folder must exist before CollectElementData runs, because texture
        /// PNGs are written into it while materials are collected.
        /// </summary>
        protected override IEnumerator EnumeratorFunction()
        {
            PrepareDirectory(_path);

            _realtimeSinceLastFrame = Time.realtimeSinceStartup;
            yield return CollectElementData();
            // With nothing to export the freshly created folder is removed again, so an empty run
            // leaves no files behind.
            if (_objects.Count <= 0)
            {
                _failure = new Exception("No Objects found in Environment");
                Directory.Delete(_path, true);
                yield break;
            }

            // Scene units are metres; dividing by ConvertToMeters turns them into the configured
            // export unit, e.g. 1.5 m with a factor of 0.001 becomes 1500.
            ScaleUnit scale = ConfigManager.Instance.Export.Unit;

            float unit = IOUtility.ConvertToMeters(scale);
            _sbObjects = FileHeader();
            _sbMaterials = MaterialHeader();

            // The counters feed progress reporting; lastIndex is the running vertex offset that
            // turns per-mesh triangle indices into file-global OBJ indices.
            int currentObjectCount = 0;
            int lastIndex = 0;
            int lastUVIndex = 0;
            int lastNormalIndex = 0;

            //Go thought all Items of the model
            foreach (ElementContainer element in _objects)
            {
                currentObjectCount++;
                // Progress is reported in percent: with 4 objects the values are 25, 50, 75 and
                // 100.
                ICADExportManager.Instance.OnExportProgress.Invoke(currentObjectCount * 100f / _objects.Count, LocalizationManager.Instance.Messages.PROGRESS_EXPORT_PROCESS.Msg, "");

                //Get Material
                foreach (Material material in element.Materials)
                {
                    // Every inner loop repeats this check so a single very large mesh cannot block
                    // the main thread for more than one frame budget.
                    if (Time.realtimeSinceStartup - _realtimeSinceLastFrame > _pauseExport)
                    {
                        yield return null;
                        _realtimeSinceLastFrame = Time.realtimeSinceStartup;
                    }

                    // Materials were deduplicated during collection, so a repeated name here means
                    // the same material is shared and must not be written a second time.
                    if (!_materialCache.ContainsKey(material.name))
                    {
                        _materialCache[material.name] = true;

                        _sbMaterials.Append(MaterialToString(material));
                    }
                }

                // The sign of the product of the X, Y and Z scales shows whether the transform
                // mirrors the mesh; a negative product means an odd number of mirrored axes.
                int faceOrder = (int)Mathf.Sign(element.MeshFilter.gameObject.transform.lossyScale.x * element.MeshFilter.gameObject.transform.lossyScale.y * element.MeshFilter.gameObject.transform.lossyScale.z);

                //Take MeshFilter
                Mesh msh = element.MeshFilter.sharedMesh;

                // Each part becomes its own OBJ object; part names were made unique in
                // CollectElementData.
                _sbObjects.AppendLine("o " + element.ElementName);

                // A group line is added only for parts whose component has several renderers.
                if (element.SkinCount > 1)
                {
                    _sbObjects.AppendLine("g " + element.ElementName);
                }

                // These lists only track counts; faces are built from the vertex index itself via
                // ConstructOBJString.
                List<int> vertexIndex = new List<int>();   //Vertex-IndexList
                List<int> NormalsIndex = new List<int>();  //Normals-IndexList
                List<int> UVsIndex = new List<int>();      //UVs-IndexList

                int vertexCounter = 0;
                int normalCounter = 0;
                int uvCounter = 0;

                //Write all Vertices to StringBuilder
                foreach (Vector3 vx in msh.vertices)
                {
                    // Unlike the other loops, the timestamp is taken before yielding, so the time
                    // spent away counts toward the next budget.
                    if (Time.realtimeSinceStartup - _realtimeSinceLastFrame > _pauseExport)
                    {
                        _realtimeSinceLastFrame = Time.realtimeSinceStartup;
                        yield return null;
                    }

                    vertexCounter++;

                    // The vertex is taken to world space by hand as scale, then rotation, then
                    // translation, matching Unity's TRS order; changing the order moves the
                    // geometry.
                    Vector3 vert = vx;
                    vert = MultiplyVec3s(vert, element.MeshFilter.gameObject.transform.lossyScale);
                    vert = RotateAroundPoint(vert, Vector3.zero, element.MeshFilter.gameObject.transform.rotation);
                    vert += element.MeshFilter.gameObject.transform.position;
                    // Unit conversion comes after translation so positions are converted too, not
                    // just sizes.
                    vert /= unit;
                    // X is mirrored because Unity is left-handed and OBJ is right-handed; this
                    // flip is also why faces are written in reverse order below.
                    vert.x *= -1;
                    string newVertex = string.Format("v {0} {1} {2}", vert.x, vert.y, vert.z);
                    vertexIndex.Add(vertexCounter);
                    _sbObjects.AppendLine(newVertex);
                }

                //Write all UVs to StringBuilder
                int tilingX = Singleton<ImportExportSetup>.Instance.TilingX;
                int tilingY = Singleton<ImportExportSetup>.Instance.TilingY;
                foreach (Vector2 v in msh.uv)
                {
                    uvCounter++;

                    if (Time.realtimeSinceStartup - _realtimeSinceLastFrame > _pauseExport)
                    {
                        yield return null;
                        _realtimeSinceLastFrame = Time.realtimeSinceStartup;
                    }

                    UVsIndex.Add(uvCounter);

                    // String concatenation uses the current culture; decimal commas are replaced
                    // with points when the file is saved.
                    _sbObjects.AppendLine("vt " + (v.x * tilingX) + " " + (v.y * tilingY));
                }

                //Write all Normals to StringBuilder
                foreach (Vector3 vx in msh.normals)
                {
                    if (Time.realtimeSinceStartup - _realtimeSinceLastFrame > _pauseExport)
                    {
                        yield return null;
                        _realtimeSinceLastFrame = Time.realtimeSinceStartup;
                    }

                    normalCounter++;

                    Vector3 normal = vx;
                    // Normals are scaled by the inverse of the object's scale and normalised, so
                    // their length is not affected by the object's size, and they ignore
                    // translation and unit conversion.
                    Vector3 partScale = element.MeshFilter.gameObject.transform.lossyScale;
                    normal = MultiplyVec3s(normal, new Vector3(1f / partScale.x, 1f / partScale.y, 1f / partScale.z)).normalized;
                    normal = RotateAroundPoint(normal, Vector3.zero, element.MeshFilter.gameObject.transform.rotation);
                    // The length of the normal is multiplied by 10 before writing; nothing in this
                    // loop normalises it again.
                    normal *= 10;
                    // Mirrored like the vertices so normals stay consistent with the X-flipped
                    // positions.
                    normal.x *= -1;
                    string s = string.Format("vn {0} {1} {2}", normal.x, normal.y, normal.z);
                    NormalsIndex.Add(normalCounter);
                    _sbObjects.AppendLine(s);
                }

                //Go thought all Materials
                for (int j = 0; j < msh.subMeshCount; j++)
                {
                    // Yields once per submesh, not per triangle, so a submesh with many triangles
                    // is written in a single frame.
                    if (Time.realtimeSinceStartup - _realtimeSinceLastFrame > _pauseExport)
                    {
                        yield return null;
                        _realtimeSinceLastFrame = Time.realtimeSinceStartup;
                    }

                    //Write Material-Name to StringBuilder
                    if (j < element.Materials.Length)
                        _sbObjects.AppendLine("usemtl " + element.Materials[j].name);

                    //Write all Triangles to StringBuilder
                    int[] Triangles = msh.GetTriangles(j);
                    int uvShift = lastUVIndex - lastIndex;
                    int normalShift = lastNormalIndex - lastIndex;
                    // Counts triangles in this submesh; the value is not read anywhere.
                    int counter = 0;
                    _sbObjects.AppendLine("s 1");
                    for (int i = 0; i < Triangles.Length; i += 3)
                    {

                        // OBJ indices start at 1 and count across the whole file: the first vertex
                        // of the second mesh, after a mesh with 8 vertices, is 0 + 1 + 8 = 9.
                        int index1 = Triangles[i] + 1 + lastIndex;
                        int index2 = Triangles[i + 1] + 1 + lastIndex;
                        int index3 = Triangles[i + 2] + 1 + lastIndex;

                        counter++;

                        // Each face uses the same per-mesh number for vertex, UV and normal, which
                        // assumes the mesh has one UV and one normal per vertex.
                        if (UVsIndex.Count > 0)
                        {
                            // Normally the winding is reversed (3, 2, 1) to cancel the X mirror; a
                            // mirroring transform already flips it, so the original order is kept.
                            if (faceOrder < 0)
                                _sbObjects.AppendLine("f " + ConstructOBJString(index1, uvShift, normalShift) + " " + ConstructOBJString(index2, uvShift, normalShift) + " " + ConstructOBJString(index3, uvShift, normalShift));
                            else
                                _sbObjects.AppendLine("f " + ConstructOBJString(index3, uvShift, normalShift) + " " + ConstructOBJString(index2, uvShift, normalShift) + " " + ConstructOBJString(index1, uvShift, normalShift));

                        }
                        else
                        {
                           
                            if (faceOrder < 0)
                                _sbObjects.AppendLine("f " + ConstructOBJStringOneUV(index1, normalShift) + " " + ConstructOBJStringOneUV(index2, normalShift) + " " + ConstructOBJStringOneUV(index3, normalShift));
                            else
                                _sbObjects.AppendLine("f " + ConstructOBJStringOneUV(index3, normalShift) + " " + ConstructOBJStringOneUV(index2, normalShift) + " " + ConstructOBJStringOneUV(index1, normalShift));
                        }
                    }
                }
                // Advanced only after all submeshes, because every submesh indexes into the same
                // vertex block of this mesh.
                lastIndex += msh.vertices.Length;
                lastUVIndex += msh.uv.Length;
                lastNormalIndex += msh.normals.Length;
            }

            //Save File
            try
            {
                // Replacing every comma with a point fixes decimal separators for cultures like
                // German, but it also changes commas inside object and material names.
                File.WriteAllText(_pathOBJ, _sbObjects.ToString().Replace(',', '.'));
                File.WriteAllText(_pathMTL, _sbMaterials.ToString().Replace(',', '.'));
            }
            catch (Exception e)
            {
                // If writing fails, the export folder is removed and the error is kept in
                // _failure.
                _failure = e;
                Directory.Delete(_path, true);
            }

        }


        /// <summary>
        /// 
        /// Construct index.
        /// 
        /// </summary>
        /// <returns>The construct index.</returns>
        public string ConstructIndex(List<int> vi, List<int> ni, List<int> uvi, int counter)
        {
            // Returns an empty string when the vertex and normal counts differ or the counter is
            // out of range.
            string stringIndex = "";
            if (vi.Count == ni.Count && vi.Count > counter)
            {
                if (uvi.Count > 0 && uvi.Count == vi.Count)
                {
                    // With a full UV set the result is "v/vt/vn", e.g. counter 2 gives "3/3/3"
                    // when all three lists hold 1, 2, 3.
                    stringIndex = vi[counter] + "/" + uvi[counter] + "/" + ni[counter];
                }
                else
                {
                    stringIndex = vi[counter] + "//" + ni[counter];
                }
            }
            return stringIndex;
        }

        /// <summary>
        /// The export always goes into a new folder under the CAD directory, named after the target
        /// file, so earlier exports are never overwritten.
        /// </summary>
        private void PrepareDirectory(string path)
        {
            string dir = IOUtility.CADDirectory;
            string name = IOUtility.GetFileNameWithoutExtension(path);

            _path = CreateDirectory(dir, name);

            _pathOBJ = _path + Path.DirectorySeparatorChar + name + ".obj";
            _pathMTL = _path + Path.DirectorySeparatorChar + name + ".mtl";
        }

        /// <summary>
        /// Create directory for export files
        /// </summary>
        /// <param name="nameDirectory">export location path</param>
        /// <param name="nameFolder">File name</param>
        /// <param name="counter">0</param>
        /// <returns></returns>
        private string CreateDirectory(string nameDirectory, string nameFolder, int counter = 0)
        {
            // Tries "name", then "name_1", "name_2" and so on; each taken name costs one recursion
            // level.
            string newPath = nameDirectory + Path.DirectorySeparatorChar + nameFolder + (counter != 0 ? "_" + counter : "");

            if (Directory.Exists(newPath))
            {
                counter++;
                return CreateDirectory(nameDirectory, nameFolder, counter);
            }
            else
            {
                Directory.CreateDirectory(newPath);
                return newPath;
            }
        }

        /// <summary>
        /// Collects Data for export
        /// </summary>
        private IEnumerator CollectElementData()
        {
            // Resets the name and texture caches; _materials, _materialContainers and
            // _materialCache are not reset here.
            _elementName = new Dictionary<string, ElementNameContainer>();
            _textureContainer = new Dictionary<byte[], string>();
            List<MeshRenderer> meshRenderers = new List<MeshRenderer>();
            int currentSkinCount = 0;

            if (ConfigManager.Instance.Export.ExportSelect)
            {
                foreach (ComponentScript item in Singleton<SelectionManager>.Instance.SelectedObjects)
                {
                    // Skips selected items whose parent is also selected, so no part is exported
                    // twice.
                    if (!Singleton<SelectionManager>.Instance.IsParentSelected(item)
                        && item.MeshRenderers.Count != 0)
                    {
                        meshRenderers.AddRange(item.MeshRenderers);
                    }
                }
            }
            else
            {
                // Without a selection the whole scene is exported; _dataInfo must be an
                // ISceneScript or this line throws.
                foreach (var item in (_dataInfo as ISceneScript).Assemblies)
                {
                    if (item.MeshRenderers.Count != 0)
                    {
                        meshRenderers.AddRange(item.MeshRenderers);
                    }
                }
            }

            // Returns with _objects empty, which the caller treats as a failure.
            if (meshRenderers.Count <= 0)
            {
                yield break;
            }

            foreach (var mr in meshRenderers)
            {
                currentSkinCount++;
                ICADExportManager.Instance.OnExportProgress.Invoke(currentSkinCount * 100f / meshRenderers.Count, LocalizationManager.Instance.Messages.PROGRESS_EXPORT_COLLECT.Msg, "");

                if (Time.realtimeSinceStartup - _realtimeSinceLastFrame > _pauseExport)
                {
                    yield return null;
                    _realtimeSinceLastFrame = Time.realtimeSinceStartup;
                }

                // Each renderer is named after the component it belongs to, not after its own
                // GameObject.
                ComponentScript cs = mr.gameObject.GetComponentScript();

                //In cae of another part of the element differs from name of element.
                string name = GeneratNewName(cs.name, cs.name);

                string elementName;
                //Assembly records plugins for export. Catch hypothetical error when plugins without MeshRenderer are saved in assembly and export started.
                if (cs.MeshRenderers.Count == 1)
                {
                    elementName = name;
                }
                else
                {
                    // For components with several renderers, a second call makes a name that
                    // differs from the component name, e.g. "Part", then "Part_1" for the element.
                    elementName = GeneratNewName(cs.name, name);
                }

                //Checking materials.
                //If there are two or more materials with the same properties for different parts of this element.
                //Materials can be shared. Although all mtl files have the same density and color, the program processes them separately.
                Material[] materials = new Material[mr.sharedMaterials.Length];
                for (int i = 0; i < mr.sharedMaterials.Length; i++)
                {
                    // Every material is replaced by a copy that is deduplicated by its properties,
                    // so equal-looking materials from different parts map to one MTL entry.
                    Material material = CheckingPropertiesOfMaterials(mr.sharedMaterials[i]);
                    if (!_materials.Contains(material))
                    {
                        _materials.Add(material);
                    }
                    materials[i] = material;
                }

                MeshFilter meshFilter = mr.GetComponent<MeshFilter>();
                // The renderer and its MeshFilter are expected on the same GameObject; a missing
                // MeshFilter fails later in the export loop.
                _objects.Add(new ElementContainer() { SkinCount = cs.MeshRenderers.Count, ComponentName = name, ElementName = elementName, MeshFilter = meshFilter, Materials = materials });
            }
        }

        /// <summary>
        /// Checking the name of the part of this element.
        /// </summary>
        /// <param name="name">The original name of the component and the first element that is checked</param>
        /// <param name="componentName">The original name of the component</param>
        /// <returns></returns>
        private string GeneratNewName(string name, string componentName)
        {
            // Names are made unique by suffixes: the first "Bolt" stays "Bolt", the next ones get
            // "Bolt_1", "Bolt_2", and any suffix already taken is skipped by recursion.
            if (_elementName.ContainsKey(name))
            {
                ElementNameContainer container = _elementName[name];
                // The struct is a copy, so changing CounterName and NewName here does not change
                // the entry stored for name; only the new entry added below is kept.
                if (container.NewName == name)
                {
                    container.CounterName++;
                    container.NewName = container.OriginalName + "_" + container.CounterName;
                    if (_elementName.ContainsKey(container.NewName))
                    {
                        return GeneratNewName(container.NewName, componentName);
                    }
                    else
                    {
                        _elementName.Add(container.NewName, new ElementNameContainer() { OriginalName = componentName, NewName = container.NewName, CounterName = container.CounterName });
                        return container.NewName;
                    }
                }
                else
                {
                    // An entry whose NewName differs from its key redirects to that newer name
                    // until an unused suffix is found.
                    return GeneratNewName(_elementName[name].NewName, componentName);
                }
            }
            else
            {
                _elementName.Add(name, new ElementNameContainer() { OriginalName = name, NewName = name, CounterName = 0 });
                return name;
            }
        }


        /// <summary>
        /// Tracks one issued name, the base it came from and the last suffix number used for it.
        /// </summary>
        public struct ElementNameContainer
        {
            public string OriginalName;
            //Alredy created name
            public string NewName;
            //Number of repetitions
            public int CounterName;

            public ElementNameContainer(string originalName, string newName, int counterName)
            {
                OriginalName = originalName;
                NewName = newName;
                CounterName = counterName;
            }
        }

        /// <summary>
        /// Everything the export loop needs for one renderer: the mesh, its deduplicated materials
        /// and the unique names.
        /// </summary>
        public struct ElementContainer
        {
            public int SkinCount;
            public string ComponentName;
            public string ElementName;
            public MeshFilter MeshFilter;
            public Material[] Materials;

            public ElementContainer(int mrCount, string componentName, string elementName, MeshFilter meshFilter, Material[] materials)
            {
                SkinCount = mrCount;
                ComponentName = componentName;
                ElementName = elementName;
                MeshFilter = meshFilter;
                Materials = materials;
            }
        }

        /// <summary>
        /// Checks the material properties and collects them into a container.
        /// </summary>
        /// <param name="m">Checking material</param>
        /// <returns>In case this is a material with the same properties as the one already in the library, returns the one that is already in the library, otherwise returns a new material.</returns>
        private Material CheckingPropertiesOfMaterials(Material m)
        {
            float[] ambientColor = null;
            float[] color = null; ;
            float[] specColor = null;
            // The copy is named by its running number, e.g. "Material_3" when two are already
            // known, but only a copy that turns out to be new is kept.
            Material mat = new Material(m);
            mat.name = "Material_" + (_materials.Count + 1);

            if (m.HasProperty("_AmbColor"))
            {
                Color dif = m.GetColor("_AmbColor");
                ambientColor = new float[] { dif.r, dif.g, dif.b };
            }
            if (m.HasProperty("_Color"))
            {
                // Holds RGB, then transparency (1 - alpha), then alpha, in MTL order for Kd, Tr
                // and d; alpha 0.25 gives Tr 0.75 and d 0.25.
                color = new float[] { m.color.r, m.color.g, m.color.b, 1 - m.color.a, m.color.a };
            }
            if (m.HasProperty("_SpecColor"))
            {
                Color spec = m.GetColor("_SpecColor");
                specColor = new float[] { spec.r, spec.g, spec.b };
            }
            int shininess;
            if (m.HasProperty("_Shininess"))
            {
                // Unity shininess is scaled by 1000 and truncated for the MTL Ns value, e.g. 0.078
                // becomes 78; 32 is used when the property is missing.
                shininess = (int)(m.GetFloat("_Shininess") * 1000);
            }
            else
            {
                shininess = 32;
            }
            // Textures are written to disk here, before deduplication, using the candidate
            // material's name.
            string mainTex = TryExportTexture("_MainTex", mat.name, m);
            string specMap = TryExportTexture("_SpecMap", mat.name, m);
            string bumpMap = TryExportTexture("_BumpMap", mat.name, m);

            MaterialContainer materialContainer = new MaterialContainer()
            {
                AmbientColor = ambientColor,
                Color = color,
                SpecColor = specColor,
                Shininess = shininess,
                MainTex = mainTex,
                SpecMap = specMap,
                BumpMap = bumpMap,
                Material = mat
            };

            // Returns an existing equal material if there is one; otherwise the new copy is
            // registered.
            return CompareMaterialContainer(materialContainer);
        }

        /// <summary>
        /// The property snapshot used to compare materials and later to write their MTL entries.
        /// </summary>
        private struct MaterialContainer
        {
            public float[] AmbientColor;
            public float[] Color;
            public float[] SpecColor;
            public int Shininess;
            public string MainTex;
            public string SpecMap;
            public string BumpMap;
            public Material Material;

            public MaterialContainer(float[] ambientColor, float[] color, float[] specColor, int shininess, string mainTex, string specMap, string bumpMap, Material material)
            {
                AmbientColor = ambientColor;
                Color = color;
                SpecColor = specColor;
                Shininess = shininess;
                MainTex = mainTex;
                SpecMap = specMap;
                BumpMap = bumpMap;
                Material = material;
            }
        }

        /// <summary>
        /// Compares materials with the container's materials.
        /// </summary>
        /// <param name="materialContainer">Compared material</param>
        /// <returns>If the material is new, it returns the referenced material, otherwise returns the material already in the container.</returns>
        private Material CompareMaterialContainer(MaterialContainer materialContainer)
        {
            // The first material is always new, so it is registered without comparison.
            if (_materialContainers.Count == 0)
            {
                _materialContainers.Add(materialContainer.Material, materialContainer);
                return materialContainer.Material;
            }
            else
            {
                foreach (var container in _materialContainers)
                {
                    MaterialContainer mc = container.Value;
                    int counter = 0;
                    // Reference equality covers the case where both are null, meaning the property
                    // is missing on both.
                    if (mc.AmbientColor == materialContainer.AmbientColor)
                    {
                        counter++;
                    }
                    else if (materialContainer.AmbientColor != null
                        && mc.AmbientColor != null
                        && mc.AmbientColor[0] == materialContainer.AmbientColor[0]
                        && mc.AmbientColor[1] == materialContainer.AmbientColor[1]
                        && mc.AmbientColor[2] == materialContainer.AmbientColor[2])
                    {
                        counter++;
                    }


                    if (mc.Color == materialContainer.Color)
                    {
                        counter++;
                    }
                    else if (materialContainer.Color != null
                        && mc.Color != null
                        && mc.Color[0] == materialContainer.Color[0]
                        && mc.Color[1] == materialContainer.Color[1]
                        && mc.Color[2] == materialContainer.Color[2]
                        && mc.Color[3] == materialContainer.Color[3]
                        && mc.Color[4] == materialContainer.Color[4])
                    {
                        counter++;
                    }

                    if (mc.SpecColor == materialContainer.SpecColor)
                    {
                        counter++;
                    }
                    else if (materialContainer.SpecColor != null
                        && mc.SpecColor != null
                        && mc.SpecColor[0] == materialContainer.SpecColor[0]
                        && mc.SpecColor[1] == materialContainer.SpecColor[1]
                        && mc.SpecColor[2] == materialContainer.SpecColor[2])
                    {
                        counter++;
                    }

                    // Seven checks in all: three colours, shininess and three texture names; all
                    // seven must match for the materials to count as equal.
                    if (mc.Shininess == materialContainer.Shininess)
                    {
                        counter++;
                    }

                    // Texture names compare by string; equal images share one file, so equal names
                    // mean equal textures, and "false" means no texture.
                    if (mc.MainTex == materialContainer.MainTex)
                    {
                        counter++;
                    }

                    if (mc.SpecMap == materialContainer.SpecMap)
                    {
                        counter++;
                    }

                    if (mc.BumpMap == materialContainer.BumpMap)
                    {
                        counter++;
                    }

                    // The first match wins, and the fresh copy made by the caller is dropped.
                    if (counter == 7)
                    {
                        //Same material
                        return mc.Material;
                    }
                }
                // Keyed by the material instance itself, which MaterialToString later uses to look
                // up the snapshot.
                _materialContainers.Add(materialContainer.Material, materialContainer);
                return materialContainer.Material;
            }
        }

        /// <summary>
        /// Trying to extract texture.
        /// </summary>
        /// <param name="name">Property name</param>
        /// <param name="m">Material</param>
        /// <returns>If there is no material property, returns false, in other cases returns the path</returns>
        private string TryExportTexture(string propertyName, string name, Material m)
        {
            // The string "false" stands for no texture and is checked for by AddTexture.
            if (m.HasProperty(propertyName))
            {
                Texture2D tex = m.GetTexture(propertyName) as Texture2D;

                if (tex == null)
                {
                    return "false";
                }

                string path = "";
                // EncodeToPNG needs a readable texture; PNG bytes are also used as the key for
                // finding duplicate images.
                byte[] buffer = tex.EncodeToPNG();
                if (CompareByteArray(ref path, buffer))
                {
                    return Path.GetFileName(path);
                }
                else
                {
                    path = _path + "/" + name + (propertyName == "_MainTex" ? "" : propertyName) + ".png";
                    // The dictionary compares byte arrays by reference, so duplicates are found
                    // only through CompareByteArray.
                    _textureContainer.Add(buffer, path);
                    File.WriteAllBytes(path, buffer);
                    return Path.GetFileName(path);
                }
            }
            return "false";
        }

        /// <summary>
        /// Comparing textures.
        /// </summary>
        /// <param name="path">path to existing texture if found</param>
        /// <param name="bytes">byte format of current texture</param>
        /// <returns>If no identical texture is found, it returns false, otherwise returns the path to the existing texture</returns>
        private bool CompareByteArray(ref string path, byte[] bytes)
        {
            // A linear scan over all stored images, comparing every byte; the cost grows with the
            // number and size of textures.
            foreach (var container in _textureContainer)
            {
                if (container.Key.Length == bytes.Length)
                {
                    bool t = true;
                    for (int i = 0; i < container.Key.Length; i++)
                    {
                        if (container.Key[i] != bytes[i])
                        {
                            t = false;
                        }
                    }
                    if (t)
                    {
                        path = container.Value;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes a file header of the obj file.
        /// </summary>
        /// <returns></returns>
        private StringBuilder FileHeader()
        {
            StringBuilder sb = new StringBuilder();
            // OBJ comment line that names the product and company producing the file.
            sb.AppendLine("# Export from " + Application.productName + " by " + Application.companyName);
            // The OBJ refers to the MTL file by its name only, so both files have to stay in the
            // same folder.
            sb.AppendLine("mtllib " + IOUtility.GetFileName(_pathMTL));
            return sb;
        }

        /// <summary>
        /// Writes a file header of the mld file.
        /// </summary>
        /// <returns></returns>
        private StringBuilder MaterialHeader()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("# " + Application.companyName + " MTL File: " + IOUtility.GetFileName(_pathMTL));
            // This header line has no "#" in front of it.
            sb.AppendLine("Material Count: ");
            return sb;
        }

        /// <summary>
        /// Converts Material to MTL-repesentation
        /// </summary>
        /// <param name="m">Converted material</param>
        /// <returns>. MTL-Repesentation string</returns>
        private string MaterialToString(UnityEngine.Material m)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("");
            sb.AppendLine("");
            sb.AppendLine("newmtl " + m.name);
            // Checks "_Ambient", while the colour was read from "_AmbColor"; if only one exists,
            // Ka either falls back to 0.3 or reads a null array.
            if (m.HasProperty("_Ambient"))
            {
                float[] ambient = _materialContainers[m].AmbientColor;
                sb.AppendLine("Ka " + ambient[0].ToString() + " " + ambient[1].ToString() + " " + ambient[2].ToString());
            }
            else
            {
                sb.AppendLine("Ka " + (0.3).ToString() + " " + (0.3).ToString() + " " + (0.3).ToString());
            }
            if (m.HasProperty("_SpecColor"))
            {
                float[] spec = _materialContainers[m].SpecColor;
                sb.AppendLine("Ks " + spec[0].ToString() + " " + spec[1].ToString() + " " + spec[2].ToString());
            }
            else
            {
                sb.AppendLine("Ks " + (1).ToString() + " " + (1).ToString() + " " + (1).ToString());
            }

            if (m.HasProperty("_Color"))
            {
                // Only the material instances produced by CompareMaterialContainer can be passed
                // here, because the lookup throws for any other material.
                float[] color = _materialContainers[m].Color;
                sb.AppendLine("Kd " + color[0].ToString() + " " + color[1].ToString() + " " + color[2].ToString());
                // Transparency lines are written only for materials that are not fully opaque.
                if (color[4] != 1)
                {
                    sb.AppendLine("Tr " + color[3].ToString()); // Tr = 1-d
                    sb.AppendLine("d " + color[4].ToString());
                }
            }

            // Illumination model 2 is the MTL model with both diffuse and specular light.
            sb.AppendLine("illum 2");

            MaterialContainer mat = _materialContainers[m];
            sb.AppendLine("Ns " + mat.Shininess.ToString());

            AddTexture(sb, m);

            return sb.ToString();
        }

        /// <summary>
        /// Adds texture path.
        /// </summary>
        /// <param name="sb">Inscription to whose is added.</param>
        /// <param name="m">Needet material.</param>
        private void AddTexture(StringBuilder sb, Material m)
        {
            string path = _materialContainers[m].MainTex;
            if (path != "false")
            {
                sb.AppendLine("map_Kd " + path);
            }

            path = _materialContainers[m].SpecMap;
            if (path != "false")
            {
                sb.AppendLine("map_Ks " + path);
            }

            path = _materialContainers[m].BumpMap;
            if (path != "false")
            {
                sb.AppendLine("map_Bump " + path);
            }
        }

        /// <summary>
        /// Multiplies the vectors.
        /// </summary>
        /// <param name="v1">First vector.</param>
        /// <param name="v2">Second vector.</param>
        /// <returns>Result of multiplication.</returns>
        private Vector3 MultiplyVec3s(Vector3 v1, Vector3 v2)
        {
            return new Vector3(v1.x * v2.x, v1.y * v2.y, v1.z * v2.z);
        }

        /// <summary>
        /// Set new angle to point in relation to pivot point.
        /// </summary>
        /// <param name="point">The movable point.</param>
        /// <param name="pivot">The point to which is related the movable point.</param>
        /// <param name="angle">Angle of rotation.</param>
        /// <returns>Result of set new angle.</returns>
        private Vector3 RotateAroundPoint(Vector3 point, Vector3 pivot, Quaternion angle)
        {
            // With pivot zero, this is just the rotation of the point about the origin.
            return angle * (point - pivot) + pivot;
        }

        /// <summary>
        /// Produces "i/i/i", using the same index for position, texture coordinate and normal.
        /// </summary>
        private string ConstructOBJString(int index)
        {
            string index_string = index.ToString();
            return index_string + "/" + index_string + "/" + index_string;
        }

        /// <summary>
        /// For meshes without UVs: produces "i//i", position and normal with no texture coordinate.
        /// </summary>
        private string ConstructOBJStringOneUV(int index)
        {
            string index_string = index.ToString();
            return index_string + "//" + index_string;
        }

        /// <summary>
        /// Produces "v/vt/vn", shifting the texture coordinate and normal index by their own offsets.
        /// </summary>
        private string ConstructOBJString(int index, int uvShift, int normalShift)
        {
            return index + "/" + (index + uvShift) + "/" + (index + normalShift);
        }

        /// <summary>
        /// Produces "v//vn", shifting the normal index by its own offset.
        /// </summary>
        private string ConstructOBJStringOneUV(int index, int normalShift)
        {
            return index + "//" + (index + normalShift);
        }
    }
}
