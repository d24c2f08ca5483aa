/*
 * Builds an in-memory FBX 7.4 document from a CollectionModelData scene collection and a target
 * path, as a tree of named Node objects that each hold ordered Properties and child Nodes.
 * CreateData is the entry point: it first stores the collection, the path and the application
 * version in fields, then calls one builder per top-level section, and those builders read the
 * stored fields. Header, global settings and the per-type property templates come from constants
 * and fixed literals. The Objects and Connections sections walk the collection's geometry, models,
 * materials, textures and component links. Every node is made through the AddNode overloads, which
 * add their arguments to Properties in call order.
 */
using System;
using System.Collections.Generic;
using MellaRix;
using CAD2VR.FBXImport;

namespace CAD2VR.FBXExport
{
    /// <summary>
    /// CreateData overwrites the per-export fields on each call, so one instance builds one
    /// document at a time, and a second call replaces the state the first one used.
    /// </summary>
    public class CreateFBXData
    {
        #region creating FBX Data

        /// <summary>
        /// Set by CreateData and read by the Objects and Connections builders; until CreateData
        /// runs it is null.
        /// </summary>
        private CollectionModelData _collectData;
        
        /// <summary>
        /// The returned FBXData is built fresh on each call; path ends up twice in the SceneInfo
        /// Properties70 block, as DocumentUrl and SrcDocumentUrl.
        /// </summary>
        public FBXData CreateData(CollectionModelData collectData, string path)
        {
            // These three assignments must come before the initializer below, because the header,
            // SceneInfo, Objects and Connections builders called inside it read _collectData,
            // _documentUrl and _createdAuthorVersion.
            _collectData = collectData;
            _documentUrl = path;
            _createdAuthorVersion = VersionUtility.GetVersion();
            // The collection initializer adds to FBXData.Nodes in the listed order, so this list
            // fixes the order of the top-level sections in the result; Version v7_4 matches the
            // 7400 written by the header's FBXVersion child.
            FBXData fbxData = new FBXData {
                    Nodes =
                    {
                        CreatingHeaderData(),
                        CreatingFileIdData(),
                        CreatingCreationTimeData(),
                        CreatingCreatorData(),
                        CreatingGlobalSettingsData(),
                        CreatingDocumentsData(),
                        CreatingReferencesData(),
                        CreatingDefinitionsData(),
                        CreatingObjectsData(),
                        CreatingConnectionsData(),
                        CreatingTakesData()
                    },
                    Version = FbxVersion.v7_4
            };
            return fbxData;
        }

        #region creating FBX Data From Node

        #region other creator
        
        /// <summary>
        /// Top-level Creator node, carrying the same _creator constant that the header writes in
        /// its own Creator child.
        /// </summary>
        private Node CreatingCreatorData()
        {
            return AddNode("Creator", _creator);
        }
        
        /// <summary>
        /// Writes a fixed string instead of reading the clock, so this node is the same in every
        /// export; only the header's CreationTimeStamp takes the current time.
        /// </summary>
        private Node CreatingCreationTimeData() {
            return AddNode("CreationTime", "1970-01-01 10:00:00:000");
        }
        
        /// <summary>
        /// The array literal is an int[] of sixteen elements, added as one array property; it is
        /// the same in every export.
        /// </summary>
        private Node CreatingFileIdData() {
            var fileId = new [] {40, 179, 42, 235, 182, 36, 204, 194, 191, 200, 176, 42, 169, 43, 252, 241};
            return AddNode("FileId", fileId);
        }
        
        /// <summary>
        /// Takes has one Current child whose only property is an empty string, so the document
        /// names no current take.
        /// </summary>
        private Node CreatingTakesData()
        {
            return AddNode("Takes", CreatingTakesChildNode());
        }
        
        private List<Node> CreatingTakesChildNode()
        {
            return new List<Node> {AddNode("Current", "")};
        }
        
        private Node CreatingConnectionsData()
        {
            return AddNode("Connections", CreatingConnectionsChildNode());
        }
        
        /// <summary>
        /// Emits one "C" node per entry of ComponentsContainer, in the order that container
        /// enumerates; an empty container gives a Connections node with no children.
        /// </summary>
        private List<Node> CreatingConnectionsChildNode()
        {
            var nodes = new List<Node>();
            // Each connection's properties are, in order: the Name text, ChildrenID, ParentID and,
            // when Comment is non-empty, the Comment text as a fourth property.
            foreach (var item in _collectData.ComponentsContainer)
            {
                if (item.Comment != "")
                {
                    // Four properties after the name make this call bind to a five-parameter
                    // AddNode overload, so the argument types decide which forwarding overload is
                    // used.
                    nodes.Add(AddNode("C", item.Name.ToString(), item.ChildrenID,
                        item.ParentID, item.Comment.ToString()));
                }
                else if (item.Comment != "" && item.Comment2 != "")
                {
                    nodes.Add(AddNode("C", item.Name.ToString(), item.ChildrenID,
                        item.ParentID, item.Comment.ToString(), item.Comment.ToString()));
                }
                else
                    nodes.Add(AddNode("C",item.Name.ToString(),item.ChildrenID,item.ParentID));
            }
            return nodes;
        }
        #endregion
        #region Object Data
        /// <summary>
        /// Objects wraps every object node from the collection under one top-level node.
        /// </summary>
        private Node CreatingObjectsData()
        {
            return AddNode("Objects", CreatingObjectsChildNode());
        }
        
        /// <summary>
        /// Здесь создается информация о тэгах
        /// </summary>
        private List<Node> CreatingObjectsChildNode()
        {
            // The output is ordered by kind: all geometries, then models, then materials, then
            // textures, each group in its dictionary's enumeration order.
            var objectsChildNodes = new List<Node>();
            foreach (var item in _collectData.Geometry)
            {
                // Properties are the key as the object id, a "Geometry::" prefixed name and the
                // class "Mesh"; for key 100 and Name "Cube" they are 100, "Geometry::Cube",
                // "Mesh".
                objectsChildNodes.Add(AddNode("Geometry", 
                    CreatingGeometryChildNode(item.Value),
                    item.Key, 
                    "Geometry::" + item.Value.Name,
                    "Mesh"
                    ));
            }
            foreach (var item in _collectData.Models)
            {
                // Model nodes use the same id, prefixed name and "Mesh" layout as geometry nodes,
                // with children from the model's transform data.
                objectsChildNodes.Add(AddNode("Model", 
                    CreatingModelsChildNode(item.Value), 
                    item.Key, 
                    "Model::" + item.Value.Name,
                    "Mesh"                    
                ));
            }
            foreach (var item in _collectData.MaterialProperties)
            {
                // The material name comes from the key, not from a Name field: key 7 gives
                // "Material::7"; the class property is an empty string.
                objectsChildNodes.Add(AddNode("Material", 
                    CreatingMaterialPropertiesChildNode(item.Value),
                    item.Key,
                    "Material::" + item.Key.ToString(),
                    ""
                ));
            }
            foreach (var item in _collectData.TextureProperties)
            {
                // Texture nodes take only two properties, the key and Value.Name exactly as
                // stored, with no prefix and no class.
                objectsChildNodes.Add(AddNode("Texture",
                    CreatingTexturePropertiesChildNode(item.Value),
                    item.Key,
                    item.Value.Name
                ));
            }
            return objectsChildNodes;
        }

        /// <summary>
        /// Children are a fixed type and version 202, the three name and path strings from
        /// TextureProperties in that order, and a one-entry Properties70 block.
        /// </summary>
        private List<Node> CreatingTexturePropertiesChildNode(TextureProperties item)
        {
            var nodes = new List<Node>
            {
                AddNode("Type", "TextureVideoClip"),
                AddNode("Version", 202),
                AddNode("TextureName", item.TextureName),
                AddNode("Media", item.Media),
                AddNode("RelativeFilename", item.RelativeFilename),
                AddNode("Properties70", CreatingTextureProperties70Node())
            };
            return nodes;
        }
        
        private List<Node> CreatingTextureProperties70Node()
        {
            // The trailing 1 binds the int overload, so the value is stored as Int32 after the
            // name, type and two empty strings.
            var nodes = new List<Node>
            {
                AddNode(
                    //ProperyName, type, flag
                    "P",
                    "UseMaterial",
                    "bool", 
                    "",
                    "", 
                    //Value
                    1
                )
            };
            return nodes;
        }
        
        /// <summary>
        /// Fixed version 102, Phong shading and MultiLayer 0 come first, followed by the
        /// per-material overrides built from item.
        /// </summary>
        private List<Node> CreatingMaterialPropertiesChildNode(MaterialProperties item)
        {
            var nodes = new List<Node>
            {
                AddNode("Version", 102),
                
                AddNode("ShadingModel", "Phong"),
                AddNode("MultiLayer", 0),
                AddNode("Properties70", CreatingMaterialProperties70Node(item))
            };
            return nodes;
        }
        
        private List<Node> CreatingMaterialProperties70Node(MaterialProperties item)
        {
            // Each entry is added only when its source is set: arrays when non-null, numbers when
            // non-zero, so a value of exactly 0, such as Opacity 0, writes no node at all; every
            // array read here is indexed 0 to 2, so it needs at least three elements.
            var nodes = new List<Node>();
            if (item.AmbientColor != null)
                nodes.Add(AddNode("P", "AmbientColor", "Color", "", "A", item.AmbientColor[0], item.AmbientColor[1], item.AmbientColor[2]));
            if (item.DiffuseColor != null)
                nodes.Add(AddNode("P", "DiffuseColor", "Color", "", "A", item.DiffuseColor[0], item.DiffuseColor[1], item.DiffuseColor[2]));
            // Colour and factor entries use the layout name, type, empty subtype, flag "A",
            // values; BumpFactor and Opacity below use type "double", subtype "Number" and an
            // empty flag instead.
            if (item.AmbientFactor != 0)
                nodes.Add(AddNode("P", "AmbientFactor", "Number", "", "A", item.AmbientFactor));
            if (item.BumpFactor != 0)
                nodes.Add(AddNode("P", "BumpFactor", "double", "Number", "",item.BumpFactor));
            if (item.SpecularColor != null)
                nodes.Add(AddNode("P", "SpecularColor", "Color", "", "A", item.SpecularColor[0], item.SpecularColor[1], item.SpecularColor[2]));
            if (item.SpecularColor != null)
                    nodes.Add(AddNode("P", "SpecularFactor", "Number", "", "A", item.SpecularFactor));
            if (item.Shininess != 0)
                nodes.Add(AddNode("P", "Shininess", "Number", "", "A", item.Shininess));
            if (item.ShininessExponent != 0)
                nodes.Add(AddNode("P", "ShininessExponent", "Number", "", "A", item.ShininessExponent));
            if (item.ReflectionColor != null)
                nodes.Add(AddNode("P", "ReflectionFactor", "Number", "", "A", item.ReflectionFactor));
            // Emissive, Ambient and Diffuse are written as Vector3D entries with subtype Vector,
            // separate from the Color entries above that carry the same kind of data.
            if (item.Emissive != null)
                nodes.Add(AddNode("P", "Emissive", "Vector3D", "Vector", "", item.Emissive[0], item.Emissive[1], item.Emissive[2]));
            if (item.Ambient != null)
                nodes.Add(AddNode("P", "Ambient", "Vector3D", "Vector", "", item.Ambient[0], item.Ambient[1], item.Ambient[2]));
            if (item.Diffuse != null) 
                nodes.Add(AddNode("P", "Diffuse", "Vector3D", "Vector", "", item.Diffuse[0], item.Diffuse[1], item.Diffuse[2]));
            if (item.Opacity != 0)
                nodes.Add(AddNode("P", "Opacity", "double", "Number", "", item.Opacity));
            return nodes;
        }
        
        /// <summary>
        /// Children are version 232, the per-model Properties70 block, MultiLayer and MultiTake 0,
        /// a Shading char 'Y' stored as a Char, and culling off.
        /// </summary>
        private List<Node> CreatingModelsChildNode(ModelProperties item) 
        {
            var nodes = new List<Node>
            {
                AddNode("Version", 232),
                AddNode("Properties70", CreatingModelsProperties70Node(item)),
                AddNode("MultiLayer", 0),
                AddNode("MultiTake", 0),
                AddNode("Shading", 'Y'),
                AddNode("Culling", "CullingOff")
            };
            return nodes;
        }
        
        private List<Node> CreatingModelsProperties70Node(ModelProperties item)
        {
            // Logs the rotation to the Unity console as x/y/z, for example 0/90/0, once for every
            // model built.
            UnityEngine.Debug.Log(item.Rotation[0] + "/" + item.Rotation[1] + "/" + item.Rotation[2]);
            // Each transform entry reads elements 0 to 2 of its array, so PreRotation,
            // Translation, Rotation and Scaling each need at least three elements;
            // DefaultAttributeIndex 0 and InheritType 1 here replace the template values -1 and 0.
            var nodes = new List<Node>
            {
                AddNode("P", "PreRotation", "PreRotation", "", "A",
                    item.PreRotation[0],
                    item.PreRotation[1],
                    item.PreRotation[2]
                ),
                AddNode("P", "Lcl Translation", "Lcl Translation", "", "A", 
                    item.Translation[0],
                    item.Translation[1],
                    item.Translation[2]
                ),
                AddNode("P", "Lcl Rotation", "Lcl Rotation", "", "A",
                    item.Rotation[0],
                    item.Rotation[1],
                    item.Rotation[2]
                ),
                AddNode("P", "Lcl Scaling", "Lcl Scaling", "", "A", 
                    item.Scaling[0],
                    item.Scaling[1],
                    item.Scaling[2]
                ),
                AddNode("P", "DefaultAttributeIndex", "int", "Integer", "", 0),
                AddNode("P", "InheritType", "enum", "", "", 1)
            };
            return nodes;
        }
        
        /// <summary>
        /// Vertices and PolygonVertexIndex are turned into arrays by ToArray; the three layer
        /// elements each carry index 0, and the Layer node refers to them by type name and that
        /// index.
        /// </summary>
        private List<Node> CreatingGeometryChildNode(GeometryProperties item)
        {
            var nodes = new List<Node>
            {
                AddNode("Vertices", item.Vertices.ToArray()),
                AddNode("PolygonVertexIndex", item.PolygonVertexIndex.ToArray()),
                AddNode("GeometryVersion", 124),
                AddNode("LayerElementNormal", CreatingLayerElementNormalChildNode(item), 0),
                AddNode("LayerElementUV", CreatingLayerElementUVChildNode(item), 0),
                AddNode("LayerElementMaterial", CreatingLayerElementMaterialChildNode(item), 0),
                AddNode("Layer", CreatingLayerChildNode(item), 0)
            };
            return nodes;
        }
        
        /// <summary>
        /// Layer version 100 lists one LayerElement per element kind; the type strings must equal
        /// the node names used in CreatingGeometryChildNode, or the layer refers to nothing.
        /// </summary>
        private List<Node> CreatingLayerChildNode(GeometryProperties item)
        {
            var nodes = new List<Node>
            {
                AddNode("Version", 100),
                AddNode("LayerElement", CreatingLayerElementrChildNode("LayerElementNormal", 0)),
                AddNode("LayerElement", CreatingLayerElementrChildNode("LayerElementUV", 0)),
                AddNode("LayerElement", CreatingLayerElementrChildNode("LayerElementMaterial", 0))
            };
            return nodes;
        }
        /// <summary>
        /// Builds the Type and TypedIndex pair that one LayerElement entry of a Layer holds, with
        /// value boxed as Int32.
        /// </summary>
        private List<Node> CreatingLayerElementrChildNode(string type, int value)
        {
            var nodes = new List<Node>
            {
                AddNode("Type", type),
                AddNode("TypedIndex", value)
            };
            return nodes;
        }
        
        /// <summary>
        /// The mapping is fixed to AllSame and the reference mode to IndexToDirect, whatever number
        /// of ids MaterialsMeshID holds; the name is empty.
        /// </summary>
        private List<Node> CreatingLayerElementMaterialChildNode(GeometryProperties item)
        {
            var nodes = new List<Node> {
                AddNode("Version", 101),
                AddNode("Name", ""),
                AddNode("MappingInformationType", "AllSame"),
                AddNode("ReferenceInformationType", "IndexToDirect"),
                AddNode("Materials", item.MaterialsMeshID.ToArray())
            };
            return nodes;
        }

        /// <summary>
        /// UVs are mapped per polygon vertex with IndexToDirect, so UVIndex supplies, for each
        /// polygon vertex in order, an index into the UV array; the layer is named UVMap.
        /// </summary>
        private List<Node> CreatingLayerElementUVChildNode(GeometryProperties item)
        {
            var nodesUV = new List<Node>
            {
                AddNode("Version", 101),
                AddNode("Name", "UVMap"),
                AddNode("MappingInformationType", "ByPolygonVertex"),
                AddNode("ReferenceInformationType", "IndexToDirect"),
                AddNode("UV", item.UV.ToArray()),
                AddNode("UVIndex", item.UVIndex.ToArray())
            };
            return nodesUV;
        }

        /// <summary>
        /// Normals use Direct reference with per-polygon-vertex mapping, so the Normals array holds
        /// values in polygon-vertex order and no index array is written.
        /// </summary>
        private List<Node> CreatingLayerElementNormalChildNode(GeometryProperties item)
        {
            var nodesNormal = new List<Node>
            {
                AddNode("Version", 102),
                AddNode("Name", "Normals"),
                AddNode("MappingInformationType", "ByPolygonVertex"),
                AddNode("ReferenceInformationType", "Direct"),
                AddNode("Normals", item.Normals.ToArray())
            };
            return nodesNormal;
        }
        #endregion
        #region Definitions
        /// <summary>
        /// Definitions declares each object kind once with version 100.
        /// </summary>
        private Node CreatingDefinitionsData()
        {
            return AddNode("Definitions", CreatingDefinitionsChildNode());
        }
        
        private List<Node> CreatingDefinitionsChildNode()
        {
            // Every ObjectType gets Count 1 whatever the number of objects in the collection, and
            // all but GlobalSettings add a PropertyTemplate.
            var nodes = new List<Node>
            {
                AddNode("Version", 100),
                AddNode("ObjectType", CreatingObjectTypeGlobalSettingsChildNode(), "GlobalSettings"),
                AddNode("ObjectType", CreatingObjectTypeGeometryChildNode(), "Geometry"),
                AddNode("ObjectType", CreatingObjectTypeModelChildNode(), "Model"),
                AddNode("ObjectType", CreatingObjectTypeMaterialChildNode(), "Material"),
                AddNode("ObjectType", CreatingObjectTypeTextureChildNode(), "Texture"),
                AddNode("ObjectType", CreatingObjectTypeVideoChildNode(), "Video")
            };
            return nodes;
        }
        /// <summary>
        /// Declares the Video kind with an FbxVideo property template.
        /// </summary>
        private List<Node> CreatingObjectTypeVideoChildNode()
        {
            var nodes = new List<Node>
            {
                AddNode("Count", 1),
                AddNode("PropertyTemplate", CreatingVideoPropertyTemplateChildNode(), "FbxVideo"),
            };
            return nodes;
        }
        private List<Node> CreatingVideoPropertyTemplateChildNode()
        {
            var nodes = new List<Node>
            {
                AddNode("Properties70", CreatingVideoPropertyTemplateProperties70ChildNode()),
            };
            return nodes;
        }
        /// <summary>
        /// The value types follow the C# literal, not the type string: PlaySpeed's 0 binds the int
        /// overload and is stored as Int32 even though the entry says double, while Color's 0.8
        /// values are stored as Double.
        /// </summary>
        private List<Node> CreatingVideoPropertyTemplateProperties70ChildNode()
        {
            var nodes = new List<Node>
            {
                AddNode("P", "Path", "KString", "XRefUrl", "", ""),
                AddNode("P", "RelPath", "KString", "XRefUrl", "", ""),
                AddNode("P", "Color", "ColorRGB", "Color", "", 0.8, 0.8, 0.8),
                AddNode("P", "ClipIn", "KTime", "Time", "", 0),
                AddNode("P", "ClipOut", "KTime", "Time", "", 0),
                AddNode("P", "Offset", "KTime", "Time", "", 0),
                AddNode("P", "PlaySpeed", "double", "Number", "", 0),
                AddNode("P", "FreeRunning", "bool", "", "", 0),
                AddNode("P", "Loop", "bool", "", "", 0),
                AddNode("P", "Mute", "bool", "", "", 0),
                AddNode("P", "AccessMode", "enum", "", "", 0),
                AddNode("P", "ImageSequence", "bool", "", "", 0),
                AddNode("P", "ImageSequenceOffset", "int", "Integer", "", 0),
                AddNode("P", "FrameRate", "double", "Number", "", 0),
                AddNode("P", "LastFrame", "int", "Integer", "", 0),
                AddNode("P", "Width", "int", "Integer", "", 0),
                AddNode("P", "Height", "int", "Integer", "", 0),
                AddNode("P", "StartFrame", "int", "Integer", "", 0),
                AddNode("P", "StopFrame", "int", "Integer", "", 0),
                AddNode("P", "InterlaceMode", "enum", "", "", 0),
            };
            return nodes;
        }

        /// <summary>
        /// Declares the Texture kind with an FbxFileTexture property template.
        /// </summary>
        private List<Node> CreatingObjectTypeTextureChildNode()
        {
            var nodes = new List<Node>
            {
                AddNode("Count", 1),
                AddNode("PropertyTemplate", CreatingTexturePropertyTemplateChildNode(), "FbxFileTexture"),
            };
            return nodes;
        }
        private List<Node> CreatingTexturePropertyTemplateChildNode()
        {
            var nodes = new List<Node>
            {
                AddNode("Properties70", CreatingTexturelPropertyTemplateProperties70ChildNode()),
            };
            return nodes;
        }
        /// <summary>
        /// The three-component entries such as Translation 0,0,0 and Scaling 1,1,1 bind the only
        /// seven-value overload, whose values are double, so the ints are converted and stored as
        /// Double; the one-value entries stay Int32.
        /// </summary>
        private List<Node> CreatingTexturelPropertyTemplateProperties70ChildNode()
        {
            var nodes = new List<Node>
            {
                AddNode("P", "TextureTypeUse", "enum", "", "", 0),
                AddNode("P", "Texture alpha", "Number", "", "A", 1),
                AddNode("P", "CurrentMappingType", "enum", "", "", 0),
                AddNode("P", "WrapModeU", "enum", "", "", 0),
                AddNode("P", "WrapModeV", "enum", "", "", 0),
                AddNode("P", "UVSwap", "bool", "", "", 0),
                AddNode("P", "PremultiplyAlpha", "bool", "", "", 1),
                AddNode("P", "Translation", "Vector", "", "A", 0, 0, 0),
                AddNode("P", "Rotation", "Vector", "", "A", 0, 0, 0),
                AddNode("P", "Scaling", "Vector", "", "A", 1, 1, 1),
                AddNode("P", "TextureRotationPivot", "Vector3D", "Vector", "", 0, 0, 0),
                AddNode("P", "TextureScalingPivot", "Vector3D", "Vector", "", 0, 0, 0),
                AddNode("P", "CurrentTextureBlendMode", "enum", "", "", 1),
                AddNode("P", "UVSet", "KString", "", "", "default"),
                AddNode("P", "UseMaterial", "bool", "", "", 0),
                AddNode("P", "UseMipMap", "bool", "", "", 0),
            };
            return nodes;
        }

        /// <summary>
        /// Declares the Material kind with an FbxSurfaceLambert template.
        /// </summary>
        private List<Node> CreatingObjectTypeMaterialChildNode()
        {
            var nodes = new List<Node>
            {
                AddNode("Count", 1),
                AddNode("PropertyTemplate", CreatingMaterialPropertyTemplateChildNode(), "FbxSurfaceLambert"),
            };
            return nodes;
        }
        private List<Node> CreatingMaterialPropertyTemplateChildNode()
        {
            var nodes = new List<Node>
            {
                AddNode("Properties70", CreatingMaterialPropertyTemplateProperties70ChildNode()),
            };
            return nodes;
        }
        /// <summary>
        /// The template's ShadingModel is Lambert, while each material object writes Phong in its
        /// own ShadingModel child.
        /// </summary>
        private List<Node> CreatingMaterialPropertyTemplateProperties70ChildNode()
        {
            var nodes = new List<Node>
            {
                AddNode("P", "ShadingModel", "KString", "", "", "Lambert"),
                AddNode("P", "MultiLayer", "bool", "", "", 0),
                AddNode("P", "EmissiveColor", "Color", "", "A", 0, 0, 0),
                AddNode("P", "EmissiveFactor", "Number", "", "A", 1),
                AddNode("P", "AmbientColor", "Color", "", "A", 0.2, 0.2, 0.2),
                AddNode("P", "AmbientFactor", "Number", "", "A", 1),
                AddNode("P", "DiffuseColor", "Color", "", "A", 0.8, 0.8, 0.8),
                AddNode("P", "DiffuseFactor", "Number", "", "A", 1),
                AddNode("P", "Bump", "Vector3D", "Vector", "", 0, 0, 0),
                AddNode("P", "NormalMap", "Vector3D", "Vector", "", 0, 0, 0),
                AddNode("P", "BumpFactor", "double", "Number", "", 1),
                AddNode("P", "TransparentColor", "Color", "", "A", 0, 0, 0),
                AddNode("P", "TransparencyFactor", "Number", "", "A", 0),
                AddNode("P", "DisplacementColor", "ColorRGB", "Color", "", 0, 0, 0),
                AddNode("P", "DisplacementFactor", "double", "Number", "", 1),
                AddNode("P", "VectorDisplacementColor", "ColorRGB", "Color", "", 0, 0, 0),
                AddNode("P", "VectorDisplacementFactor", "double", "Number", "", 1),
            };
            return nodes;
        }
        /// <summary>
        /// Declares the Geometry kind with an FbxMesh template.
        /// </summary>
        private List<Node> CreatingObjectTypeGeometryChildNode()
        {
            var nodes = new List<Node>
            {
                AddNode("Count", 1),
                AddNode("PropertyTemplate", CreatingGeometryPropertyTemplateChildNode(), "FbxMesh"),
            };
            return nodes;
        }
        private List<Node> CreatingGeometryPropertyTemplateChildNode()
        {
            var nodes = new List<Node>
            {
                AddNode("Properties70", CreatingGeometryPropertyTemplateProperties70ChildNode()),
            };
            return nodes;
        }
        /// <summary>
        /// The bounding box is written as all zeros and the three visibility and shadow flags as 1.
        /// </summary>
        private List<Node> CreatingGeometryPropertyTemplateProperties70ChildNode()
        {
            var nodes = new List<Node>
            {
                AddNode("P", "Color", "ColorRGB", "Color", "", 0.8, 0.8, 0.8),
                AddNode("P", "BBoxMin", "Vector3D", "Vector", "", 0, 0, 0),
                AddNode("P", "BBoxMax", "Vector3D", "Vector", "", 0, 0, 0),
                AddNode("P", "Primary Visibility", "bool", "", "", 1),
                AddNode("P", "Casts Shadows", "bool", "", "", 1),
                AddNode("P", "Receive Shadows", "bool", "", "", 1)
            };
            return nodes;
        }
        /// <summary>
        /// Declares the Model kind with an FbxNode template.
        /// </summary>
        private List<Node> CreatingObjectTypeModelChildNode()
        {
            var nodes = new List<Node>
            {
                AddNode("Count", 1),
                AddNode("PropertyTemplate", CreatingModelPropertyTemplateChildNode(), "FbxNode"),
            };
            return nodes;
        }
        private List<Node> CreatingModelPropertyTemplateChildNode()
        {
            var nodes = new List<Node>
            {
                AddNode("Properties70", CreatingModelPropertyTemplateProperties70ChildNode()),
            };
            return nodes;
        }
        /// <summary>
        /// Template defaults for model nodes: identity scaling 1,1,1, DefaultAttributeIndex -1 and
        /// the local transform at zero; LookAtProperty and UpVectorProperty have no value and go
        /// through the four-string overload.
        /// </summary>
        private List<Node> CreatingModelPropertyTemplateProperties70ChildNode()
        {
            var nodes = new List<Node>
            {
                AddNode("P", "QuaternionInterpolate", "enum", "", "", 0),
                AddNode("P", "RotationOffset", "Vector3D", "Vector", "", 0, 0, 0),
                AddNode("P", "RotationPivot", "Vector3D", "Vector", "", 0, 0, 0),
                AddNode("P", "ScalingOffset", "Vector3D", "Vector", "", 0, 0, 0),
                AddNode("P", "ScalingPivot", "Vector3D", "Vector", "", 0, 0, 0),
                AddNode("P", "TranslationActive", "bool", "", "", 0),
                AddNode("P", "TranslationMin", "Vector3D", "Vector", "", 0, 0, 0),
                AddNode("P", "TranslationMax", "Vector3D", "Vector", "", 0, 0, 0),
                AddNode("P", "TranslationMinX", "bool", "", "", 0),
                AddNode("P", "TranslationMinY", "bool", "", "", 0),
                AddNode("P", "TranslationMinZ", "bool", "", "", 0),
                AddNode("P", "TranslationMaxX", "bool", "", "", 0),
                AddNode("P", "TranslationMaxY", "bool", "", "", 0),
                AddNode("P", "TranslationMaxZ", "bool", "", "", 0),
                AddNode("P", "RotationOrder", "enum", "", "", 0),
                AddNode("P", "RotationSpaceForLimitOnly", "bool", "", "", 0),
                AddNode("P", "RotationStiffnessX", "double", "Number", "", 0),
                AddNode("P", "RotationStiffnessY", "double", "Number", "", 0),
                AddNode("P", "RotationStiffnessZ", "double", "Number", "", 0),
                AddNode("P", "AxisLen", "double", "Number", "", 10),
                AddNode("P", "PreRotation", "Vector3D", "Vector", "", 0, 0, 0),
                AddNode("P", "PostRotation", "Vector3D", "Vector", "", 0, 0, 0),
                AddNode("P", "RotationActive", "bool", "", "", 0),
                AddNode("P", "RotationMin", "Vector3D", "Vector", "", 0, 0, 0),
                AddNode("P", "RotationMax", "Vector3D", "Vector", "", 0, 0, 0),
                AddNode("P", "RotationMinX", "bool", "", "", 0),
                AddNode("P", "RotationMinY", "bool", "", "", 0),
                AddNode("P", "RotationMinZ", "bool", "", "", 0),
                AddNode("P", "RotationMaxX", "bool", "", "", 0),
                AddNode("P", "RotationMaxY", "bool", "", "", 0),
                AddNode("P", "RotationMaxZ", "bool", "", "", 0),
                AddNode("P", "InheritType", "enum", "", "", 0),
                AddNode("P", "ScalingActive", "bool", "", "", 0),
                AddNode("P", "ScalingMin", "Vector3D", "Vector", "", 0, 0, 0),
                AddNode("P", "ScalingMax", "Vector3D", "Vector", "", 1, 1, 1),
                AddNode("P", "ScalingMinX", "bool", "", "", 0),
                AddNode("P", "ScalingMinY", "bool", "", "", 0),
                AddNode("P", "ScalingMinZ", "bool", "", "", 0),
                AddNode("P", "ScalingMaxX", "bool", "", "", 0),
                AddNode("P", "ScalingMaxY", "bool", "", "", 0),
                AddNode("P", "ScalingMaxZ", "bool", "", "", 0),
                AddNode("P", "GeometricTranslation", "Vector3D", "Vector", "", 0, 0, 0),
                AddNode("P", "GeometricRotation", "Vector3D", "Vector", "", 0, 0, 0),
                AddNode("P", "GeometricScaling", "Vector3D", "Vector", "", 1, 1, 1),
                AddNode("P", "MinDampRangeX", "double", "Number", "", 0),
                AddNode("P", "MinDampRangeY", "double", "Number", "", 0),
                AddNode("P", "MinDampRangeZ", "double", "Number", "", 0),
                AddNode("P", "MaxDampRangeX", "double", "Number", "", 0),
                AddNode("P", "MaxDampRangeY", "double", "Number", "", 0),
                AddNode("P", "MaxDampRangeZ", "double", "Number", "", 0),
                AddNode("P", "MinDampStrengthX", "double", "Number", "", 0),
                AddNode("P", "MinDampStrengthY", "double", "Number", "", 0),
                AddNode("P", "MinDampStrengthZ", "double", "Number", "", 0),
                AddNode("P", "MaxDampStrengthX", "double", "Number", "", 0),
                AddNode("P", "MaxDampStrengthY", "double", "Number", "", 0),
                AddNode("P", "MaxDampStrengthZ", "double", "Number", "", 0),
                AddNode("P", "PreferedAngleX", "double", "Number", "", 0),
                AddNode("P", "PreferedAngleY", "double", "Number", "", 0),
                AddNode("P", "PreferedAngleZ", "double", "Number", "", 0),
                AddNode("P", "LookAtProperty", "object", "", ""),
                AddNode("P", "UpVectorProperty", "object", "", ""),
                AddNode("P", "Show", "bool", "", "", 1),
                AddNode("P", "NegativePercentShapeSupport", "bool", "", "", 1),
                AddNode("P", "DefaultAttributeIndex", "int", "Integer", "", -1),
                AddNode("P", "Freeze", "bool", "", "", 0),
                AddNode("P", "LODBox", "bool", "", "", 0),
                AddNode("P", "Lcl Translation", "Lcl Translation", "", "A", 0, 0, 0),
                AddNode("P", "Lcl Rotation", "Lcl Rotation", "", "A", 0, 0, 0),
                AddNode("P", "Lcl Scaling", "Lcl Scaling", "", "A", 1, 1, 1),
                AddNode("P", "Visibility", "Visibility", "", "A", 1),
                AddNode("P", "Visibility Inheritance", "Visibility Inheritance", "", "", 1),
            };
            return nodes;
        }
        
        /// <summary>
        /// GlobalSettings is declared with a Count only, and no property template.
        /// </summary>
        private List<Node> CreatingObjectTypeGlobalSettingsChildNode()
        {
            var nodes = new List<Node>
            {
                AddNode("Count", 1),
            };
            return nodes;
        }

        #endregion

        /// <summary>
        /// References is written as a bare node with no properties and no children.
        /// </summary>
        private Node CreatingReferencesData()
        {
            return AddNode("References");
        }
        
        private Node CreatingDocumentsData()
        {
            return AddNode("Documents", CreatingDocumentsChildNode());
        }

        /// <summary>
        /// The Document id literal is larger than int can hold, so it is typed long and stored as
        /// Int64; the name and class properties are both "Scene".
        /// </summary>
        private List<Node> CreatingDocumentsChildNode()
        {
            var nodes = new List<Node>{
                AddNode("Count",1),
                AddNode("Document", CreatingDocumentChildNode(), 2185679094496, "Scene", "Scene")
            };
            return nodes;
        }

        /// <summary>
        /// RootNode carries a single 0, stored as Int32 through the object overload.
        /// </summary>
        private List<Node> CreatingDocumentChildNode()
        {
            var nodes = new List<Node>{
                AddNode("Properties70", CreatingDocumentProperties70ChildNode()),
                AddNode("RootNode", 0)
            };
            return nodes;
        }

        /// <summary>
        /// SourceObject has no value, through the four-string overload, and ActiveAnimStackName is
        /// an empty string.
        /// </summary>
        private List<Node> CreatingDocumentProperties70ChildNode()
        {
            var nodes = new List<Node>{
                AddNode("P", "SourceObject", "object", "", ""),
                AddNode("P", "ActiveAnimStackName", "KString", "", "", "")
            };
            return nodes;
        }
        #endregion
        #region Global Settings
        /// <summary>
        /// Top-level GlobalSettings node with version 1000 from _globalSettingsVersion and the
        /// axis, unit and time settings.
        /// </summary>
        private Node CreatingGlobalSettingsData()
        {
            return AddNode("GlobalSettings", CreatingGlobalSettingsChildNode());
        }
        
        private List<Node> CreatingGlobalSettingsChildNode()
        {
            var nodes = new List<Node>
            {
                AddNode("Version", _globalSettingsVersion),
                AddNode("Properties70", CreatingProperties70ChildNode())
            };
            return nodes;
        }
        
        /// <summary>
        /// Axis settings use indices 0, 1 and 2 for X, Y and Z, so this block gives Y up, Z front
        /// and X as the coordinate axis, all positive; unit scale 1 writes sizes unchanged.
        /// </summary>
        private List<Node> CreatingProperties70ChildNode() {
            var nodes = new List<Node>
            {
                AddNode("P", "UpAxis", "int", "Integer", "", 1),
                AddNode("P", "UpAxisSign", "int", "Integer", "", 1),
                AddNode("P", "FrontAxis", "int", "Integer", "", 2),
                AddNode("P", "FrontAxisSign", "int", "Integer", "", 1),
                AddNode("P", "CoordAxis", "int", "Integer", "", 0),
                AddNode("P", "CoordAxisSign", "int", "Integer", "", 1),
                AddNode("P", "OriginalUpAxis", "int", "Integer", "", -1),
                AddNode("P", "OriginalUpAxisSign", "int", "Integer", "", 1),
                AddNode("P", "UnitScaleFactor", "double", "Number", "", 1),
                AddNode("P", "OriginalUnitScaleFactor", "double", "Number", "", 1),
                AddNode("P", "AmbientColor", "ColorRGB", "Color", "", 0, 0, 0),
                AddNode("P", "DefaultCamera", "KString", "", "", "Producer Perspective"),
                AddNode("P", "TimeMode", "enum", "", "", 0),
                AddNode("P", "TimeProtocol", "enum", "", "", 2),
                AddNode("P", "SnapOnFrameMode", "enum", "", "", 0),
                AddNode("P", "TimeSpanStart", "KTime", "Time", "", 0),
                AddNode("P", "TimeSpanStop", "KTime", "Time", "", 46186158000.0),
                AddNode("P", "CustomFrameRate", "double", "Number", "", -1),
                AddNode("P", "TimeMarker", "Compound", "", ""),
                AddNode("P", "CurrentTimeMarker", "int", "Integer", "", -1)
            };
            return nodes;
        }
        #endregion
        #region Header
        /// <summary>
        /// Header section, whose children are built by CreatingHeaderChildNode.
        /// </summary>
        private Node CreatingHeaderData() {
            Node node = AddNode(
                System.Convert.ToString("FBXHeaderExtension"), CreatingHeaderChildNode()
            );
            return node;
        }

        /// <summary>
        /// Children in order: header version 1003, FBX version 7400, encryption type 0, the current
        /// timestamp, the creator string and SceneInfo, which also takes the name and class
        /// properties from the fields.
        /// </summary>
        private List<Node> CreatingHeaderChildNode() {
            var nodes = new List<Node> {
                AddNode(
                    System.Convert.ToString("FBXHeaderVersion"),
                    System.Convert.ToInt32(_headerVersion)
                ),
                AddNode(
                    System.Convert.ToString("FBXVersion"),
                    System.Convert.ToInt32(_fbxVersion)
                ),
                AddNode(
                    System.Convert.ToString("EncryptionType"),
                    System.Convert.ToInt32(0)
                ),
                AddNode(
                    "CreationTimeStamp",
                    CreatingTimeStampChildNode()
                ),
                AddNode(
                    Convert.ToString("Creator"),
                    System.Convert.ToString(_creator)
                ),
                AddNode(
                    "SceneInfo",
                    CreatingSceneInfoNode(),
                    _sceneInfoName,
                    _sceneInfoData
                )
            };
            return nodes;
        }
        
        /// <summary>
        /// SceneInfo holds its type, version 100, the MetaData block and the Properties70 entries
        /// with document paths and application names.
        /// </summary>
        private List<Node> CreatingSceneInfoNode() {
            var nodes = new List<Node> {
                AddNode("Type", _sceneInfoType),
                AddNode(
                    "Version",
                    System.Convert.ToInt32(_sceneInfoVersion)
                ),
                AddNode("MetaData", CreatingMetaDataNode()),
                AddNode("Properties70", CreatingSceneInfoProperties70Node())
            };
            return nodes;
        }
        
        /// <summary>
        /// Both URL entries get the path passed to CreateData; the application version comes from
        /// VersionUtility through CreateData; vendor, date and file-name entries are empty strings,
        /// and the Compound group entries have no value.
        /// </summary>
        private List<Node> CreatingSceneInfoProperties70Node() {
            var nodes = new List<Node> {
                AddNode(
                    "P", "DocumentUrl", "KString", "Url", "", _documentUrl
                ),
                AddNode(
                    "P", "SrcDocumentUrl", "KString", "Url", "",  _documentUrl
                ),
                AddNode(
                    "P", "Original", "Compound", "", ""
                ),
                AddNode(
                    "P", "Original|ApplicationVendor", "KString", "", "", ""
                ),
                AddNode(
                    "P", "Original|ApplicationName", "KString", "", "", _createdAuthor
                ),
                AddNode(
                    "P", "Original|ApplicationVersion", "KString", "", "", _createdAuthorVersion
                ),
                AddNode(
                    "P", "Original|DateTime_GMT", "DateTime", "", "", ""
                ),
                AddNode(
                    "P", "Original|FileName",  "KString", "", "", ""
                ),
                AddNode(
                    "P", "LastSaved", "Compound", "", ""
                ),
                AddNode(
                    "P", "LastSaved|ApplicationVendor",  "KString", "", "", ""
                ),
                AddNode(
                    "P", "LastSaved|ApplicationName",  "KString", "", "", _createdAuthor
                ),
                AddNode(
                    "P", "LastSaved|ApplicationVersion", "KString", "", "", _createdAuthorVersion
                ),
                AddNode(
                    "P", "LastSaved|DateTime_GMT", "DateTime", "", "", ""
                )
            };
            return nodes;
        }
        
        /// <summary>
        /// MetaData fills version, title, subject, author, keywords, revision and comment from the
        /// readonly fields.
        /// </summary>
        private List<Node> CreatingMetaDataNode() {
            var nodes = new List<Node> {
                AddNode(
                    "Version",
                    System.Convert.ToInt32(_metaDataVersion)
                ),
                AddNode("Title",
                    _metaDataTitle),
                AddNode("Subject", _metaDataSubject),
                AddNode("Author", _metaDataAuthor),
                AddNode("Keywords", _metaDataKeywords),
                AddNode("Revision", _metaDataRevision),
                AddNode("Comment", _metaDataComment)
            };
            return nodes;
        }
        
        /// <summary>
        /// DateTime.Now is read once, so every part comes from one local-time instant; separate
        /// reads could straddle a minute boundary, for example giving minute 59 with second 0 of
        /// the next minute.
        /// </summary>
        private List<Node> CreatingTimeStampChildNode() {
            var time = System.DateTime.Now;
            var nodes = new List<Node> {
                AddNode(
                    "Version",
                    System.Convert.ToInt32(1000)
                ),
                AddNode(
                    "Year",
                    time.Year
                ),
                AddNode(
                    "Month",
                    time.Month
                ),
                AddNode(
                    "Day",
                    time.Day
                ),
                AddNode(
                    "Hour",
                    time.Hour
                ),
                AddNode(
                    "Minute",
                    time.Minute
                ),
                AddNode(
                    "Second",
                    time.Second
                ),
                AddNode(
                    "Millisecond",
                    time.Millisecond
                )
            };
            return nodes;
        }
        #endregion
        #region Adding Node
        //Добавление нод ч указанием их название

        private Node AddNode(string nodeName) {
            // Name only, so Nodes and Properties keep whatever the Node type starts them with.
            Node node = new Node {
                Name = nodeName,
            };
            return node;
        }
        /// <summary>
        /// The child list given is assigned as the node's Nodes.
        /// </summary>
        private Node AddNode(string nodeName, List<Node> childs) {
            Node node = new Node {
                Name = nodeName,
                Nodes = childs,
            };
            return node;
        }
        
        /// <summary>
        /// Overloads with children and one to three properties add them in argument order, used for
        /// nodes such as Geometry, Model and Document that have both ids and children.
        /// </summary>
        private Node AddNode(string nodeName, List<Node> childs, object p1) {
            Node node = new Node
            {
                Name = nodeName,
                Nodes = childs,
                Properties = {p1}
            };
            return node;
        }
        private Node AddNode(string nodeName, List<Node> childs, object p1, object p2) {
            Node node = new Node
            {
                Name = nodeName,
                Nodes = childs,
                Properties = {p1, p2}
            };
            return node;
        }
        private Node AddNode(string nodeName, List<Node> childs, object p1, object p2, object p3) {
            Node node = new Node
            {
                Name = nodeName,
                Nodes = childs,
                Properties = {p1, p2, p3}
            };
            return node;
        }
        /// <summary>
        /// Object overloads store the argument boxed with its compile-time type: 7400 becomes
        /// Int32, 'Y' becomes Char and an int[] stays an array.
        /// </summary>
        private Node AddNode(string nodeName, object p1) {
            Node node = new Node
            {
                Name = nodeName,
                Properties = {p1}
            };
            return node;
        }
        
        private Node AddNode(string nodeName, object p1, object p2) {
            Node node = new Node
            {
                Name = nodeName,
                Properties = {p1, p2},
            };
            return node;
        }
        
        private Node AddNode(string nodeName, object p1, object p2, object p3) {
            Node node = new Node
            {
                Name = nodeName,
                Properties = {p1, p2, p3},
            };
            return node;
        }
        /// <summary>
        /// The five-argument calls have no object overload, so one of these typed overloads must
        /// match the argument types exactly or by implicit conversion, or the call does not
        /// compile; each forwards to AddObjectNode.
        /// </summary>
        private Node AddNode(string nodeName, string p1, string p2, string p3, string p4) {
            return AddObjectNode(nodeName, p1, p2, p3, p4);
        }
        /// <summary>
        /// Matches a name string with two long ids and a trailing string.
        /// </summary>
        private Node AddNode(string nodeName, string p1, long p2, long p3, string p4) {
            return AddObjectNode(nodeName, p1, p2, p3, p4);
        }
        /// <summary>
        /// A double fourth value binds here, an int one binds the next overload, so 1.0 and 1 end
        /// up stored as different boxed types.
        /// </summary>
        private Node AddNode(string nodeName, string p1, string p2, string p3, double p4) {
            return AddObjectNode(nodeName, p1, p2, p3, p4);
        }
        private Node AddNode(string nodeName, string p1, string p2, string p3, int p4) {
            return AddObjectNode(nodeName, p1, p2, p3, p4);
        }
        /// <summary>
        /// Shared body for the four-property overloads: it adds p1 to p4 in order and sets no
        /// children.
        /// </summary>
        private Node AddObjectNode(string nodeName, object p1, object p2, object p3, object p4)
        {
            Node node = new Node
            {
                Name = nodeName,
                Properties = { p1, p2, p3, p4 },
            };
            return node;
        }
        
        /// <summary>
        /// Six-argument P entries: a literal such as 0.8 binds here and is stored as Double, while
        /// 0 or 1 bind the int overload below and are stored as Int32.
        /// </summary>
        private Node AddNode(string nodeName, string p1, string p2, string p3, string p4, double p5) {
            return AddObjectNode(nodeName, p1, p2, p3, p4, p5);
        }
        
        private Node AddNode(string nodeName, string p1, string p2, string p3, string p4, int p5) {
            return AddObjectNode(nodeName, p1, p2, p3, p4, p5);
        }
        
        /// <summary>
        /// Used by string-valued entries such as DocumentUrl and KString values, including empty
        /// strings.
        /// </summary>
        private Node AddNode(string nodeName, string p1, string p2, string p3, string p4, string p5) {
            return AddObjectNode(nodeName, p1, p2, p3, p4, p5);
        }
        /// <summary>
        /// Matches a name string, two long ids and two strings.
        /// </summary>
        private Node AddNode(string nodeName, string p1, long p2, long p3, string p4, string p5) {
            return AddObjectNode(nodeName, p1, p2, p3, p4, p5);
        }
        /// <summary>
        /// Shared body for the five-property overloads, adding p1 to p5 in order.
        /// </summary>
        private Node AddObjectNode(string nodeName, object p1, object p2, object p3, object p4, object p5)
        {
            Node node = new Node
            {
                Name = nodeName,
                Properties = { p1, p2, p3, p4, p5 },
            };
            return node;
        }

        /// <summary>
        /// The only eight-argument overload, used for three-component colours and vectors; int
        /// arguments such as 0,0,0 are implicitly converted to double here.
        /// </summary>
        private Node AddNode(string nodeName, string p1, string p2, string p3, string p4, double p5, double p6, double p7) {
            return AddObjectNode(nodeName, p1, p2, p3, p4, p5, p6, p7);
        }
        /// <summary>
        /// Shared body for seven-property entries: four strings followed by the three components in
        /// order.
        /// </summary>
        private Node AddObjectNode(string nodeName, object p1, object p2, object p3, object p4, object p5, object p6, object p7)
        {
            Node node = new Node
            {
                Name = nodeName,
                Properties = { p1, p2, p3, p4, p5, p6, p7 },
            };
            return node;
        }
        #endregion
        #endregion

        #region Data From FBX Header Version
        /// <summary>
        /// В заголовоке файла указывается какая версия FBX SDK для создания.
        /// </summary>
        private readonly int _headerVersion = 1003;
        /// <summary>
        /// Header FBX version 7400, which pairs with the FbxVersion.v7_4 set on the FBXData.
        /// </summary>
        private readonly int _fbxVersion = 7400;
        /// <summary>
        /// Written twice, as the header's Creator child and as the top-level Creator node.
        /// </summary>
        private readonly string _creator = "FBX";
        /// <summary>
        /// Name and class properties of the header's SceneInfo node.
        /// </summary>
        private readonly string _sceneInfoName = "SceneInfo::GlobalInfo";
        private readonly string _sceneInfoData = "UserData";
        private readonly string _sceneInfoType = "UserData";
        /// <summary>
        /// Versions of the SceneInfo and MetaData blocks, written through Convert.ToInt32, which
        /// returns the same value.
        /// </summary>
        private readonly int _sceneInfoVersion = 100;
        private readonly int _metaDataVersion = 100;
        private readonly string _metaDataTitle = "Created by FBX Exporter from XREasy";
        private readonly string _metaDataSubject = "";
        private readonly string _metaDataAuthor = "XREasy by ELVOTO";
        private readonly string _metaDataKeywords = "Nodes Meshes Materials Textures";
        private readonly string _metaDataRevision = "1.0";
        private readonly string _metaDataComment = "";
        /// <summary>
        /// Written as both the Original and the LastSaved application name in SceneInfo.
        /// </summary>
        private readonly string _createdAuthor = "XREasy FBX Exporter";
        /// <summary>
        /// Replaced by VersionUtility.GetVersion() at the start of each CreateData call.
        /// </summary>
        private string _createdAuthorVersion = "x.x";
        /// <summary>
        /// Replaced by the path argument at the start of each CreateData call, so this initial
        /// value reaches the output only if builders run without CreateData.
        /// </summary>
        private string _documentUrl = "D:/File Formats/FBX/Export-TEST/5/Scene_Binary.fbx";
        
        #endregion

        #region Data From FBX Global Settings
        
        /// <summary>
        /// Version written as the first child of the GlobalSettings section.
        /// </summary>
        private readonly int _globalSettingsVersion = 1000;
        #endregion
   }
}
