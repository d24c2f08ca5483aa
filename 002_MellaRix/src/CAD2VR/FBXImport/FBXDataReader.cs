/*
 * Reads an FBX file into an FBXData model and turns that data into scene components and meshes
 * through the ISceneFactory. It tries the ASCII reader first and falls back to the binary one.
 * FBXConstruction prepares the parsed objects, and the Author header picks an FBXUtility profile
 * for rotation and scale. Connections are linked into a tree of ComponentsContainer nodes keyed by
 * file ID, and a depth-first walk from ID 0 computes each model's transform, materials and
 * textures and feeds its polygons into a per-mesh FBXObjectBuilder, which is built afterwards.
 * Progress covers 0–50 during the walk and 50–100 during building, and is lock-guarded because the
 * importer polls it from another thread.
 */
using MellaRix;
using CAD2VR.DataModel;
using CAD2VR.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using static MellaRix.Configuration.FormatConfig;
using CAD2VR.FBXImport;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.FBXError;
using CAD2VR.DataModel.Data.Modifications;
using CAD2VR.CADImport;
using CAD2VR.CADImport.Conversion;

namespace CAD2VR.FBXImport
{
    public class FBXDataReader : IProgressInfo
    {
        /// <summary>
        /// Set from the originating software's default scale in StartTesselierungProcess; not read
        /// anywhere else within this class.
        /// </summary>
        public float _scaleFactor;

        // IProgressInfo //////////////////////////////////////////////////////////
        public int CurrentProgress
        {
            // Read and written under _lock because Load runs on the importer's worker thread while
            // the progress handler polls these values from the main thread.
            get
            {
                int val;
                lock (_lock)
                {
                    val = _currentProgress;
                }
                return val;
            }
            private set { lock (_lock) { _currentProgress = value; } }
        }

        /// <summary>
        /// Fixed at 100: the model walk fills 0–50 and mesh building fills 50–100.
        /// </summary>
        public int MaximumProgress { get; private set; } = 100;

        public string ProgressStatus
        {
            get
            {
                string val;
                lock (_lock)
                {
                    val = _progressStatus;
                }
                return val;
            }
            private set { lock (_lock) { _progressStatus = value; } }
        }

        ////////////////////////////////////////////////////////////////////////////
        public int _assemblyTreeID;

        /// <summary>
        /// Scene ID of the root component created under the assembly tree; GetID falls back to it
        /// for file IDs it does not know.
        /// </summary>
        public int _rootComponentID;

        public ISceneFactory _sceneFactory;

        public FBXUtility OriginatingSoftware = null;

        public Dictionary<int, long> assemblyElement = new Dictionary<int, long>();

        /// <summary>
        /// Keyed by FBX material ID. AddMaterial returns the existing entry for a known ID, so
        /// every model using a material shares one FBXMaterial together with the textures attached
        /// to it.
        /// </summary>
        public Dictionary<long, FBXMaterial> Materials = new Dictionary<long, FBXMaterial>();

        /// <summary>
        /// One builder per mesh name, filled through setCurrentObjectFunc and built in
        /// BuildProcess.
        /// </summary>
        public Dictionary<string, FBXObjectBuilder> builderDict = new Dictionary<string, FBXObjectBuilder>();

        /// <summary>
        /// Assigned in Load(FBXData). It selects or creates the builder for a name and leaves it in
        /// currentBuilder, which the following PushFace calls use.
        /// </summary>
        public System.Action<string, long, ComponentsContainer> setCurrentObjectFunc;

        public FBXObjectBuilder currentBuilder;

        public Dictionary<InternalComponent, InternalTransformation> iComponent = new Dictionary<InternalComponent, InternalTransformation>();

        /// <summary>
        /// Mid-grey opaque material keyed at long.MaxValue, used for every polygon of a geometry
        /// that lists no material IDs.
        /// </summary>
        public FBXMaterial DefaultMaterial;

        private string _path;

        private FBXData _data;

        private readonly object _lock = new object();

        /// <summary>
        /// Every mesh name handed out so far, checked to keep builder names distinct.
        /// </summary>
        private List<string> meshName = new List<string>();

        /// <summary>
        /// Build-phase progress step: 50 divided by the number of builders.
        /// </summary>
        private float CountMesh = 0;
        /// <summary>
        /// Walk-phase progress step: 50 divided by the number of models.
        /// </summary>
        private float countModels = 0;
        private FileInfo _objInfo;

        private int _currentProgress;
        private string _progressStatus;

        /// <summary>
        /// Vertex and normal scale derived from the originating software's mesh scale. It is set in
        /// FindComponents before that model's mesh is created.
        /// </summary>
        private float _meshScale;
        /// <summary>
        /// Running walk-phase progress, advanced once per model. BuildProcess uses its own local of
        /// the same name for the second half.
        /// </summary>
        private float _progress;

        public FBXConstruction _construction { get; private set; }

        /// <summary>
        /// Every container created so far, keyed by FBX object ID. Key 0 is the root, so
        /// connections to ID 0 attach under it and the walk starts there.
        /// </summary>
        private Dictionary<long, ComponentsContainer> ListComponents = new Dictionary<long, ComponentsContainer>();

        /// <summary>
        /// Suffix counter for duplicate mesh names, shared across all names rather than kept per
        /// name.
        /// </summary>
        private int counterComponent = 0;
        private ComponentsContainer _root;
        private ComponentsContainer _assemblyTree;

        /// <summary>
        /// Set when Load(string) catches any exception. The importer checks it after the worker
        /// thread ends to decide between failure and success.
        /// </summary>
        public Exception ExceptionThrown { get; private set; }

        public FBXDataReader(ISceneFactory sceneFactory)
        {
            _sceneFactory = sceneFactory;
        }

        /// <summary>
        /// Reading the FBX file using binar reader.
        /// </summary>
        /// <returns>Return the FBX data or zerus.</returns>
        private FBXData BinarReader()
        {
            CCLogger.LogInfo(" Start reading FBX file with an Binar reader. ");
            _data = null;
            // FileShare.ReadWrite lets the file be opened even while another process holds it open
            // for writing.
            FileStream stream = new FileStream(_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            FbxBinaryReader reader = new FbxBinaryReader(stream, ErrorLevel.Checked);
            if (reader != null)
            {
                _data = reader.Read();
            }
            stream.Close();
            return _data;
        }

        /// <summary>
        /// Reading the FBX file using ACSII reader.
        /// </summary>
        /// <returns>Return the FBX data or zerus.</returns>
        private FBXData ASCIIReader()
        {
            CCLogger.LogInfo(" Start reading FBX file with an ASCII reader. ");
            _data = null;
            FileStream stream = new FileStream(_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            FBXReaderASCII reader = new FBXReaderASCII(stream, ErrorLevel.Checked);
            if (reader != null)
            {
                _data = reader.Read();
            }
            stream.Close();
            return _data;
        }
        /// <summary>
        /// Loading FBX file on disk.
        /// </summary>
        /// <param name="path">File path.</param>
        /// <returns>Return an ISceneFactory.</returns>
        public ISceneFactory Load(string path)
        {
            try
            {
                ProgressStatus = "Reading file from disk...";
                _objInfo = new FileInfo(path);
                _path = path;
                // Only a null result moves on to the binary reader. An exception from either
                // reader goes straight to the catch and ends the load.
                _data = ASCIIReader();

                if (_data == null)
                {
                    CCLogger.LogInfo(" File is not ASCII");

                    _data = BinarReader();
                }
                if (_data == null)
                {
                    CCLogger.LogInfo(" File is not Binar");

                    // Reached when both readers return null; the exception is caught below like
                    // any other.
                    throw new System.ArgumentNullException(" The file cannot be read or is not FBX. ");
                }

                return Load(_data);
            }
            catch (Exception ex)
            {
                // Recorded instead of rethrown, so the worker thread ends normally and
                // WatchImporter reports the error through ImportFailed.
                ExceptionThrown = ex;
                return null;
            }
        }

        /// <summary>
        /// Construcing the scene.
        /// </summary>
        /// <param name="_data">The FBXData is save in this class.</param>
        /// <returns>Return an ISceneFactory.</returns>
        private ISceneFactory Load(FBXData _data)
        {
            // The construction must exist before anything below, since every later step reads the
            // parsed objects from it.
            _construction = new FBXConstruction(_data);

            currentBuilder = null;
            // Registered first, so the mesh step can always find the default material by its ID
            // when a geometry lists no materials.
            DefaultMaterial = AddMaterial("default", long.MaxValue, new int[] { 125, 125, 125, 255 });

            // Looks up the builder by name, or creates and registers one. The result lands in
            // currentBuilder for the following PushFace calls.
            setCurrentObjectFunc = delegate (string objectName, long id, ComponentsContainer c)
            {
                if (!builderDict.TryGetValue(objectName, out currentBuilder))
                {
                    currentBuilder = new FBXObjectBuilder(objectName, this, _sceneFactory, id, c);
                    builderDict[objectName] = currentBuilder;
                }
            };

            // Must run before StartTesselierungProcess, which reads Header, Connections and Models
            // from the construction.
            _construction.ConstructionPreparation();

            return StartTesselierungProcess();
        }
        /// <summary>
        /// Creating material is used by FBX importer.
        /// </summary>
        /// <param name="name">Material name.</param>
        /// <param name="matID">ID of the material from file.</param>
        /// <param name="color">Color of the material.</param>
        /// <param name="transparent">Transparent of the material.</param>
        /// <returns></returns>
        public FBXMaterial AddMaterial(string name, long matID, float[] color, int transparent = 255)
        {
            // Example: color {0.5, 0.5, 0.5} with transparent 255 gives {127, 127, 127, 255},
            // since the cast truncates. Four components with transparent 255 take alpha from the
            // fourth, and transparent below 255 becomes the alpha. Other combinations, such as two
            // components with transparent 255, leave _color null, so the material keeps its
            // default color. A null color gives opaque white.
            int[] _color = null;
            if (color != null)
            {
                if (color.Length == 3)
                {
                    _color = new int[] { (int)(color[0] * 255), (int)(color[1] * 255), (int)(color[2] * 255), transparent };
                }
                else if (color.Length == 4 && transparent == 255)
                {
                    _color = new int[] { (int)(color[0] * 255), (int)(color[1] * 255), (int)(color[2] * 255), (int)(color[3] * 255) };
                }
                else if (transparent < 255)
                {
                    _color = new int[] { (int)(color[0] * 255), (int)(color[1] * 255), (int)(color[2] * 255), transparent };
                }
            }
            else
            {
                _color = new int[] { 255, 255, 255, 255 };
            }
            return AddMaterial(name, matID, _color);
        }
        /// <summary>
        /// Creating material is used by FBX importer.
        /// </summary>
        /// <param name="name">Material name.</param>
        /// <param name="matID">ID of the material from file</param>
        /// <param name="color">Color of the material.</param>
        /// <returns></returns>
        public FBXMaterial AddMaterial(string name, long matID, int[] color = null)
        {
            // An existing ID returns the stored material unchanged and ignores the new name and
            // color, so the first call for an ID fixes its appearance.
            if (Materials.ContainsKey(matID))
            {
                return Materials[matID];
            }
            else
            {
                FBXMaterial mat = new FBXMaterial();
                mat.Name = name;
                mat.MaterialID = matID;

                // With a null color the FBXMaterial keeps whatever color its constructor set.
                if (color != null)
                {
                    mat.Color = color;
                }
                if (!Materials.ContainsKey(matID))
                {
                    Materials.Add(matID, mat);
                }
                return mat;
            }
        }

        /// <summary>
        /// Return the ID of the parents
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int GetID(long id)
        {
            // Returns the scene ID of the parent, not of the component itself. For key 0 that is
            // the assembly tree, and an unknown ID gives the root component.
            if (ListComponents.ContainsKey(id))
            {
                return ListComponents[id].Parent.IntID;
            }
            else
            {
                return _rootComponentID;
            }
        }
        /// <summary>
        /// Start create process.
        /// </summary>
        /// <returns></returns>
        private ISceneFactory StartTesselierungProcess()
        {
            // Without an Author header, an empty string is passed to FBXUtility.Detect.
            string setSoftware = "";
            if (_construction.Header != null && _construction.Header.ContainsKey(HeaderType.Author))
            {
                setSoftware = _construction.Header[HeaderType.Author].HeaderName;
            }
            //Find Software
            OriginatingSoftware = FBXUtility.Detect(setSoftware);
            // The steps below must run in this order. The root has to be in ListComponents under
            // key 0 before connections link to ID 0, or GetComponent would create a None container
            // there and the later Add would throw. The tree must also be complete before
            // BuildProcess walks it.
            var defaultRotation = OriginatingSoftware.GetDefaultRotation();
            _scaleFactor = DefaultScaleConverter.GetDefaultScale(OriginatingSoftware.GetDefaultScale());
            Debug.Log(" OriginatingSoftware.GetDefaultScale() = " + OriginatingSoftware.GetDefaultScale().ToString());

            //Create Main Node (AssemblyTree)
            CreateAssemblyParent(defaultRotation, OriginatingSoftware.GetDefaultScale());

            //Arranging the components
            DefiningComponents(_construction.Connections);

            //Building all mesh objects
            BuildProcess();

            return _sceneFactory;
        }
        /// <summary>
        /// Create an model handler in the Sceen Manager.
        /// </summary>
        /// <param name="defaultRotation"></param>
        /// <param name="scaleFactor"></param>
        private void CreateAssemblyParent(float[] defaultRotation, ScaleUnit scaleFactor)
        {
            // The file becomes an assembly tree named after the file. The tree is wrapped in a
            // container with file ID -1, so the root has a parent whose IntID is the tree's scene
            // ID.
            _assemblyTreeID = _sceneFactory.AddAssemblyTree(_objInfo.Name, defaultRotation, scaleFactor);
            _assemblyTree = new ComponentsContainer(-1, "_assemblyTreeID");
            _assemblyTree.IntID = _assemblyTreeID;

            // The root component gets an identity transform (zero position, quaternion 0,0,0,1,
            // unit scale) and hangs under the assembly tree.
            _rootComponentID = _sceneFactory.AddComponent(_objInfo.Name, new float[3], new float[] { 0, 0, 0, 1 }, new float[] { 1, 1, 1 }, new int[] { 1, 1, 1, 1 }, 0, true, _assemblyTreeID);
            _root = new ComponentsContainer(_rootComponentID, "Root");
            _root.IntID = _rootComponentID;
            _root.Parent = _assemblyTree;
            _root.Parent.Node = _assemblyTree.Node;

            // Dictionary.Add throws if key 0 already exists, so one instance supports a single
            // load.
            ListComponents.Add(0, _root);
        }
        /// <summary>
        /// Sets up the type of the Tree component and create Mesh and Node.
        /// </summary>
        private void BuildProcess()
        {
            // This local shadows the _progress field, so the build half counts from 0 on top of
            // the fixed 50.
            float _progress;
            int counter = _construction.Models.Count;
            // Example: 4 models give 12.5 points each, reaching 50 when the walk has visited all
            // of them.
            countModels = 50f / counter;
            _progress = 0;

            //Create all root (Model) and child (Model) objects
            CreatingMeshObject(ListComponents[0]);

            // Example: 5 builders give 10 points each, reported as 60, 70 and so on. Only builders
            // with faces add their share, so progress ends below 100 when some builders are empty.
            CountMesh = 50f / builderDict.Count;

            foreach (var item in builderDict)
            {
                // Builders that received no faces are never built.
                if (item.Value.PushedFaceCount != 0)
                {
                    _progress += (CountMesh);
                    CurrentProgress = 50 + (int)(_progress);
                    ProgressStatus = "Creating Mesh: " + item.Value._name;
                    item.Value.Build();
                }
            }
        }
        /// <summary>
        /// Define the hierarchy of the mesh.
        /// </summary>
        /// <param name="Connections">List of the parent and child ID.</param>
        private void DefiningComponents(List<ConnectionsProperties> Connections)
        {
            foreach (var item in Connections)
            {
                // Skips connections that touch an unsupported object, have parent -1, or have a
                // child ID of 0 or less.
                if (!_construction.Unsupported.ContainsKey(item.ParentID) &&
                    !_construction.Unsupported.ContainsKey(item.ChildrenID) &&
                    item.ParentID != -1 && item.ChildrenID > 0)
                {
                    //Parent 
                    long parentID = item.ParentID;
                    // GetComponent creates and caches a container on first sight, so every
                    // connection to the same ID links the same container.
                    ComponentsContainer parentComp = GetComponent(parentID);

                    //Child                   
                    var childId = item.ChildrenID;
                    // The connection comment is passed along as the texture name in case the child
                    // is a texture.
                    ComponentsContainer childComp = GetComponent(childId, item.Comment);

                    // Skips linking when the child is already this parent's parent, which would
                    // otherwise form a two-node cycle.
                    if (parentComp.Parent != childComp)
                    {
                        parentComp.Child.Add(childComp);
                        childComp.Parent = parentComp;
                        // The node's parent is set as well, so the node hierarchy mirrors the
                        // container hierarchy.
                        childComp.Node.Parent = parentComp.Node;
                        childComp.Node.Name = childComp.Name;
                    }
                }
            }
        }
        /// <summary>
        /// Query of the Type of Object and return CompenentDictionary.
        /// </summary>
        /// <param name="componentID">ID from file.</param>
        /// <param name="textureType"></param>
        /// <returns></returns>
        private ComponentsContainer GetComponent(long componentID, string textureType = "")
        {
            if (ListComponents.ContainsKey(componentID))
            {
                return ListComponents[componentID];
            }
            else
            {
                ComponentsContainer dic;
                // The type comes from the first table that contains the ID, checked in the order
                // geometry, model, material, unsupported, texture. An ID found in none of them
                // becomes a None container named "None-" plus the ID.
                if (_construction.Geometrys.ContainsKey(componentID))
                {
                    
                    dic = new ComponentsContainer(componentID, _construction.Geometrys[componentID].Name, TypePropertis.GeometryProperties);
                }
                else if (_construction.Models.ContainsKey(componentID))
                {
                    dic = new ComponentsContainer(componentID, _construction.Models[componentID].Name, TypePropertis.ModelProperties);
                }
                else if (_construction.MaterialsProperties.ContainsKey(componentID))
                {
                    dic = new ComponentsContainer(componentID, _construction.MaterialsProperties[componentID].Name, TypePropertis.MaterialProperties);
                }
                else if (_construction.Unsupported.ContainsKey(componentID))
                {
                    dic = new ComponentsContainer(componentID, _construction.Unsupported[componentID].Name, TypePropertis.UnsupportedProperties);
                }
                else if (_construction.Textures.ContainsKey(componentID))
                {
                    // The texture name is set only when the container is first created. Later
                    // connections return the cached container and leave the name unchanged.
                    _construction.Textures[componentID].TextureName = textureType;
                    dic = new ComponentsContainer(componentID, _construction.Textures[componentID].Name, TypePropertis.TextureProperties);
                }
                else
                {
                    dic = new ComponentsContainer(componentID, ("None-" + componentID.ToString()), TypePropertis.None);
                }

                ListComponents.Add(componentID, dic);
                return dic;
            }
        }
        /// <summary>
        /// Start the builder for build the Node and Mesh.
        /// </summary>
        /// <param name="hierarchy"></param>
        private void CreatingMeshObject(ComponentsContainer hierarchy)
        {
            // Pre-order walk: a model is processed before its children, so its IntID is set before
            // any child model reads hierarchy.Parent.IntID.
            FindComponents(hierarchy);
            if (hierarchy.Child.Count > 0)
            {
                foreach (var item in hierarchy.Child)
                {
                    CreatingMeshObject(item);
                }
            }
        }

        /// <summary>
        /// Splite name and receives the right part of name.
        /// </summary>
        /// <param name="i">(i= Unity import 0,  Blender 1, FabexRenderer 2)</param>
        /// <param name="name"> Original name of the hierarchy</param>
        /// <returns>Returns a new name for the object</returns>
        private string SplitName(int i, string name)
        {
            // Example with i = 2: "Model::Cube" splits into Model, empty, Cube and gives Cube,
            // while "A:B:C:D" gives C_D. A name without a colon comes back unchanged. An empty
            // name, or one with fewer than i+1 parts, gives "unknown".
            if (name != "")
            {
                string[] names;
                if (name.Contains(":"))
                {
                    names = name.Split(':');
                }
                else
                {
                    return name;
                }
                string n;
                if (i < names.Length)
                {
                    n = names[i];

                    if ((i + 1) < names.Length)
                    {
                        for (int nI = i + 1; nI < names.Length; nI++)
                        {
                            n += "_";
                            n += names[nI];
                        }
                    }

                    return n;
                }
            }
            return "unknown";
        }

        private Quaternion GetRotationOrder(ModelProperties rotation, RotationOrder order)
        {
            // Converts the model's three Euler angles into a quaternion using the given axis
            // order.
            return MeshUtilitis.GetRotationOrder(
                        (float)rotation.Rotation[0],
                        (float)rotation.Rotation[1],
                        (float)rotation.Rotation[2],
                        order);
        }



        /// <summary>
        /// Find all pyhsical componeds (mesh Data) for the scene for Unity Componeds (Nodes) connection.
        /// </summary>
        /// <param name="hierarchy">The parent hirachie.</param> 
        private void FindComponents(ComponentsContainer hierarchy)
        {
            // Only model containers do any work here. Geometry, material and texture containers
            // are consumed through their model parent.
            switch (hierarchy.Type)
            {
                case TypePropertis.None:
                    break;
                case TypePropertis.GeometryProperties:
                    break;
                case TypePropertis.ModelProperties:
                    List<GeometryProperties> geometries = new List<GeometryProperties>();
                    List<FBXMaterial> materials = new List<FBXMaterial>();
                    List<TextureProperties> textures = new List<TextureProperties>();

                    // Advances the walk phase by one model's share.
                    _progress += countModels;
                    CurrentProgress = (int)_progress;

                    var name = SplitName(2, _construction.Models[hierarchy.ID].Name);
                    ProgressStatus = "Creating : " + name;

                    var model = _construction.Models[hierarchy.ID];

                    Quaternion modelRotation;
                    // The rotation order comes from the detected originating software.
                    modelRotation = GetRotationOrder(model, OriginatingSoftware.GetDefaultRotationOrder());


                    Vector3 trans;
                    Quaternion rot;
                    Vector3 scaling;

                    trans = new Vector3
                        (
                             (float)model.Translation[0],
                             (float)model.Translation[1],
                             (float)model.Translation[2]
                        );

                    rot = new Quaternion(modelRotation.x,
                                                   modelRotation.y,
                                                   modelRotation.z,
                                                   modelRotation.w);
                    scaling = new Vector3
                        (
                             (float)model.Scaling[0],
                             (float)model.Scaling[1],
                             (float)model.Scaling[2]
                        );
                    // First the pre-rotation is folded in; as rot * pre, it rotates by pre first,
                    // then by the model rotation. The geometric translation, rotation and scale
                    // are then combined with the local transform through
                    // MeshUtilitis.Transformation.
                    if (model.HasGeometricTransform)
                    {
                        Quaternion pre = Quaternion.Euler(
                             (float)model.PreRotation[0],
                             (float)model.PreRotation[1],
                             (float)model.PreRotation[2]);

                        rot *= pre;

                        var geomRot = MeshUtilitis.GetRotationOrder(
                             (float)model.GeometricRotation[0],
                             (float)model.GeometricRotation[1],
                             (float)model.GeometricRotation[2],
                             OriginatingSoftware.GetDefaultRotationGeometricOrder());

                        Vector3 geomTrans = new Vector3(
                             (float)model.GeometricTranslation[0],
                             (float)model.GeometricTranslation[1],
                             (float)model.GeometricTranslation[2]);


                        Vector3 geomScale = new Vector3(
                             (float)model.GeometricScaling[0],
                             (float)model.GeometricScaling[1],
                             (float)model.GeometricScaling[2]);


                        MeshUtilitis.Transformation(geomTrans, geomRot, geomScale, trans, rot, scaling, out var t, out var r, out var s);

                        trans = t;
                        rot = r;
                        scaling = s;

                    }



                    // The combined local transform is stored on the node before
                    // MeshUtilitis.Transformation processes it. CreatingMeshObject later reads
                    // this node to transform vertices and normals.
                    hierarchy.Node.LocalPosition = trans;
                    hierarchy.Node.LocalRotation = rot;
                    hierarchy.Node.LocalScale = scaling;
                    MeshUtilitis.Transformation(hierarchy.Node);

                    int noTransformation = 0;
                    // Sorts the children. Geometries are collected, materials are registered and
                    // pick up their own texture children, textures attached directly to the model
                    // are collected, and child models are counted.
                    foreach (var item in hierarchy.Child)
                    {
                        if (item.Type == TypePropertis.GeometryProperties)
                        {
                            geometries.Add(_construction.Geometrys[item.ID]);
                            continue;
                        }
                        else if (item.Type == TypePropertis.MaterialProperties)
                        {
                            var material = _construction.MaterialsProperties[item.ID];
                            // AddMaterial deduplicates by material ID, so textures added below
                            // accumulate on the material shared by every model that uses it.
                            var fbxMaterial = AddMaterial(material.Name, material.ID, material.DiffuseColor, material.Transparent);
                            materials.Add(fbxMaterial);
                            foreach (var child in item.Child)
                            {
                                if (child.Type == TypePropertis.TextureProperties)
                                {
                                    var texture = _construction.Textures[child.ID];

                                    // Only the first texture of each TextureType is kept per
                                    // material.
                                    if (!fbxMaterial.TexturePr.ContainsKey(_construction.Textures[child.ID].TextureType))
                                    {

                                        fbxMaterial.TexturePr.Add(_construction.Textures[child.ID].TextureType, texture);
                                    }

                                }
                            }
                            continue;
                        }
                        else if (item.Type == TypePropertis.TextureProperties)
                        {
                            var texture = _construction.Textures[item.ID];
                            textures.Add(texture);
                        }
                        else if (item.Type == TypePropertis.ModelProperties)
                        {
                            noTransformation++;
                        }

                    }

                    // Model-level textures pair with materials by position: texture k goes to
                    // material k. More textures than materials throws, and textures on a model
                    // without materials are dropped.
                    if (materials.Count > 0)
                    {
                        if (textures != null)
                        {
                            if (materials.Count >= textures.Count)
                            {
                                for (int Tx = 0; Tx < textures.Count; Tx++)
                                {
                                    if (!materials[Tx].TexturePr.ContainsKey(textures[Tx].TextureType))
                                    {
                                        materials[Tx].TexturePr.Add(textures[Tx].TextureType, textures[Tx]);
                                    }
                                }
                            }
                            else
                            {
                                throw new NullReferenceException("Textures items are more than Materials");
                            }
                        }
                        hierarchy.Material = materials;
                    }

                    // This meshScale stays 1 and is only passed along. The vertex and normal
                    // transforms read the _meshScale field set below instead.
                    float meshScale = 1;

                    // A scene component is created only for models with a geometry or a child
                    // model; other models keep their container's IntID.
                    if (geometries.Count > 0 || noTransformation > 0)
                    {
                        // A parent IntID of 0 is treated as unset, so the component goes under the
                        // root.
                        if (hierarchy.Parent.IntID == 0)
                        {
                            hierarchy.Parent.IntID = _root.IntID;
                        }
                        _meshScale = DefaultScaleConverter.GetDefaultScale(OriginatingSoftware.GetDefaultMeshScale());
                        hierarchy.MultiParent = false;

                        // MultiParent is true only when the model has both a mesh and child
                        // models.
                        if (geometries.Count > 0 && noTransformation > 0)
                        {
                            hierarchy.MultiParent = true;
                        }

                        hierarchy.IntID = InternalComponent(name, hierarchy.Parent.IntID);
                    }

                    // A model with more than one geometry child throws and ends the load.
                    if (geometries.Count > 1)
                    {
                        throw new NullReferenceException();
                    }

                    if (geometries.Count == 1)
                    {
                        GeometryProperties geom = geometries[0];
                        geom.MaterialsID = new List<long>();
                        List<long> matsID = new List<long>();

                        // Texture files are loaded for each material of the model. A material's
                        // only texture, or its diffuse one, becomes Texture, and a normal map
                        // becomes TextureNormal. Other types are loaded but not assigned.
                        List<FBXMaterial> matsCont = hierarchy.GetMaterial();
                        if (matsCont != null && matsCont.Count > 0)
                        {
                            foreach (var item in matsCont)
                            {
                                if (item.TexturePr.Count > 0)
                                {
                                    foreach (var texture in item.TexturePr)
                                    {
                                        bool hasUV = geom.UV != null && geom.UV.Count > 0;

                                        ImageLoader.Texture tex = item.TryLoadTexture(texture.Value.RelativeFilename, hasUV, _path);

                                        if (tex != null)
                                        {
                                            if ((item.TexturePr.Count == 1) || (texture.Value.TextureType == TextureType.DiffuseColor))
                                            {
                                                item.Texture = tex;
                                            }
                                            else if (texture.Value.TextureType == TextureType.NormalMap)
                                            {
                                                item.TextureNormal = tex;
                                            }
                                        }
                                    }
                                }
                                matsID.Add(item.MaterialID);
                                // geom.MaterialsID keeps the model's materials in order without
                                // duplicates; per-polygon material indices later index into this
                                // list.
                                if (!geom.MaterialsID.Contains(item.MaterialID))
                                {
                                    geom.MaterialsID.Add(item.MaterialID);
                                }
                            }
                        }
                        // Each model creates at most one mesh, from its single geometry.
                        CreatingMeshObject(name, geom, geom.ID, hierarchy, model, meshScale);
                    }
                    break;
                case TypePropertis.MaterialProperties:
                    break;
                case TypePropertis.TextureProperties:
                    break;
                case TypePropertis.UnsupportedProperties:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Create Internal Componeds and tranformes this informations to scene manager.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="parentID"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        int InternalComponent(string name, int parentID, int type = 0)
        {
            // Adds a component with an identity transform, color -1 in every channel and the given
            // type under parentID. The returned scene ID becomes the container's IntID.
            var guidInt = _sceneFactory.AddComponent(name, new float[3], new float[] { 0, 0, 0, 1 }, new float[] { 1, 1, 1 }, new int[] { -1, -1, -1, -1 }, type, true, parentID);

            return guidInt;
        }
        /// <summary>
        /// Create Internal Componeds and tranformes this informations to scene manager.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="parentID"></param>
        /// <param name="position"></param>
        /// <param name="rotation"></param>
        /// <param name="scale"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        int InternalComponent(string name, int parentID, float[] position, float[] rotation, float[] scale, int type = 0)
        {
            // Same as the overload above, but with the caller's position, rotation and scale.
            var guidInt = _sceneFactory.AddComponent(name, position, rotation, scale, new int[] { -1, -1, -1, -1 }, type, true, parentID);

            return guidInt;
        }
        /// <summary>
        /// Created physical componds for Unity and transforms this into Unity. Create the document/document node in the SceneManager.
        /// </summary>
        /// <param name="geomerty">Geomerty property.</param>
        /// <param name="id">ID from the fbx data.</param>
        /// <param name="hierarchy">Hierarchy class for the defined child and parent connected componeds (Unity).</param>
        /// <param name="mp">ModelProperty</param>
        /// <param name="meshScale">Place holder.</param>
        private void CreatingMeshObject(string name, GeometryProperties geometry, long id, ComponentsContainer hierarchy, ModelProperties mp, float meshScale)
        {
            // number of sides of the polygon (1 - way)
            int numberOfEdges = 0;
            int geometrykCounter = 0;
            bool hasUVIndex = false;
            //Variable for UV
            bool hasUV = false;
            float[] date = new float[3];
            float[] temp = new float[3];
            float[] newUV = new float[2];

            List<float[]> newNormals = new List<float[]>();
            List<float[]> newUVs = new List<float[]>();
            List<int> _triangles = new List<int>();

            List<int> vertMeshIDList = new List<int>();
            List<int> uvMeshIDList = new List<int>();

            List<int> _uvIndex = new List<int>();
            List<float[]> _vertices = new List<float[]>();
            List<float[]> normals = new List<float[]>();
            List<List<int>> _triList = new List<List<int>>();

            // Duplicate names get a suffix from one shared counter. For example, a second Cube
            // becomes Cube_1, and a later repeated Bolt becomes Bolt_2.
            if (meshName.Contains(name))
            {
                counterComponent++;
                name = name + "_" + counterComponent.ToString();
            }
            meshName.Add(name);


            // Must run before PushFace below, since it points currentBuilder at this mesh's
            // builder.
            setCurrentObjectFunc(name, id, hierarchy);

            ////////////////////////// Vertex transfermation /////////////////////////////////////////////////

            _vertices = MeshUtilitis.GlobalVertexTransform(hierarchy.Node, geometry.Vertices, _meshScale, MeshUtilitis.MirrorAxisType.None);

            // For polygons the stop is to be found in the negative
            // Sampled for each polygon the indices
            for (int i = 0; i < geometry.PolygonVertexIndex.Count; i++)
            {
                // FBX closes each polygon with a negative index, and -(pvi) - 1 recovers the
                // vertex, so [0, 1, -3] is the triangle 0, 1, 2. Each corner adds its vertex to
                // vertMeshIDList and its polygon's ordinal to uvMeshIDList, so both lists always
                // grow in step.
                int pvi = geometry.PolygonVertexIndex[i];
                if (pvi < 0)
                {
                    pvi = pvi * -1 - 1;
                    vertMeshIDList.Add(pvi);
                    uvMeshIDList.Add(numberOfEdges);
                    _triangles.Add(pvi);

                    if (_triangles.Count > 3)
                    {
                        _triList.Add(_triangles);
                    }
                    else
                    {
                        _triList.Add(_triangles);
                    }


                    _triangles = new List<int>();
                    // numberOfEdges now equals the number of completed polygons, which is the
                    // ordinal stored for the next polygon's corners.
                    numberOfEdges = _triList.Count;
                }
                else
                {
                    _triangles.Add(pvi);
                    uvMeshIDList.Add(numberOfEdges);
                    vertMeshIDList.Add(pvi);
                }
            }

            // Transformation of the normal vectors.
            for (int i = 0; i < geometry.Normals.Count; i++)
            {
                // Normals are read as x, y, z triples. A triple equal to the last one kept is
                // skipped, so only consecutive repeats collapse.
                date[geometrykCounter] = (float)geometry.Normals[i];
                geometrykCounter++;

                if (geometrykCounter > 2)
                {
                    if (!IsEqual(date, temp))
                    {
                        // temp holds the array that was just added, and date is replaced by a
                        // fresh array below, so the stored normal is never overwritten.
                        temp = date;
                        newNormals.Add(date);
                    }
                    geometrykCounter = 0;
                    date = new float[3];
                }
            }

            // Normals are transformed with the same node and _meshScale as the vertices.
            normals = MeshUtilitis.GlobalNormalTrabsform(hierarchy.Node, newNormals, _meshScale, MeshUtilitis.MirrorAxisType.None);

            //Transformation is UV 
            if (geometry.UV != null && geometry.UV.Count > 0)
            {
                int i = 0;

                // UV values arrive as u, v pairs; a trailing odd value is never added.
                foreach (var item in geometry.UV)
                {
                    newUV[i] = (float)item;
                    i++;

                    if (i > 1)
                    {
                        newUVs.Add(newUV);
                        newUV = new float[2];

                        i = 0;
                    }
                }
                hasUV = true;
            }

            if (hasUV)
            {
                if (geometry.UVIndex != null && geometry.UVIndex.Count > 0)
                {
                    int _UVi;
                    for (int i = 0; i < geometry.UVIndex.Count; i++)
                    {
                        // UV indices are converted through float to int.
                        _UVi = (int)(float)geometry.UVIndex[i];
                        _uvIndex.Add(_UVi);
                    }
                    hasUVIndex = true;
                }
            }

            if (uvMeshIDList.Count == vertMeshIDList.Count)
            {
                int uvEdgeCounter = 0;
                bool noMaterialsAtAll = true;
                List<long> IDMatsOfGeometry = geometry.MaterialsID;

                if (IDMatsOfGeometry != null && IDMatsOfGeometry.Count > 0)
                {
                    noMaterialsAtAll = false;
                }

                List<int> materialsMeshID = geometry.MaterialsMeshID;
                bool isMaterialIndexPerPolygon = false;
                // Per-polygon material indices are used only when their count matches the polygon
                // count.
                if (materialsMeshID != null && _triList.Count == materialsMeshID.Count)
                {
                    isMaterialIndexPerPolygon = true;
                }

                for (int cT = 0; cT < _triList.Count; cT++)
                {
                    List<int> polygon = _triList[cT];
                    long matID;
                    // Material choice per polygon: the default material when the geometry lists
                    // none. Otherwise MaterialsMeshID picks an index; for example, materials [A,
                    // B] with indices [0, 1, 1] give A, B, B for three polygons. Failing that,
                    // materials map one per polygon when the counts match, or else the first
                    // material is used for all.
                    if (noMaterialsAtAll)
                    {
                        matID = Materials[DefaultMaterial.MaterialID].MaterialID;
                    }
                    else
                    {
                        if (isMaterialIndexPerPolygon)
                        {
                            if (materialsMeshID[cT] < IDMatsOfGeometry.Count)
                            {
                                matID = IDMatsOfGeometry[materialsMeshID[cT]];
                            }
                            else
                            {
                                // An index past the geometry's material list throws and ends the
                                // load.
                                throw new NullReferenceException();
                            }
                        }
                        else if (IDMatsOfGeometry.Count == _triList.Count)
                        {
                            matID = IDMatsOfGeometry[cT];
                        }
                        else
                        {
                            matID = IDMatsOfGeometry[0];
                        }
                    }

                    List<int> _triListSplit = new List<int>();
                    List<int> _matMeshIDSplit = new List<int>();
                    List<int> _uvIndexSplit = new List<int>();

                    foreach (var item in polygon)
                    {
                        // uvEdgeCounter walks the flat corner lists across all polygons, so each
                        // polygon's vertices must match the next entries in order; any mismatch
                        // throws.
                        if (vertMeshIDList[uvEdgeCounter] == item)
                        {
                            _triListSplit.Add(vertMeshIDList[uvEdgeCounter]);
                            int uv = -1;

                            // The stored polygon ordinal is reduced by one, so polygon 3 gives 2.
                            // A negative value would instead count back from the end of the
                            // normals list.
                            uv = uvMeshIDList[uvEdgeCounter];


                            if (uv < 0)
                            {
                                uv = normals.Count + uv;
                            }
                            else
                            {
                                uv--;
                            }

                            _matMeshIDSplit.Add(uv);

                            int _uvi = -1;
                            // Without both UV data and a UV index, every corner gets UV index 0.
                            if (hasUV & hasUVIndex)
                            {
                                _uvi = _uvIndex[uvEdgeCounter];
                            }
                            if (hasUV & hasUVIndex)
                            {
                                _uvIndexSplit.Add(_uvi);

                            }
                            else
                            {
                                _uvIndexSplit.Add(0);
                            }

                            uvEdgeCounter++;
                        }
                        else
                        {
                            throw new ArgumentNullException();
                        }
                    }
                    // Each polygon is pushed with its material ID, vertex indices and per-corner
                    // values, along with the shared transformed vertex, normal and UV lists.
                    currentBuilder.PushFace(matID, _triListSplit, _matMeshIDSplit, _uvIndexSplit, _vertices, normals, newUVs);
                    _triListSplit.Clear();
                    _matMeshIDSplit.Clear();
                    _uvIndexSplit.Clear();
                }
            }

        }
        /// <summary>
        /// Methode for compare the two arrays.
        /// </summary>
        /// <param name="normal1">Array one.</param>
        /// <param name="normal2">Array two.</param>
        /// <returns></returns>
        private bool IsEqual(float[] normal1, float[] normal2)
        {
            // A second array shorter than three never matches. Otherwise each element of the first
            // array is compared exactly, with no tolerance.
            if (normal2.Length < 3)
            {
                return false;
            }


            for (int i = 0; i < normal1.Length; i++)
            {
                if (normal1[i] != normal2[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
