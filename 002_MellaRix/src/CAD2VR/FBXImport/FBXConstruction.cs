/*
 * Turns a parsed FBX node tree into lookup tables of models, geometry, materials, textures,
 * unsupported objects, header data and parent-child connections. The constructor indexes the
 * top-level nodes by name and inspects the first Connections entry to decide whether the file
 * links objects by numeric IDs or by name strings. ConstructionPreparation must then be called
 * once to read the header, then Objects, then Connections, in that order. In numeric mode each
 * object keeps the ID carried by its node, and mesh data comes from separate Geometry nodes
 * holding arrays. In name mode each object gets a random ID from CreateNodeIDs and is registered
 * by name in NodesIds, and mesh data is read from children of the Model node itself. Connections
 * can only be resolved after all objects have been read.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using MellaRix;

namespace CAD2VR.FBXImport
{
    /// <summary>
    /// Holds its results in public dictionaries that callers read after ConstructionPreparation.
    /// Nothing is cleared between calls, so a second call re-reads into the same tables. Header.Add
    /// for the author key and the duplicate-name check on NodesIds then throw.
    /// </summary>
    public class FBXConstruction
    {
        /// <summary>
        /// True when the child reference of the first connection is a string, meaning objects are
        /// linked by name. The constructor sets it and ConstructionPreparation reads it to choose
        /// between the NotIDs readers and the numeric readers. It stays false when there is no
        /// Connections node or the node has no children.
        /// </summary>
        bool _isNotIDs;
        /// <summary>
        /// Top-level nodes keyed by their name. Dictionary.Add throws ArgumentException if two
        /// top-level nodes share a name, which stops construction.
        /// </summary>
        public Dictionary<string, Node> FileNodes = new Dictionary<string, Node>();
        /// <summary>
        /// Appended to by AddConnections in read order. This includes the mesh-to-model links
        /// created for Vertices children in name mode, as well as the links read from the
        /// Connections node.
        /// </summary>
        public List<ConnectionsProperties> Connections = new List<ConnectionsProperties>();
        /// <summary>
        /// Keyed by object ID: the node's own ID in numeric mode, or a CreateNodeIDs result in name
        /// mode.
        /// </summary>
        public Dictionary<long, ModelProperties> Models = new Dictionary<long, ModelProperties>();
        /// <summary>
        /// Stores recognised object kinds that are not converted, with only name, ID and type. In
        /// name mode this gives them an ID, so connections that mention them still resolve.
        /// </summary>
        public Dictionary<long, UnsupportedProperties> Unsupported = new Dictionary<long, UnsupportedProperties>();
        public Dictionary<long, TextureProperties> Textures = new Dictionary<long, TextureProperties>();
        /// <summary>
        /// Filled from Geometry nodes in numeric mode. In name mode there is one entry for each
        /// Vertices child found inside a Model.
        /// </summary>
        public Dictionary<long, GeometryProperties> Geometrys = new Dictionary<long, GeometryProperties>();
        /// <summary>
        /// Only HeaderType.Author is ever written, taken from the Creator node of
        /// FBXHeaderExtension.
        /// </summary>
        public Dictionary<HeaderType, HeaderProperties> Header = new Dictionary<HeaderType, HeaderProperties>();
        /// <summary>
        /// Keyed by material ID. NewMaterial keeps the first material stored under an ID.
        /// </summary>
        public Dictionary<long, MaterialProperties> MaterialsProperties = new Dictionary<long, MaterialProperties>();
        /// <summary>
        /// Name-mode registry from each object's first property string to its properties object.
        /// ReadingConnections searches it to turn name references into generated IDs. It stays
        /// empty in numeric mode, because only the NotIDs readers add to it.
        /// </summary>
        Dictionary<string, PropertiesBase> NodesIds = new Dictionary<string, PropertiesBase>();
        /// <summary>
        /// Only indexes the nodes and detects the ID mode. No object is parsed until
        /// ConstructionPreparation runs.
        /// </summary>
        public FBXConstruction(FBXData _data)
        {
            foreach (Node _node in _data.Nodes)
            {
                FileNodes.Add(_node.Name, _node);
                // Only the first connection entry is checked for its reference kind. Later entries
                // are not checked here, and ReadingConnections handles each one by its own
                // property types.
                if (_node.Name == "Connections")
                {
                    Node _firstChildren = null;
                    // Guards against a Connections node with no children. In that case _isNotIDs
                    // stays false and the numeric readers are used.
                    if (_node.Nodes != null && _node.Nodes.Count > 0)
                    {
                        _firstChildren = _node.Nodes[0];
                    }
                    _isNotIDs = false;
                    if (_firstChildren != null)
                    {
                        // Property 0 is the connection kind, and properties 1 and 2 are the child
                        // and parent references. Those two must both be strings or both be
                        // non-strings. For example, ("OO", "Model::A", "Model::Scene") selects
                        // name mode, while ("OO", 123, 0) selects numeric mode.
                        for (int i = 0; i < _firstChildren.Properties.Count; i++)
                        {
                            if (i == 1)
                            {
                                _isNotIDs = _firstChildren.Properties[i] is string;
                            }
                            else if (i == 2)
                            {
                                if (_isNotIDs)
                                {
                                    if (!(_firstChildren.Properties[i] is string))
                                    {
                                        // A mixed pair throws before any object is read, so the
                                        // whole construction fails and no tables are filled.
                                        throw new System.ArgumentNullException("Either the two parameters are numbers or text.");
                                    }
                                }
                                else
                                {
                                    if (_firstChildren.Properties[i] is string)
                                    {
                                        throw new System.ArgumentNullException("Either the two parameters are numbers or text.");
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs the readers in a fixed order. The header comes first, then Objects through the
        /// reader pair chosen by _isNotIDs, then Connections. Each section is optional, and a
        /// missing one leaves its tables empty.
        /// </summary>
        public void ConstructionPreparation()
        {
            // Without FBXHeaderExtension the Header table stays empty.
            if (FileNodes.ContainsKey("FBXHeaderExtension"))
            {
                ReadingHeader(FileNodes["FBXHeaderExtension"]);
            }
            // Objects must be read before Connections. In name mode, links are resolved through
            // NodesIds, which is only filled while objects are read.
            if (FileNodes.ContainsKey("Objects"))
            {
                if (_isNotIDs)
                {
                    ReadingPropertiesNotIDs(FileNodes["Objects"]);
                }
                else
                {
                    ReadingProperties(FileNodes["Objects"]);
                }
            }
            if (FileNodes.ContainsKey("Connections"))
            {
                ReadingConnections(FileNodes["Connections"]);
            }
        }
        /// <summary>
        /// 读取的准备工作
        /// </summary>
        /// <param name="node"></param>
        void ReadingPropertiesNotIDs(Node node)
        {
            // Dispatches each Objects child by node name. There is no Geometry branch here because
            // in this mode mesh data is read from inside Model nodes, so a Geometry child falls
            // through to the error log. Null children are skipped.
            foreach (Node _node in node.Nodes)
            {
                if (_node == null)
                {
                    continue;
                }
                if (_node.Name == "Model")
                {
                    ReadingModelNotIDs(_node);
                }
                else if (_node.Name == "Deformer" || _node.Name == "NodeAttribute" || _node.Name == "Pose" || _node.Name == "ControlSetPlug" ||
                    _node.Name == "Constraint" || _node.Name == "MotionBuilder_System" || _node.Name == "MotionBuilder_Generic" ||
                    _node.Name == "AnimationStack" || _node.Name == "AnimationLayer" || _node.Name == "AnimationCurve" || _node.Name == "AnimationCurveNode" ||
                    _node.Name == "Video" || _node.Name == "CollectionExclusive" || _node.Name == "GlobalShading" || _node.Name == "Shader" || _node.Name == "GroupExclusive" ||
                    _node.Name == "TimelineXTrack" || _node.Name == "GroupSelection" || _node.Name == "Folder" || _node.Name == "Object" || _node.Name == "ObjectMetaData" || _node.Name == "GlobalSettings" || _node.Name == "SceneInfo")
                {
                    // These kinds get only a name, a generated ID and a NodesIds entry. That is
                    // enough for connections that name them to resolve.
                    ReadingUnsupportedElementsNotIDs(_node);
                }
                else if (_node.Name == "Material")
                {
                    ReadingMaterialNotIDs(_node);
                }
                else if (_node.Name == "Texture")
                {
                    ReadingTextureNotIDs(_node);
                }
                else
                {
                    // Unknown kinds are logged and skipped, and parsing continues with the next
                    // child.
                    CCLogger.LogError("Unsupported Elements = " + _node.Name);
                }
            }
        }
        /// <summary>
        /// Expects at most two properties: the name, then the type. A third property throws. A node
        /// with no properties is skipped entirely, so it gets no ID and cannot be found by name in
        /// a connection.
        /// </summary>
        void ReadingUnsupportedElementsNotIDs(Node element)
        {
            UnsupportedProperties _newUnsupported;
            if (element.Properties.Count > 0)
            {
                string _name = "";
                long _iD;
                string _type = "";

                for (int j = 0; j < element.Properties.Count; j++)
                {
                    if (j == 0)
                    {
                        _name = element.Properties[j].ToString();
                    }
                    else if (j == 1)
                    {
                        _type = element.Properties[j].ToString();
                    }
                    else
                    {
                        throw new System.ArgumentNullException();
                    }
                }

                // The node carries no numeric ID in this mode, so a random one is made. The same
                // file therefore yields different IDs on each import.
                _iD = CreateNodeIDs();
                // AddUnsupported stores the entry before the duplicate-name check below. On a
                // repeated name, the Unsupported entry stays in the table while the exception
                // stops parsing.
                _newUnsupported = AddUnsupported(_name, _iD, _type);
                // Names are the link keys in this mode, so two objects with the same first
                // property would be indistinguishable in connections. A repeat throws
                // NullReferenceException.
                if (NodesIds.ContainsKey(_name))
                {
                    throw new System.NullReferenceException();
                }
                NodesIds.Add(_name, _newUnsupported);
            }
        }
        /// <summary>
        /// Builds a texture from a name-mode node. It reads the same name/type pair as the other
        /// objects, then Properties60 entries for the UseMaterial flag. Other children supply file
        /// and media names through GetTexturePropertis.
        /// </summary>
        void ReadingTextureNotIDs(Node element)
        {
            TextureProperties _newTexture = null;
            if (element.Properties.Count > 0)
            {
                string _name = "";
                long _iD;
                string _type = "";

                for (int j = 0; j < element.Properties.Count; j++)
                {
                    if (j == 0)
                    {
                        _name = element.Properties[j].ToString();
                    }
                    else if (j == 1)
                    {
                        _type = element.Properties[j].ToString();
                    }
                    else
                    {
                        throw new System.ArgumentNullException();
                    }
                }

                _iD = CreateNodeIDs();
                // AddTexture uses Dictionary.Add, so a generated ID already present in Textures
                // throws there. The remove-and-add below then leaves the ID mapped to this same
                // object.
                _newTexture = AddTexture(_name, _iD, _type);
                if (NodesIds.ContainsKey(_name))
                {
                    throw new System.NullReferenceException();
                }
                NodesIds.Add(_name, _newTexture);
                if (Textures.ContainsKey(_newTexture.ID))
                {
                    Textures.Remove(_newTexture.ID);
                }
                Textures.Add(_newTexture.ID, _newTexture);
            }
            // Child parsing needs the texture created above. A node without properties gets no
            // texture, and its children are not read.
            if (_newTexture != null && element.Nodes.Count > 0)
            {
                foreach (Node _node in element.Nodes)
                {
                    if (_node == null)
                    {
                        continue;
                    }
                    if (_node.Name == "Properties60")
                    {
                        if (_node.Nodes.Count > 0)
                        {
                            // These two are declared outside the per-entry loop. An entry with
                            // fewer than four properties therefore keeps the name or value left by
                            // the previous entry.
                            string _nodeName = "";
                            float _value = 0;
                            foreach (Node _node60 in _node.Nodes)
                            {
                                if (_node60 == null)
                                {
                                    continue;
                                }
                                // Index 0 is the entry name and index 3 the numeric value. Indexes
                                // 4 and 5 must not be strings. A string at 4 or 5, or any seventh
                                // property, throws.
                                for (int j = 0; j < _node60.Properties.Count; j++)
                                {
                                    if (j == 0)
                                    {
                                        _nodeName = _node60.Properties[j].ToString();
                                    }
                                    else if (j == 1)
                                    {
                                        _node60.Properties[j].ToString();
                                    }
                                    else if (j == 2)
                                    {
                                        _node60.Properties[j].ToString();
                                    }
                                    else if (j == 3)
                                    {
                                        // A string at index 3 leaves _value as it was.
                                        if (_node60.Properties[j] is string)
                                        {
                                            string u = _node60.Properties[j].ToString();
                                        }
                                        else
                                        {
                                            _value = Convert.ToSingle(_node60.Properties[j]);
                                        }
                                    }
                                    else if (j == 4 && !(_node60.Properties[j] is string))
                                    {
                                        float v = Convert.ToSingle(_node60.Properties[j]);
                                    }
                                    else if (j == 5 && !(_node60.Properties[j] is string))
                                    {
                                        float v = Convert.ToSingle(_node60.Properties[j]);
                                    }
                                    else
                                    {
                                        throw new System.ArgumentNullException();
                                    }
                                }
                                // UseMaterial becomes true only for a value exactly equal to 1.
                                // For example, 1 gives true, while 0 or 2 give false.
                                if (_nodeName == "UseMaterial")
                                {
                                    _newTexture.UseMaterial = _value == 1;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Children other than Properties60, such as FileName or Media, are copied
                        // as plain strings.
                        GetTexturePropertis(_node, _newTexture);
                    }
                }
            }
        }
        /// <summary>
        /// Reads a name-mode material with the same name/type handling as textures. Each
        /// Properties60 entry then supplies a name and up to three numbers, which are passed to
        /// SetMaterialPropertis. Children other than Properties60 are ignored.
        /// </summary>
        void ReadingMaterialNotIDs(Node element)
        {
            MaterialProperties _newMaterial = null;
            if (element.Properties.Count > 0)
            {
                string _name = "";
                long _iD;
                string _type = "";

                for (int j = 0; j < element.Properties.Count; j++)
                {
                    if (j == 0)
                    {
                        _name = element.Properties[j].ToString();
                    }
                    else if (j == 1)
                    {
                        _type = element.Properties[j].ToString();
                    }
                    else
                    {
                        throw new System.ArgumentNullException();
                    }
                }

                _iD = CreateNodeIDs();
                // NewMaterial returns the existing material when the generated ID is already
                // stored. _newMaterial may therefore be that earlier object.
                _newMaterial = NewMaterial(_name, _iD, _type);
                if (NodesIds.ContainsKey(_name))
                {
                    throw new System.NullReferenceException();
                }
                NodesIds.Add(_name, _newMaterial);
                // The ID is already in the table from NewMaterial, so this pair leaves it mapped
                // to _newMaterial.
                if (MaterialsProperties.ContainsKey(_newMaterial.ID))
                {
                    MaterialsProperties.Remove(_newMaterial.ID);
                }
                MaterialsProperties.Add(_newMaterial.ID, _newMaterial);
            }
            if (_newMaterial != null && element.Nodes.Count > 0)
            {
                foreach (Node _node in element.Nodes)
                {
                    if (_node == null)
                    {
                        continue;
                    }
                    if (_node.Name == "Properties60")
                    {
                        if (_node.Nodes.Count > 0)
                        {
                            foreach (Node _node70 in _node.Nodes)
                            {
                                // These are reset for every entry, so values do not carry over
                                // between entries here. Missing components stay 0.
                                string _nodeName = "";
                                float _valueA = 0;
                                float _valueB = 0;
                                float _valueC = 0;
                                if (_node70 != null)
                                {
                                    string _t = "";
                                    // Index 0 is the name, index 3 the first component (skipped if
                                    // it is a string), and indexes 4 and 5 the second and third.
                                    // Index 6 must be numeric. For example, ("DiffuseColor",
                                    // "Color", "", 0.8, 0.2, 0.1) yields 0.8, 0.2 and 0.1. A
                                    // string at 4 to 6, or an eighth property, throws.
                                    for (int j = 0; j < _node70.Properties.Count; j++)
                                    {
                                        _t += _node70.Properties[j].ToString() + "/";

                                        if (j == 0)
                                        {
                                            _nodeName = _node70.Properties[j].ToString();
                                        }
                                        else if (j == 1)
                                        {
                                            _node70.Properties[j].ToString();
                                        }
                                        else if (j == 2)
                                        {
                                            _node70.Properties[j].ToString();
                                        }
                                        else if (j == 3)
                                        {
                                            if (_node70.Properties[j] is string)
                                            {
                                                string u = _node70.Properties[j].ToString();
                                            }
                                            else
                                            {
                                                _valueA = Convert.ToSingle(_node70.Properties[j]);
                                            }
                                        }
                                        else if (j == 4 && !(_node70.Properties[j] is string))
                                        {
                                            _valueB = Convert.ToSingle(_node70.Properties[j]);
                                        }
                                        else if (j == 5 && !(_node70.Properties[j] is string))
                                        {
                                            _valueC = Convert.ToSingle(_node70.Properties[j]);
                                        }
                                        else if (j == 6 && !(_node70.Properties[j] is string))
                                        {
                                            float v = Convert.ToSingle(_node70.Properties[j]);
                                        }
                                        else
                                        {
                                            throw new System.ArgumentNullException();
                                        }
                                    }
                                }
                                // This is called even for a null entry. There the empty name
                                // matches no property, so the material is unchanged.
                                SetMaterialPropertis(_newMaterial, _nodeName, _valueA, _valueB, _valueC);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads a name-mode Model: it registers the model and takes local and geometric transforms
        /// from Properties60. It also builds a geometry from the Model's own Vertices,
        /// PolygonVertexIndex, normal and UV children, and links that geometry to the model with an
        /// OO connection.
        /// </summary>
        void ReadingModelNotIDs(Node element)
        {
            ModelProperties _newModel = null;
            GeometryProperties _newGeometry = null;
            if (element.Properties.Count > 0)
            {
                string _name = "";
                long _iD;
                string _type = "";

                for (int j = 0; j < element.Properties.Count; j++)
                {
                    if (j == 0)
                    {
                        _name = element.Properties[j].ToString();
                    }
                    else if (j == 1)
                    {
                        _type = element.Properties[j].ToString();
                    }
                    else
                    {
                        throw new System.ArgumentNullException();
                    }
                }

                _iD = CreateNodeIDs();
                _newModel = new ModelProperties(_name, _iD, _type);
                if (NodesIds.ContainsKey(_name))
                {
                    throw new System.NullReferenceException();
                }
                NodesIds.Add(_name, _newModel);
                // Replaces any model already stored under the same generated ID.
                if (Models.ContainsKey(_newModel.ID))
                {
                    Models.Remove(_newModel.ID);
                }
                Models.Add(_newModel.ID, _newModel);
            }
            // _newGeometry is shared across this child loop. A Vertices child creates it, and
            // later index, normal and UV children fill it.
            if (_newModel != null && element.Nodes.Count > 0)
            {
                foreach (Node _node in element.Nodes)
                {
                    if (_node == null)
                    {
                        continue;
                    }
                    if (_node.Name == "Properties60")
                    {
                        if (_node.Nodes.Count > 0)
                        {
                            // These are declared outside the entry loop. An entry with fewer than
                            // six properties reuses components from the previous entry. For
                            // example, a translation entry with only a value at index 3 keeps the
                            // previous entry's second and third values.
                            string _nodeName = "";
                            double _valueA = 0;
                            double _valueB = 0;
                            double _valueC = 0;
                            foreach (var _node70 in _node.Nodes)
                            {
                                if (_node70 == null)
                                {
                                    continue;
                                }
                                // Components come from indexes 3, 4 and 5. They pass through
                                // Convert.ToSingle, so they carry float precision even though they
                                // are stored as double.
                                for (int j = 0; j < _node70.Properties.Count; j++)
                                {
                                    if (j == 0)
                                    {
                                        _nodeName = _node70.Properties[j].ToString();
                                    }
                                    else if (j == 1)
                                    {
                                        _node70.Properties[j].ToString();
                                    }
                                    else if (j == 2)
                                    {
                                        _node70.Properties[j].ToString();
                                    }
                                    else if (j == 3)
                                    {
                                        if (_node70.Properties[j] is string)
                                        {
                                            string u = _node70.Properties[j].ToString();
                                        }
                                        else
                                        {
                                            _valueA = Convert.ToSingle(_node70.Properties[j]);
                                        }
                                    }
                                    else if (j == 4 && !(_node70.Properties[j] is string))
                                    {
                                        _valueB = Convert.ToSingle(_node70.Properties[j]);
                                    }
                                    else if (j == 5 && !(_node70.Properties[j] is string))
                                    {
                                        _valueC = Convert.ToSingle(_node70.Properties[j]);
                                    }
                                    else if (j == 6 && !(_node70.Properties[j] is string))
                                    {
                                        float v = Convert.ToSingle(_node70.Properties[j]);
                                    }
                                    else
                                    {
                                        throw new System.ArgumentNullException();
                                    }
                                }
                                // Only these six names change the model. Any other entry is read
                                // and has no effect.
                                if (_nodeName == "Lcl Translation")
                                {
                                    _newModel.Translation = new double[] { _valueA, _valueB, _valueC };
                                }
                                else if (_nodeName == "Lcl Rotation")
                                {
                                    _newModel.Rotation = new double[] { _valueA, _valueB, _valueC };
                                }
                                else if (_nodeName == "Lcl Scaling")
                                {
                                    _newModel.Scaling = new double[] { _valueA, _valueB, _valueC };
                                }
                                else if (_nodeName == "GeometricTranslation")
                                {
                                    // Any geometric entry sets HasGeometricTransform, even when
                                    // all three of its values are zero.
                                    _newModel.GeometricTranslation = new double[] { _valueA, _valueB, _valueC };
                                    _newModel.HasGeometricTransform = true;
                                }
                                else if (_nodeName == "GeometricRotation")
                                {
                                    _newModel.GeometricRotation = new double[] { _valueA, _valueB, _valueC };
                                    _newModel.HasGeometricTransform = true;
                                }
                                else if (_nodeName == "GeometricScaling")
                                {
                                    _newModel.GeometricScaling = new double[] { _valueA, _valueB, _valueC };
                                    _newModel.HasGeometricTransform = true;
                                }
                            }
                        }
                    }

                    // A second Vertices child in the same Model creates a second geometry and
                    // connection. The index, normal and UV children that follow then go to the new
                    // one.
                    if (_node.Name == "Vertices")
                    {
                        // The mesh name is the model object's string form with a suffix appended.
                        string _meshName = _newModel + "_Mesh";
                        long _meshID = -1;
                        string _meshType = "";

                        // The mesh gets its own random ID and is not added to NodesIds. File
                        // connections therefore cannot refer to it by name; only the link made
                        // below ties it to its model.
                        _meshID = CreateNodeIDs();
                        _newGeometry = new GeometryProperties(_meshName, _meshID, _meshType);
                        // A geometry whose generated ID is already stored is not added to
                        // Geometrys, but it is still filled and connected below.
                        if (!Geometrys.ContainsKey(_newGeometry.ID))
                        {
                            Geometrys.Add(_newGeometry.ID, _newGeometry);
                        }
                        // The mesh is the child and the model the parent. AddConnections drops the
                        // link if the generated child ID is 0.
                        AddConnections("OO", _meshID, _newModel.ID, "", "");
                        if (_node.Properties.Count > 0)
                        {
                            _newGeometry.Vertices = new List<double>();
                            // In this mode each number is a separate property rather than one
                            // array. All properties of the node are appended to Vertices in file
                            // order.
                            foreach (var item in _node.Properties)
                            {
                                float _valueA = Convert.ToSingle(item);
                                _newGeometry.Vertices.Add(_valueA);
                            }
                        }
                    }
                    // Relies on a Vertices child that appears earlier in the same Model. Without
                    // one, _newGeometry is null and this throws NullReferenceException. The same
                    // holds for the normal and UV blocks below.
                    if (_node.Name == "PolygonVertexIndex")
                    {
                        if (_node.Properties.Count > 0)
                        {
                            _newGeometry.PolygonVertexIndex = new List<int>();
                            foreach (var item in _node.Properties)
                            {
                                // Each value goes through float and is then cast to int, which
                                // truncates toward zero. Negative values keep their sign, so -3
                                // stays -3.
                                _newGeometry.PolygonVertexIndex.Add((int)Convert.ToSingle(item));
                            }
                        }
                    }
                    if (_node.Name == "LayerElementNormal")
                    {
                        foreach (var item in _node.Nodes)
                        {
                            if (item == null)
                            {
                                continue;
                            }
                            if (item.Name == "Normals")
                            {
                                if (item.Properties.Count > 0)
                                {
                                    // Each Normals child replaces the list, so only the last one
                                    // in the node is kept.
                                    _newGeometry.Normals = new List<double>();
                                    foreach (var itemValue in item.Properties)
                                    {
                                        _newGeometry.Normals.Add((float)Convert.ToSingle(itemValue));
                                    }
                                }
                            }
                        }
                    }
                    if (_node.Name == "LayerElementUV")
                    {
                        if (_node.Nodes.Count > 0)
                        {
                            foreach (var propertieItem in _node.Nodes)
                            {
                                if (propertieItem == null)
                                {
                                    continue;
                                }
                                if (propertieItem.Name == "UV")
                                {
                                    if (propertieItem.Properties.Count > 0)
                                    {
                                        // Each UV child replaces the list, and the same applies to
                                        // UVIndex below.
                                        _newGeometry.UV = new List<double>();
                                        foreach (var item_uv in propertieItem.Properties)
                                        {
                                            _newGeometry.UV.Add((float)Convert.ToSingle(item_uv));
                                        }
                                    }
                                }
                                if (propertieItem.Name == "UVIndex")
                                {
                                    if (propertieItem.Properties.Count > 0)
                                    {
                                        _newGeometry.UVIndex = new List<int>();
                                        foreach (var item_uv in propertieItem.Properties)
                                        {
                                            _newGeometry.UVIndex.Add((int)Convert.ToSingle(item_uv));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Takes the first four bytes of a new Guid as an unsigned 32-bit number widened to long.
        /// Results lie in 0 to 4294967295, are never negative, and are random rather than
        /// sequential, so two calls can in principle return the same value.
        /// </summary>
        public long CreateNodeIDs()
        {
            return BitConverter.ToUInt32(Guid.NewGuid().ToByteArray(), 0);
        }
        /// <summary>
        /// Only Creator children are read; every other header child is ignored.
        /// </summary>
        void ReadingHeader(Node node)
        {
            foreach (Node _node in node.Nodes)
            {
                if (_node == null)
                {
                    continue;
                }
                if (_node.Name == "Creator")
                {
                    ReadingCreatorPropertis(_node);
                }
            }
        }
        /// <summary>
        /// _gender holds property 0 of the Creator node, and only a non-empty value is stored as
        /// the author. Header.Add throws if a second Creator with a non-empty value is read.
        /// </summary>
        void ReadingCreatorPropertis(Node dataNode)
        {
            if (dataNode.Properties.Count > 0)
            {
                string _gender = "";
                for (int j = 0; j < dataNode.Properties.Count; j++)
                {
                    if (j == 0)
                    {
                        _gender = dataNode.Properties[j].ToString();
                    }
                }
                if (_gender != "")
                {
                    HeaderProperties _header = new HeaderProperties();
                    _header.HeaderName = _gender;
                    Header.Add(HeaderType.Author, _header);
                }
            }
        }

        /// <summary>
        /// 读取元素和模型
        /// </summary>
        /// <param name="node"></param>
        void ReadingProperties(Node node)
        {
            // Numeric-mode dispatcher, used when connections carry numbers. Geometry has its own
            // branch here, because in this mode mesh arrays live in Geometry nodes that
            // connections link to models.
            foreach (Node _node in node.Nodes)
            {
                if (_node == null)
                {
                    continue;
                }
                if (_node.Name == "Geometry")
                {
                    ReadingGeometry(_node);
                }
                else if (_node.Name == "Model")
                {
                    ReadingModel(_node);
                }
                else if (_node.Name == "Deformer" || _node.Name == "NodeAttribute" || _node.Name == "Pose" || _node.Name == "ControlSetPlug" ||
                    _node.Name == "Constraint" || _node.Name == "MotionBuilder_System" || _node.Name == "MotionBuilder_Generic" ||
                    _node.Name == "AnimationStack" || _node.Name == "AnimationLayer" || _node.Name == "AnimationCurve" || _node.Name == "AnimationCurveNode" ||
                    _node.Name == "Video" || _node.Name == "CollectionExclusive" || _node.Name == "GlobalShading" || _node.Name == "Shader" || _node.Name == "GroupExclusive" || _node.Name == "GlobalSettings" ||
                    _node.Name == "TimelineXTrack" || _node.Name == "GroupSelection" || _node.Name == "Folder" || _node.Name == "Object" || _node.Name == "ObjectMetaData" || _node.Name == "SceneInfo")
                {
                    ReadingUnsupportedElements(_node);
                }
                else if (_node.Name == "Material")
                {
                    ReadingMaterial(_node);
                }
                else if (_node.Name == "Texture")
                {
                    ReadingTexture(_node);
                }
                else
                {
                    CCLogger.LogError("Unsupported Elements = " + _node.Name);
                }
            }
        }

        /// <summary>
        /// At index 0 the node's own ID is taken instead of the property value, and index 1 is the
        /// name. Indexes 2 to 5 each overwrite _type, so the last one present wins; for example,
        /// properties (id, "X", "Null", "Extra") give the type "Extra". A seventh property throws.
        /// </summary>
        void ReadingUnsupportedElements(Node element)
        {
            if (element.Properties.Count > 0)
            {
                string _name = "";
                long _iD = -1;
                string _type = "";
                for (int j = 0; j < element.Properties.Count; j++)
                {
                    if (j == 0)
                    {
                        _iD = element.ID;
                    }
                    else if (j == 1)
                    {
                        _name = element.Properties[j].ToString();
                    }
                    else if (j == 2)
                    {
                        _type = element.Properties[j].ToString();
                    }
                    else if (j == 3)
                    {
                        _type = element.Properties[j].ToString();
                    }
                    else if (j == 4)
                    {
                        _type = element.Properties[j].ToString();
                    }
                    else if (j == 5)
                    {
                        _type = element.Properties[j].ToString();
                    }
                    else
                    {
                        throw new System.ArgumentNullException();
                    }
                }
                AddUnsupported(_name, _iD, _type);
            }
        }
        /// <summary>
        /// The last entry wins on a repeated ID. The earlier entry is removed first because
        /// Dictionary.Add throws on a duplicate key.
        /// </summary>
        UnsupportedProperties AddUnsupported(string name, long iD, string type)
        {
            UnsupportedProperties _unsupportedProperties = new UnsupportedProperties(name, iD, type);
            if (Unsupported.ContainsKey(_unsupportedProperties.ID))
            {
                Unsupported.Remove(_unsupportedProperties.ID);
            }
            Unsupported.Add(_unsupportedProperties.ID, _unsupportedProperties);
            return _unsupportedProperties;
        }
        /// <summary>
        /// Reads a numeric-mode texture: the ID comes from the node, the name is at index 1 and the
        /// type at 2, and a fourth property throws. Both Properties70 and Properties60 blocks are
        /// accepted, and other children go to GetTexturePropertis.
        /// </summary>
        void ReadingTexture(Node element)
        {
            TextureProperties _newTexture = null;
            if (element.Properties.Count > 0)
            {
                string _name = "";
                long _iD = -1;
                string _type = "";

                for (int j = 0; j < element.Properties.Count; j++)
                {
                    if (j == 0)
                    {
                        _iD = element.ID;
                    }
                    else if (j == 1)
                    {
                        _name = element.Properties[j].ToString();
                    }
                    else if (j == 2)
                    {
                        _type = element.Properties[j].ToString();
                    }
                    else
                    {
                        throw new System.ArgumentNullException();
                    }
                }

                _newTexture = AddTexture(_name, _iD, _type);
            }
            if (_newTexture != null && element.Nodes.Count > 0)
            {
                foreach (Node _node in element.Nodes)
                {
                    if (_node == null)
                    {
                        continue;
                    }
                    if (_node.Name == "Properties70" || _node.Name == "Properties60")
                    {
                        if (_node.Nodes.Count > 0)
                        {
                            // These are shared across entries, so an entry with fewer than five
                            // properties keeps the previous entry's name or value.
                            string _nodeName = "";
                            float _value = 0;
                            foreach (Node _node70 in _node.Nodes)
                            {
                                if (_node70 == null)
                                {
                                    continue;
                                }
                                // In this layout the value sits at index 4, one position later
                                // than in the name-mode Properties60 readers. Indexes 5 and 6
                                // accept strings or numbers, and an eighth property throws.
                                for (int j = 0; j < _node70.Properties.Count; j++)
                                {
                                    if (j == 0)
                                    {
                                        _nodeName = _node70.Properties[j].ToString();
                                    }
                                    else if (j == 1)
                                    {
                                        _node70.Properties[j].ToString();
                                    }
                                    else if (j == 2)
                                    {
                                        _node70.Properties[j].ToString();
                                    }
                                    else if (j == 3)
                                    {
                                        string _v = _node70.Properties[j].ToString();

                                    }
                                    else if (j == 4)
                                    {
                                        if (_node70.Properties[j] is string)
                                        {
                                            string u = _node70.Properties[j].ToString();
                                        }
                                        else
                                        {
                                            _value = Convert.ToSingle(_node70.Properties[j]);
                                        }
                                    }
                                    else if (j == 5)
                                    {
                                        if (_node70.Properties[j] is string)
                                        {
                                            string u = _node70.Properties[j].ToString();
                                        }
                                        else
                                        {
                                            float v = Convert.ToSingle(_node70.Properties[j]);
                                        }
                                    }
                                    else if (j == 6)
                                    {
                                        if (_node70.Properties[j] is string)
                                        {
                                            string u = _node70.Properties[j].ToString();
                                        }
                                        else
                                        {
                                            float v = Convert.ToSingle(_node70.Properties[j]);
                                        }
                                    }
                                    else
                                    {
                                        throw new System.ArgumentNullException();
                                    }
                                }
                                // As in the name-mode reader, only a value of exactly 1 turns
                                // UseMaterial on.
                                if (_nodeName == "UseMaterial")
                                {
                                    _newTexture.UseMaterial = _value == 1;
                                }
                            }
                        }
                    }
                    else
                    {
                        GetTexturePropertis(_node, _newTexture);
                    }
                }
            }
        }

        /// <summary>
        /// 获取纹理属性
        /// </summary>
        void GetTexturePropertis(Node textureElement, TextureProperties texture)
        {
            // Copies property 0 of four known child kinds as strings. Other child names, and these
            // kinds with no properties, leave the texture unchanged.
            if (textureElement.Name == "TextureName")
            {
                if (textureElement.Properties.Count > 0)
                    texture.TextureName = textureElement.Properties[0].ToString();
            }
            else if (textureElement.Name == "Media")
            {
                if (textureElement.Properties.Count > 0)
                    texture.Media = textureElement.Properties[0].ToString();
            }
            else if (textureElement.Name == "FileName")
            {
                if (textureElement.Properties.Count > 0)
                    texture.FileName = textureElement.Properties[0].ToString();
            }
            else if (textureElement.Name == "RelativeFilename")  //相对路徑
            {
                if (textureElement.Properties.Count > 0)
                    texture.RelativeFilename = textureElement.Properties[0].ToString();
            }
        }
        /// <summary>
        /// Uses Add without a check, so a second texture with an existing ID throws
        /// ArgumentException. AddModel and AddUnsupported replace instead, and NewMaterial keeps
        /// the first.
        /// </summary>
        TextureProperties AddTexture(string name, long iD, string type)
        {
            TextureProperties _textureProperties = new TextureProperties(name, iD, type);
            Textures.Add(_textureProperties.ID, _textureProperties);
            return _textureProperties;
        }
        /// <summary>
        /// Reads a numeric-mode material with the same ID/name/type layout as textures. Only
        /// Properties70 blocks are read; Properties60 and other children are ignored.
        /// </summary>
        void ReadingMaterial(Node element)
        {
            MaterialProperties _newMaterial = null;
            if (element.Properties.Count > 0)
            {
                string _name = "";
                long _iD = -1;
                string _type = "";

                for (int j = 0; j < element.Properties.Count; j++)
                {
                    if (j == 0)
                    {
                        _iD = element.ID;
                    }
                    else if (j == 1)
                    {
                        _name = element.Properties[j].ToString();
                    }
                    else if (j == 2)
                    {
                        _type = element.Properties[j].ToString();
                    }
                    else
                    {
                        throw new System.ArgumentNullException();
                    }
                }

                // NewMaterial may hand back an earlier material with the same ID. The properties
                // below are then written onto that earlier material.
                _newMaterial = NewMaterial(_name, _iD, _type);
            }
            if (_newMaterial != null && element.Nodes.Count > 0)
            {
                foreach (Node _node in element.Nodes)
                {
                    if (_node == null)
                    {
                        continue;
                    }
                    if (_node.Name == "Properties70")
                    {
                        if (_node.Nodes.Count > 0)
                        {
                            foreach (Node _node70 in _node.Nodes)
                            {
                                string _nodeName = "";
                                float _valueA = 0;
                                float _valueB = 0;
                                float _valueC = 0;
                                if (_node70 != null)
                                {
                                    string _t = "";
                                    // Index 0 is the name, index 4 the first component, and 5 and
                                    // 6 the second and third. A string at 5 or 6, or any eighth
                                    // property, is written to the Unity log with its index and
                                    // then throws. For example, ("Opacity", "double", "Number",
                                    // "", 0.5) sets Opacity to 0.5.
                                    for (int j = 0; j < _node70.Properties.Count; j++)
                                    {
                                        if (j == 0)
                                        {
                                            _nodeName = _node70.Properties[j].ToString();
                                        }
                                        else if (j == 1)
                                        {
                                            _node70.Properties[j].ToString();
                                        }
                                        else if (j == 2)
                                        {
                                            _node70.Properties[j].ToString();
                                        }
                                        else if (j == 3)
                                        {
                                            _t += _node70.Properties[j].ToString();
                                        }
                                        else if (j == 4)
                                        {
                                            if (_node70.Properties[j] is string)
                                            {
                                                string u = _node70.Properties[j].ToString();
                                            }
                                            else
                                            {
                                                // A string at index 4 is ignored and leaves the
                                                // first component at 0.
                                                _valueA = Convert.ToSingle(_node70.Properties[j]);
                                            }
                                        }
                                        else if (j == 5 && !(_node70.Properties[j] is string))
                                        {
                                            _valueB = Convert.ToSingle(_node70.Properties[j]);
                                        }
                                        else if (j == 6 && !(_node70.Properties[j] is string))
                                        {
                                            _valueC = Convert.ToSingle(_node70.Properties[j]);
                                        }
                                        else
                                        {
                                            Debug.Log(j + "/" + _node70.Properties[j].ToString());
                                            throw new System.ArgumentNullException();
                                        }
                                    }
                                }
                                SetMaterialPropertis(_newMaterial, _nodeName, _valueA, _valueB, _valueC);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Maps a property name to a material field, and unknown names are ignored. DiffuseColor
        /// and AmbientColor get an alpha of 1 appended, so 0.8, 0.2, 0.1 becomes {0.8, 0.2, 0.1,
        /// 1}. The other colours stay at three components, and scalar properties use valueA only.
        /// </summary>
        void SetMaterialPropertis(MaterialProperties material, string PropertiesName, float valueA, float valueB, float valueC)
        {
            if (PropertiesName == "DiffuseColor")
            {
                material.DiffuseColor = new float[] { valueA, valueB, valueC, 1f };
            }
            else if (PropertiesName == "AmbientColor")
            {
                material.AmbientColor = new float[] { valueA, valueB, valueC, 1f };
            }
            else if (PropertiesName == "AmbientFactor")
            {
                material.AmbientFactor = valueA;
            }
            else if (PropertiesName == "BumpFactor")
            {
                material.BumpFactor = valueA;
            }
            else if (PropertiesName == "SpecularColor")
            {
                material.SpecularColor = new float[] { valueA, valueB, valueC };
            }
            else if (PropertiesName == "SpecularFactor")
            {
                material.SpecularFactor = valueA;
            }
            else if (PropertiesName == "Shininess")
            {
                material.Shininess = valueA;
            }
            else if (PropertiesName == "ShininessExponent")
            {
                material.ShininessExponent = valueA;
            }
            else if (PropertiesName == "ReflectionColor")
            {
                material.ReflectionColor = new float[] { valueA, valueB, valueC };
            }
            else if (PropertiesName == "ReflectionFactor")
            {
                material.ReflectionFactor = valueA;
            }
            else if (PropertiesName == "Emissive")
            {
                material.Emissive = new float[] { valueA, valueB, valueC };
            }
            else if (PropertiesName == "Ambient")
            {
                material.Ambient = new float[] { valueA, valueB, valueC };
            }
            else if (PropertiesName == "Diffuse")
            {
                material.Diffuse = new float[] { valueA, valueB, valueC };
            }
            else if (PropertiesName == "Opacity")
            {
                material.Opacity = valueA;
            }
            else if (PropertiesName == "TransparencyFactor")
            {
                material.TransparencyFactor = valueA;
            }
        }
        /// <summary>
        /// The first material wins on a repeated ID: the stored one is returned and the new object
        /// is discarded. Callers then fill the earlier material.
        /// </summary>
        MaterialProperties NewMaterial(string name, long iD, string type)
        {
            MaterialProperties _materialProperties = new MaterialProperties(name, iD, type);
            if (MaterialsProperties.ContainsKey(_materialProperties.ID))
            {
                return MaterialsProperties[_materialProperties.ID];
            }
            MaterialsProperties.Add(_materialProperties.ID, _materialProperties);
            return _materialProperties;
        }
        /// <summary>
        /// Reads a numeric-mode model, taking transforms from Properties70 only. Unlike the
        /// name-mode reader, it also picks up PreRotation and reads no mesh data, since geometry
        /// arrives in separate Geometry nodes.
        /// </summary>
        void ReadingModel(Node element)
        {
            ModelProperties _newModel = null;
            if (element.Properties.Count > 0)
            {
                string _name = "";
                long _iD = -1;
                string _type = "";

                for (int j = 0; j < element.Properties.Count; j++)
                {
                    if (j == 0)
                    {
                        _iD = element.ID;
                    }
                    else if (j == 1)
                    {
                        _name = element.Properties[j].ToString();
                    }
                    else if (j == 2)
                    {
                        _type = element.Properties[j].ToString();
                    }
                    else
                    {
                        throw new System.ArgumentNullException();
                    }
                }

                _newModel = AddModel(_name, _iD, _type);
            }
            if (_newModel != null && element.Nodes.Count > 0)
            {
                foreach (Node _node in element.Nodes)
                {
                    if (_node == null)
                    {
                        continue;
                    }
                    if (_node.Name == "Properties70")
                    {
                        if (_node.Nodes.Count > 0)
                        {
                            // These are declared outside the entry loop, so components from one
                            // entry carry over into a later, shorter entry.
                            string _nodeName = "";
                            double _valueA = 0;
                            double _valueB = 0;
                            double _valueC = 0;
                            foreach (var _node70 in _node.Nodes)
                            {
                                if (_node70 == null)
                                {
                                    continue;
                                }
                                // Components are read from indexes 4, 5 and 6. When a string
                                // appears at 5 or 6, or there are more than seven properties, the
                                // exception message carries the index and the offending value.
                                for (int j = 0; j < _node70.Properties.Count; j++)
                                {
                                    if (j == 0)
                                    {
                                        _nodeName = _node70.Properties[j].ToString();
                                    }
                                    else if (j == 1)
                                    {
                                        _node70.Properties[j].ToString();
                                    }
                                    else if (j == 2)
                                    {
                                        _node70.Properties[j].ToString();
                                    }
                                    else if (j == 3)
                                    {
                                        string _v = _node70.Properties[j].ToString();

                                    }
                                    else if (j == 4)
                                    {
                                        if (_node70.Properties[j] is string)
                                        {
                                            string u = _node70.Properties[j].ToString();
                                        }
                                        else
                                        {
                                            _valueA = Convert.ToSingle(_node70.Properties[j]);
                                        }
                                    }
                                    else if (j == 5 && !(_node70.Properties[j] is string))
                                    {
                                        _valueB = Convert.ToSingle(_node70.Properties[j]);
                                    }
                                    else if (j == 6 && !(_node70.Properties[j] is string))
                                    {
                                        _valueC = Convert.ToSingle(_node70.Properties[j]);
                                    }
                                    else
                                    {
                                        throw new System.ArgumentNullException(j + "/" + _node70.Properties[j].ToString());
                                    }
                                }
                                // Only these seven names change the model. Each vector is built
                                // fresh from the three components read for the entry.
                                if (_nodeName == "Lcl Translation")
                                {
                                    _newModel.Translation = new double[] { _valueA, _valueB, _valueC };
                                }
                                else if (_nodeName == "Lcl Rotation")
                                {
                                    _newModel.Rotation = new double[] { _valueA, _valueB, _valueC };
                                }
                                else if (_nodeName == "Lcl Scaling")
                                {
                                    _newModel.Scaling = new double[] { _valueA, _valueB, _valueC };
                                }
                                else if (_nodeName == "PreRotation")
                                {
                                    _newModel.PreRotation = new double[] { _valueA, _valueB, _valueC };
                                }
                                else if (_nodeName == "GeometricTranslation")
                                {
                                    _newModel.GeometricTranslation = new double[] { _valueA, _valueB, _valueC };
                                    _newModel.HasGeometricTransform = true;
                                }
                                else if (_nodeName == "GeometricRotation")
                                {
                                    _newModel.GeometricRotation = new double[] { _valueA, _valueB, _valueC };
                                    _newModel.HasGeometricTransform = true;
                                }
                                else if (_nodeName == "GeometricScaling")
                                {
                                    _newModel.GeometricScaling = new double[] { _valueA, _valueB, _valueC };
                                    _newModel.HasGeometricTransform = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The last model wins on a repeated ID. The old entry is removed so that Dictionary.Add
        /// does not throw.
        /// </summary>
        ModelProperties AddModel(string name, long iD, string type)
        {
            ModelProperties _modelProperties = new ModelProperties(name, iD, type);
            if (Models.ContainsKey(_modelProperties.ID))
            {
                Models.Remove(_modelProperties.ID);
            }
            Models.Add(_modelProperties.ID, _modelProperties);
            return _modelProperties;
        }
        /// <summary>
        /// Reads a numeric-mode geometry. Each data child holds one array in property 0, which is
        /// converted element by element. A first property that is not an array leaves the matching
        /// field unset, without error.
        /// </summary>
        void ReadingGeometry(Node element)
        {
            GeometryProperties _newGeometry = null;
            if (element.Properties.Count > 0)
            {
                string _name = "";
                long _iD = -1;
                string _type = "";

                for (int j = 0; j < element.Properties.Count; j++)
                {
                    if (j == 0)
                    {
                        _iD = element.ID;
                    }
                    else if (j == 1)
                    {
                        _name = element.Properties[j].ToString();
                    }
                    else if (j == 2)
                    {
                        _type = element.Properties[j].ToString();
                    }
                    else
                    {
                        throw new System.ArgumentNullException();
                    }
                }

                _newGeometry = AddGeometry(_name, _iD, _type);
            }
            // Every child is checked against each name below in turn. A child with an unlisted
            // name is skipped.
            if (_newGeometry != null)
            {
                foreach (Node _node in element.Nodes)
                {
                    if (_node == null)
                    {
                        continue;
                    }
                    if (_node.Name == "GeometryVersion")
                    {
                        // Reads property 0 without a count check, so the node must have at least
                        // one property. The value is truncated to an int after passing through
                        // float.
                        _newGeometry.GeometryVersion = (int)Convert.ToSingle(_node.Properties[0]);
                    }
                    if (_node.Name == "Vertices")
                    {
                        if (_node.Properties.Count > 0)
                        {
                            // In this mode the numbers arrive as one array object in property 0.
                            // The name-mode reader instead takes one value per property.
                            Array _valueArray = _node.Properties[0] as Array;
                            if (_valueArray != null)
                            {
                                _newGeometry.Vertices = new List<double>();
                                foreach (var item in _valueArray)
                                {
                                    // Values pass through float, so coordinates keep only single
                                    // precision in the double list.
                                    _newGeometry.Vertices.Add(Convert.ToSingle(item));
                                }
                            }
                        }
                    }
                    if (_node.Name == "PolygonVertexIndex")
                    {
                        if (_node.Properties.Count > 0)
                        {
                            Array _valueArray = _node.Properties[0] as Array;
                            if (_valueArray != null)
                            {
                                _newGeometry.PolygonVertexIndex = new List<int>();
                                foreach (var item in _valueArray)
                                {
                                    // Each index is truncated to an int after passing through
                                    // float, and negative entries keep their sign.
                                    _newGeometry.PolygonVertexIndex.Add((int)Convert.ToSingle(item));
                                }
                            }
                        }
                    }
                    if (_node.Name == "Edges")
                    {
                        if (_node.Properties.Count > 0)
                        {
                            Array _valueArray = _node.Properties[0] as Array;
                            if (_valueArray != null)
                            {
                                _newGeometry.Edges = new List<int>();
                                foreach (var item in _valueArray)
                                {
                                    _newGeometry.Edges.Add((int)Convert.ToSingle(item));
                                }
                            }
                        }
                    }
                    // Each Normals child replaces the list, so with several normal layers only the
                    // last one read is kept.
                    if (_node.Name == "LayerElementNormal")
                    {
                        if (_node.Nodes.Count > 0)
                        {
                            foreach (var item in _node.Nodes)
                            {
                                if (item == null)
                                {
                                    continue;
                                }
                                if (item.Name == "Normals")
                                {
                                    if (item.Properties.Count > 0)
                                    {
                                        Array _valueArray = item.Properties[0] as Array;
                                        if (_valueArray != null)
                                        {
                                            _newGeometry.Normals = new List<double>();
                                            foreach (var itemValue in _valueArray)
                                            {
                                                _newGeometry.Normals.Add(Convert.ToSingle(itemValue));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The UV and UVIndex children are filled separately, and a later UV layer
                    // replaces the lists of an earlier one.
                    if (_node.Name == "LayerElementUV")
                    {
                        if (_node.Nodes.Count > 0)
                        {
                            foreach (var propertieItem in _node.Nodes)
                            {
                                if (propertieItem == null)
                                {
                                    continue;
                                }
                                if (propertieItem.Name == "UV")
                                {
                                    if (propertieItem.Properties.Count > 0)
                                    {
                                        Array _valueArray = propertieItem.Properties[0] as Array;
                                        if (_valueArray != null)
                                        {
                                            _newGeometry.UV = new List<double>();
                                            foreach (var item in _valueArray)
                                            {
                                                _newGeometry.UV.Add(Convert.ToSingle(item));
                                            }
                                        }
                                    }
                                }
                                if (propertieItem.Name == "UVIndex")
                                {
                                    if (propertieItem.Properties.Count > 0)
                                    {
                                        Array _valueArray = propertieItem.Properties[0] as Array;
                                        if (_valueArray != null)
                                        {
                                            _newGeometry.UVIndex = new List<int>();
                                            foreach (var item in _valueArray)
                                            {
                                                _newGeometry.UVIndex.Add((int)Convert.ToSingle(item));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (_node.Name == "LayerElementMaterial" && _node.Nodes.Count > 0)
                    {
                        foreach (var elementNode in _node.Nodes)
                        {
                            if (elementNode == null)
                            {
                                continue;
                            }
                            if (elementNode.Name == "Materials" && elementNode.Properties.Count > 0)
                            {
                                Array _valueArray = elementNode.Properties[0] as Array;
                                if (_valueArray != null)
                                {
                                    // Material indices get the same float-then-int conversion as
                                    // the other index arrays. A later Materials child replaces the
                                    // list.
                                    _newGeometry.MaterialsMeshID = new List<int>();
                                    foreach (var item in _valueArray)
                                    {
                                        _newGeometry.MaterialsMeshID.Add((int)Convert.ToSingle(item));
                                    }
                                }
                            }
                        }
                    }
                }


            }
        }
        /// <summary>
        /// On a repeated ID the stored geometry stays in place. The new object is returned without
        /// being stored, so data read into it is not reachable through Geometrys.
        /// </summary>
        GeometryProperties AddGeometry(string name, long iD, string type)
        {
            GeometryProperties _geometryProperties = new GeometryProperties(name, iD, type);
            if (!Geometrys.ContainsKey(_geometryProperties.ID))
            {
                Geometrys.Add(_geometryProperties.ID, _geometryProperties);
            }
            return _geometryProperties;
        }
        /// <summary>
        /// 读取连接
        /// </summary>
        void ReadingConnections(Node node)
        {
            // Turns each C or Connect entry into a ConnectionsProperties object. Property 0 must
            // be the string kind, 1 the child, 2 the parent, and 3 to 5 optional strings. A
            // non-string at 0 or 3 to 5, or a seventh property, throws.
            foreach (Node _node in node.Nodes)
            {
                if (_node == null)
                {
                    continue;
                }
                if (_node.Name == "C" || _node.Name == "Connect")
                {
                    if (_node.Properties.Count > 0)
                    {
                        string _name = "";

                        long _childrenID = -1;
                        long _parentID = -1;

                        string _comment = "";
                        string _comment2 = "";

                        for (int j = 0; j < _node.Properties.Count; j++)
                        {
                            if (j == 0)
                            {
                                if (_node.Properties[j] is string)
                                {
                                    _name = _node.Properties[j].ToString();
                                }
                                else
                                {
                                    throw new System.ArgumentNullException();
                                }
                            }
                            else if (j == 1)
                            {
                                // A string child is looked up by exact name in NodesIds. If it is
                                // not found, the ID stays -1 and AddConnections later drops the
                                // link. A non-string uses the node's own IDChild rather than the
                                // property value.
                                if (_node.Properties[j] is string)
                                {
                                    // 获取 FBX 唯一 Guid 后转换未可为 ly 使用值
                                    string _nodeIDs = _node.Properties[j].ToString();
                                    _childrenID = -1;
                                    foreach (var item in NodesIds)
                                    {
                                        if (item.Key == _nodeIDs)
                                        {
                                            _childrenID = item.Value.ID;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    _childrenID = _node.IDChild;
                                }

                            }
                            else if (j == 2)
                            {
                                if (_node.Properties[j] is string)
                                {
                                    // 获取 FBX 唯一 Guid 后转换未可为 ly 使用值
                                    string _nodeIDs = _node.Properties[j].ToString();
                                    // The parent defaults to 0, which is kept both for
                                    // Model::Scene and for names not found in NodesIds.
                                    // AddConnections accepts 0 as a parent, so these links attach
                                    // to the root. For example, ("OO", "Model::Box",
                                    // "Model::Scene") yields Box's generated ID as the child and 0
                                    // as the parent, provided NodesIds holds Model::Box.
                                    _parentID = -0;
                                    if (_nodeIDs == "Model::Scene")
                                    {
                                    }
                                    else
                                    {
                                        foreach (var item in NodesIds)
                                        {
                                            if (item.Key == _nodeIDs)
                                            {
                                                _parentID = item.Value.ID;
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // In numeric mode the parent comes from the node's IDParent
                                    // rather than from the property value.
                                    _parentID = _node.IDParent;
                                }
                            }
                            else if (j == 3)
                            {
                                if (_node.Properties[j] is string)
                                {
                                    _comment = _node.Properties[j].ToString();
                                }
                                else
                                {
                                    throw new System.ArgumentNullException();
                                }
                            }
                            else if (j == 4 || j == 5)
                            {
                                // Properties 4 and 5 both write _comment2, so when both are
                                // present the later one is kept.
                                if (_node.Properties[j] is string)
                                {
                                    _comment2 = _node.Properties[j].ToString();
                                }
                                else
                                {
                                    throw new System.ArgumentNullException();
                                }
                            }
                            else
                            {
                                throw new System.ArgumentNullException();
                            }
                        }
                        // A child of 0 is skipped here. Negative children, such as an unresolved
                        // name, and negative parents are rejected inside AddConnections.
                        if (_childrenID != 0)
                        {
                            AddConnections(_name, _childrenID, _parentID, _comment, _comment2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 添加连接
        /// </summary>
        /// <param name="name"></param>
        /// <param name="childrenID"></param>
        /// <param name="parentID"></param>
        /// <param name="comment"></param>
        void AddConnections(string name, long childrenID, long parentID, string comment = "", string comment2 = "")
        {
            // Rejects a child ID of 0 or less and any negative parent. A parent of 0 is accepted,
            // while an unresolved child of -1 is dropped silently.
            if (childrenID <= 0 || parentID < 0)
            {
                return;
            }

            // Entries are only appended, so order follows the file and repeated links in the file
            // become repeated list entries.
            ConnectionsProperties _connectionsProperties = new ConnectionsProperties(name, childrenID, parentID, comment, comment2);
            Connections.Add(_connectionsProperties);
        }
    }
}
