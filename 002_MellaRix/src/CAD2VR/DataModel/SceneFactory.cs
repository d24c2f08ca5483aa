/*
 * Builds and edits the in-memory scene model: assembly trees, components, part nodes, LOD groups,
 * meshes, polylines, texts, lights and textures. Most Add methods take a fresh ID from
 * NextAssemblyId, register the new object in _assemblyData and link it to a parent looked up in
 * that same map, so parents must be added before their children. Part nodes live in the scene's
 * PartsLibrary under IDs from NextPartId, and components point at them by PartID. MergeScene
 * renumbers an incoming scene into the current one and then hands the result to DataManager, which
 * builds a new factory over it.
 */
using System;
using System.Collections.Generic;
using CAD2VR.CADImport;
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.DataModel.Data.Collider;
using CAD2VR.DataModel.Data.Modifications;
using CAD2VR.DataModel.Data.Rendered;
using CAD2VR.DataModel.Util;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix;
using MellaRix.Data.Import;
using UnityEngine;

namespace CAD2VR.DataModel
{
    public class SceneFactory : SceneReader, ISceneFactory
    {
        /// <summary>
        /// Starts an empty scene and registers it under its own assembly ID, which NextAssemblyId
        /// then skips.
        /// </summary>
        public SceneFactory()
        {
            Scene = new InternalScene
            {
                AssemblyID = NextAssemblyId()
            };
            _assemblyData[Scene.AssemblyID] = Scene;
        }

        public SceneFactory(InternalScene scene) : base(scene)
        { 
        }
        
        /// <summary>
        /// Only InternalScene input is accepted; any other IData, including null, throws.
        /// </summary>
        public void MergeScene(IData scene)
        {
            if (scene is InternalScene)
            {
                MergeScene(scene as InternalScene);
            }
            else
            {
                throw new Exception("Not an InternalScene");
            }
        }
        
        /// <summary>
        /// When the current scene already has trees, the incoming trees are renumbered and
        /// appended. Otherwise the incoming scene replaces the current one with its IDs unchanged.
        /// Either way DataManager.SetScene then builds a new factory over the result, so the
        /// factory DataManager holds afterwards is a different instance from this one.
        /// </summary>
        private void MergeScene(InternalScene newScene)
        {
            // PostImporter is refreshed on every merge and may be null, in which case the
            // post-import step is skipped.
            PostImporter = (MellaRix.Singleton<ModelImportBase>.Instance as ModelImportManager).PostImporter;
            if (Scene.AssemblyTrees.Length != 0)
            {
                List<InternalAssemblyTree> trees = new List<InternalAssemblyTree>();
                trees.AddRange(Scene.AssemblyTrees);
                foreach (InternalAssemblyTree rootComponent in newScene.AssemblyTrees)
                {
                    // Tree IDs from the other scene may clash with IDs here, so each tree gets a
                    // fresh ID before the post-import hook sees it.
                    rootComponent.AssemblyID = NextAssemblyId();
                    if (PostImporter != null)
                    {
                        PostImporter.AssemblyTreeExecute(rootComponent.AssemblyID);
                    }
                    // Renumbers the tree's components and pulls their parts into this scene's
                    // PartsLibrary.
                    FindAllChildren(rootComponent.Root, newScene.PartsLibrary);
                    trees.Add(rootComponent);
                }

                Scene.AssemblyTrees = trees.ToArray();
                DataManager.Instance.SetScene(Scene);
            }
            else
            {
                // Here the incoming IDs are kept, so the hook runs with the trees' existing IDs.
                if (PostImporter != null)
                {
                    foreach (InternalAssemblyTree assemblyTree in newScene.AssemblyTrees)
                    {
                        PostImporter.AssemblyTreeExecute(assemblyTree.AssemblyID);
                    }
                }
                Scene = newScene;
                DataManager.Instance.SetScene(newScene);
            }
        }

        /// <summary>
        /// Renumbers a part node subtree bottom-up: child nodes first, then each LOD group with its
        /// meshes and polylines, then the node itself.
        /// </summary>
        private void FindAllChildrenInternalNode(InternalNode node)
        {
            if (node.Children.Length != 0)
            {
                 for (int j = 0; j < node.Children.Length; j++)
                     {
                         FindAllChildrenInternalNode(node.Children[j]);
                     }
            }

            // Add ID for LOD Groups as well as their Children
            for (int i = 0; i < node.LODGroups.Count; i++)
            {
                node.LODGroups[i].AssemblyID = NextAssemblyId();
                for (int j = 0; j < node.LODGroups[i].Meshes.Count; j++)
                {
                    node.LODGroups[i].Meshes[j].AssemblyID = NextAssemblyId();
                }
                for (int j = 0; j < node.LODGroups[i].Polylines.Count; j++)
                {
                    node.LODGroups[i].Polylines[j].AssemblyID = NextAssemblyId();
                }
            }
            node.AssemblyID = NextAssemblyId();
        }
        
        /// <summary>
        /// Renumbers a component subtree bottom-up, including its transformation and any
        /// user-change transformation, and maps its PartID into this scene's library. The first
        /// component that reaches a part gives it a new part ID, renumbers its nodes, rewrites
        /// part.PartID and adds the part to Scene.PartsLibrary. A later component still carrying
        /// the old PartID finds the same object, sees it stored by reference under the new ID and
        /// just takes that ID, so a shared part is brought in once.
        /// </summary>
        private void FindAllChildren(InternalComponent component, Dictionary<int,InternalNode> partsLibrary)
        {
            if (component.Children != null)
            {
                for (int i = 0; i < component.Children.Count; i++)
                {
                    FindAllChildren(component.Children[i], partsLibrary);
                }
            }

            // change assembly data id
            component.AssemblyID = NextAssemblyId();
            if(component.UserChanges != null)
            {
                var trans = component.UserChanges.Transformation;
                if(trans != null)
                {
                    trans.AssemblyID = NextAssemblyId();
                }
            }
            // change Transformation id
            component.Transformation.AssemblyID = NextAssemblyId();

            // change part id
            if (component.PartID != -1)
            {
                // Throws KeyNotFoundException if the incoming library has no entry for this
                // PartID.
                InternalNode part = partsLibrary[component.PartID];
                // A matching key alone is not enough, because a different part here may hold the
                // same ID; only the very same object counts as already merged.
                if (Scene.PartsLibrary.ContainsKey(part.PartID) && ReferenceEquals(Scene.PartsLibrary[part.PartID], part))
                {
                    component.PartID = part.PartID;
                }
                else
                {
                    int newPartID = NextPartId();
                    FindAllChildrenInternalNode(part);
                    part.PartID = newPartID;
                    component.PartID = newPartID;
                    Scene.PartsLibrary.Add(part.PartID, part);
                }
                
            }
        }

        /// <summary>
        /// Places the tree at the origin.
        /// </summary>
        public int AddAssemblyTree(string cadFilePath, float[] defaultRotation, ScaleUnit scaleFactor)
        {
            return AddAssemblyTree(cadFilePath, new float[3]{0f,0f,0f}, defaultRotation, scaleFactor);
        }

        /// <summary>
        /// The tree holds no geometry of its own; its placement lives in the user-change
        /// transformation, whose uniform scale is the unit's factor to meters, e.g. a factor of
        /// 0.001 gives scale (0.001, 0.001, 0.001). defaultPosition needs three values,
        /// defaultRotation four.
        /// </summary>
        public int AddAssemblyTree(string cadFilePath, float[] defaultPosition, float[] defaultRotation, ScaleUnit scaleFactor)
        {
            float metric = IOUtility.ConvertToMeters(scaleFactor);
            if( metric != 1)
            {
                CCLogger.LogInfo($"All AsemblyTree are converted from Meter to {scaleFactor.ToString()}.");
            }
            InternalUserChanges userChanges = new InternalUserChanges
            {
                Transformation = new InternalTransformation(new InternalVector3(defaultPosition[0], defaultPosition[1], defaultPosition[2]), new InternalVector4(defaultRotation[0], defaultRotation[1], defaultRotation[2], defaultRotation[3]), new InternalVector3(metric, metric, metric))
            };

            InternalAssemblyTree assemblyTree = new InternalAssemblyTree
            {
                AssemblyID = NextAssemblyId(),
                CadFilePath = cadFilePath,
                UserChanges = userChanges
            };
            
            // The array is copied into one a slot larger, so existing trees keep their order and
            // the new tree comes last.
            int oldSize = Scene.AssemblyTrees.Length;
            InternalAssemblyTree[] newAssemblyTrees = new InternalAssemblyTree[oldSize + 1];
            for (int i = 0; i < oldSize; i++)
            {
                newAssemblyTrees[i] = Scene.AssemblyTrees[i];
            }
            
            newAssemblyTrees[oldSize] = assemblyTree;
            Scene.AssemblyTrees = newAssemblyTrees;
            
            // If the drawn ID is already a key, another is drawn so the Add below does not meet a
            // duplicate.
            if (_assemblyData.ContainsKey(assemblyTree.AssemblyID))
            {
                assemblyTree.AssemblyID = NextAssemblyId();
            }
            _assemblyData.Add(assemblyTree.AssemblyID,assemblyTree);

            return assemblyTree.AssemblyID;
        }

        /// <summary>
        /// Uses identity rotation (0, 0, 0, 1), unit scale and the color array {-1, -1, -1, 255}.
        /// </summary>
        public int AddComponent(string name, int componentType, bool isVisible, int parentId)
        {
            return AddComponent(name, new float[3] { 0f, 0f, 0f }, new float[4] { 0f, 0f, 0f, 1f }, new float[3] { 1f, 1f, 1f }, new int[4] { -1, -1, -1, 255 }, componentType, isVisible, parentId);
        }

        /// <summary>
        /// position and scale need three entries, rotation four. The component is registered and
        /// counted before its parent is checked, so an unknown parentId still returns a valid ID
        /// for an unattached component; -1 means only that the drawn ID was already in use. Under
        /// an assembly tree the component becomes its Root, replacing any earlier root. Under a
        /// component it is appended to Children. Under any other type it is registered but linked
        /// nowhere.
        /// </summary>
        public int AddComponent(string name, float[] position, float[] rotation, float[] scale, int[] color,
            int componentType, bool isVisible, int parentId)
        {
            int newId = NextAssemblyId();

            InternalComponent component = new InternalComponent
            {
                AssemblyID = newId,
                Name = name,
                Color = new InternalColor(color),
                ComponentType = componentType,
                Visibility = isVisible
            };

            if (_assemblyData.ContainsKey(newId))
            {
                Debug.LogWarning("AddComponent: Id already in parts - " + newId);
                Debug.Log(_assemblyData[newId]);
                return -1;
            }
            _assemblyData.Add(newId, component);


            ComponentCount = ComponentCount + 1;

            component.Transformation = new InternalTransformation
            {
                Position = new InternalVector3(position[0], position[1], position[2]),
                Rotation = new InternalVector4(rotation[0], rotation[1], rotation[2], rotation[3]),
                Scale = new InternalVector3(scale[0], scale[1], scale[2])
            };
            
            if (!_assemblyData.ContainsKey(parentId))
            {
                Debug.LogWarning("AddComponent: ParentId not in parts - " + parentId);
                return newId;
            }

            var parent = _assemblyData[parentId];
            if (parent is InternalComponent)
            {
                (parent as InternalComponent).Children.Add(component);
            }
            else if (parent is InternalAssemblyTree)
            {
                (parent as InternalAssemblyTree).Root = component;
            }

            return newId;
        }

        /// <summary>
        /// Lights attach only to assembly trees. For any other parent the light is built but stored
        /// nowhere, and its ID is still returned. An unknown parentId throws KeyNotFoundException,
        /// and the light itself is never put into _assemblyData.
        /// </summary>
        public int AddLight(int parentId,
            LightType type,
            float[] position,
            float[] rotation,
            int[] color,
            float intensity,
            float spotAngle,
            float radius)
        {
            int newId = NextAssemblyId();
            
            InternalLight light = new InternalLight
            {
                AssemblyID = newId,
                Type = type,
                Color = new InternalColor(color),
                Intensity = intensity,
                SpotAngle = spotAngle,
                Radius = radius
            };

            // Each rotation entry is reduced to a sign-based quarter turn; see CalculateDirection.
            var rotationX = CalculateDirection(rotation[0]);
            var rotationY = CalculateDirection(rotation[1]);
            var rotationZ = CalculateDirection(rotation[2]);

            var rotationEuler = Quaternion.Euler(rotationX, rotationY, rotationZ);
            
            // The x position is negated while y and z are kept, mirroring the light across that
            // axis.
            light.Transformation = new InternalTransformation
            {
                Position = new InternalVector3(-position[0], position[1], position[2]),
                Rotation = new InternalVector4(rotationEuler.x, rotationEuler.y, rotationEuler.z, rotationEuler.w),
                Scale = new InternalVector3(1, 1, 1)
            };
            
            InternalAssemblyTree roots = _assemblyData[parentId] as InternalAssemblyTree;
            if (roots != null)
            {
                roots.InternalLight.Add(light);
            }
            
            return newId;
        }
        
        /// <summary>
        /// Negates the value, then returns 90 for a positive result, -90 for a negative one and 0
        /// otherwise. E.g. 0.3 becomes -0.3 and gives -90, -5 gives 90, and both 0 and NaN give 0.
        /// </summary>
        private float CalculateDirection(float v)
        {
            v *= -1;
            if (v > 0)
            {
                return 90;
            }
            if (v < 0)
            {
                return -90;
            }
            return 0;
        }

        /// <summary>
        /// Builds a new component with its own ID from the original's color, type, visibility,
        /// transformation and PartID; the part is shared by ID rather than copied, and none of the
        /// original's children are carried over.
        /// </summary>
        public int DuplicateComponent(string duplicateName, int originalID, int parentID)
        {
            InternalComponent original = GetById<InternalComponent>(originalID);
            InternalUserChanges newUserChanges = null;
            // User changes are rebuilt rather than shared, with a separate transformation; Enabled
            // and CustomColor are passed through and the last argument is false.
            if (original.UserChanges != null)
            {
                InternalTransformation transform = null;
                if (original.UserChanges.Transformation != null)
                {
                    transform = new InternalTransformation(original.UserChanges.Transformation.Position, original.UserChanges.Transformation.Rotation, original.UserChanges.Transformation.Scale);
                }
                newUserChanges = new InternalUserChanges(original.UserChanges.Enabled, transform, original.UserChanges.CustomColor, false);
            }


            // A separate transformation object built from the original's position, rotation and
            // scale, so the duplicate does not share the original's transformation instance.
            InternalTransformation newTransform = new InternalTransformation
            {
                Position = original.Transformation.Position,
                Rotation = original.Transformation.Rotation,
                Scale = original.Transformation.Scale
            };


            int newId = NextAssemblyId();

            InternalComponent component = new InternalComponent
            {
                AssemblyID = newId,
                Name = duplicateName,
                Color = original.Color,
                ComponentType = original.ComponentType,
                Visibility = original.Visibility,
                Transformation = newTransform,
                PartID = original.PartID,
                UserChanges = newUserChanges
            };

            if (_assemblyData.ContainsKey(newId))
            {
                Debug.LogWarning("AddComponent: Id already in parts - " + newId);
                Debug.Log(_assemblyData[newId]);
                return -1;
            }
            _assemblyData.Add(newId, component);


            ComponentCount = ComponentCount + 1;
            
            if (!_assemblyData.ContainsKey(parentID))
            {
                Debug.LogWarning("AddComponent: ParentId not in parts - " + parentID);
                return newId;
            }

            var parent = GetById(parentID);
            if (parent is InternalComponent)
            {
                // The duplicate is inserted in front of the original; e.g. children [A, orig, B]
                // give index 1 and become [A, dup, orig, B]. If the original is not a child of
                // this parent, index stays 0 and the duplicate goes first.
                var index = 0;
                InternalComponent parentComponent = parent as InternalComponent;
                for (int i = 0; i < parentComponent.Children.Count; i++)
                {
                    if (parentComponent.Children[i].AssemblyID == originalID)
                    {
                        index = i;
                        break;
                    }
                }
                parentComponent.Children.Insert(index, component);
                
            }
            else if (parent is InternalAssemblyTree)
            {
                (parent as InternalAssemblyTree).Root = component;
            }

            return newId;
        }

        /// <summary>
        /// Adds a root part node with no parent node.
        /// </summary>
        public int AddNode(string name, int[] parentComponentId)
        {
            return AddNode(name, parentComponentId,-1);
        }

        /// <summary>
        /// With parentNodeId set, the node becomes a child of that node and keeps PartID -1.
        /// Without it, the node is a new part: it gets a part ID, enters Scene.PartsLibrary, and
        /// every listed component that is known points its PartID at it, so several components can
        /// share one part. Returns -1 when neither parent is given or the drawn ID is already
        /// taken.
        /// </summary>
        public int AddNode(string name, int[] parentComponentIds, int parentNodeId)
        {
            if (parentComponentIds.Length == 0 && parentNodeId == -1)
            {
                return -1;
            }

            int newId = NextAssemblyId();

            InternalNode node = new InternalNode
            {
                AssemblyID = newId,
                Name = name,
                //PartID added below for root node only (children keep -1)
                PartID = -1
            };
            if (_assemblyData.ContainsKey(newId))
            {
                Debug.LogWarning("AddNode: Id already in parts - " + newId);
                Debug.Log(_assemblyData[newId]);
                return -1;
            }
            _assemblyData.Add(newId, node);

            // is child node not parent node
            if (parentNodeId != -1)
            {
                if (!_assemblyData.ContainsKey(parentNodeId))
                {
                    Debug.LogWarning("AddNode: ParentNodeId not in parts - " + parentNodeId);
                    return newId;
                }
                (_assemblyData[parentNodeId] as InternalNode)!.AddChild(node);
            }
            else
            {
                node.PartID = NextPartId();
                // NextPartId already skips library keys, so this only guards the Add below; on a
                // hit the node stays in _assemblyData but outside the library, and no component is
                // linked.
                if (Scene.PartsLibrary.ContainsKey(node.PartID))
                {
                    Debug.LogWarning("AddNode: PartID is already in the scene's partsLibrary");
                    return newId;
                }

                Scene.PartsLibrary.Add(node.PartID, node);

                for (int i = 0; i < parentComponentIds.Length; i++)
                {
                    if (!_assemblyData.ContainsKey(parentComponentIds[i]))
                    {
                        Debug.LogWarning(
                            $"AddNode: ParentComponentId not in parts - {parentComponentIds[i].ToString()}");
                        continue;
                    }

                    ((InternalComponent)_assemblyData[parentComponentIds[i]])!.PartID = node.PartID;
                }
            }
            return newId;
        }

        /// <summary>
        /// Returns -1 for parent -1 without drawing an ID. An unknown parent leaves the group
        /// registered but unattached, and parentNodeId is expected to name an InternalNode.
        /// </summary>
        public int AddLODGroup(int parentNodeId)
        {
            if (parentNodeId == -1)
            {
                return -1;
            }

            int newId = NextAssemblyId();
            
            InternalLODGroup group = new InternalLODGroup
            {
                AssemblyID = newId
            };
            
            if (_assemblyData.ContainsKey(newId))
            {
                Debug.LogWarning("AddLODGroup: Id already in parts - " + newId);
                Debug.Log(_assemblyData[newId]);
                return -1;
            }
            _assemblyData.Add(newId, group);
            
            if (!_assemblyData.ContainsKey(parentNodeId))
            {
                Debug.LogWarning("AddLODGroup: parentNodeId not in parts - " + parentNodeId);
                return newId;
            }

            var parent = _assemblyData[parentNodeId] as InternalNode;
            parent!.LODGroups.Add(group);

            return newId;
        }

        /// <summary>
        /// Copies the jagged arrays into vector arrays. Normals and UVs are kept only when there is
        /// exactly one per vertex; otherwise an empty array is stored, e.g. 8 vertices with 6
        /// normals keep no normals. tris is stored as given. A textureId that is not in the texture
        /// cache leaves the mesh without a texture.
        /// </summary>
        public int AddMesh(float[][] vertices,
                           int[] tris,
                           float[][] normals,
                           float[][] uvs,
                           int[] color,
                           int textureId,
                           bool isSolid,
                           int parentLODGroupId)
        {
            if (parentLODGroupId == -1)
            {
                return -1;
            }
            
            bool hasNormals = normals != null && normals.Length == vertices.Length;
            bool hasUVs = uvs != null && uvs.Length == vertices.Length;
            InternalVector3[] vert = new InternalVector3[vertices.Length];
            InternalVector3[] norm;
            if (hasNormals)
            {
                norm = new InternalVector3[vertices.Length];
            }
            else
            {
                norm = new InternalVector3[0];
            }

            InternalVector2[] uv;
            if (hasUVs)
            {
                uv = new InternalVector2[vertices.Length];
            }
            else
            {
                uv = new InternalVector2[0];
            }

            for (int i = 0; i < vert.Length; i++)
            {
                vert[i] = vertices[i].ToInternalVector3();
                if (hasNormals)
                {
                    norm[i] = normals[i].ToInternalVector3();
                }

                if (hasUVs)
                {
                    uv[i] = uvs[i].ToInternalVector2();
                }
            }

            InternalTexture texture = null;
            if (_textureCache.ContainsKey(textureId))
            {
                texture = _textureCache[textureId];
            }
            
            int newId = NextAssemblyId();

            InternalMesh mesh = new InternalMesh(
                newId, 
                vert, 
                tris, 
                norm, 
                uv, 
                new InternalColor(color),
                texture,
                isSolid,
                new List<InternalMeshCollider>());
            
            if (_assemblyData.ContainsKey(newId))
            {
                Debug.LogWarning("AddMesh: Id already in parts - " + newId);
                Debug.Log(_assemblyData[newId]);
                return -1;
            }
            _assemblyData.Add(newId, mesh);

            // The mesh is registered even if the group is unknown, so the returned ID can exist
            // without a parent.
            if (!_assemblyData.ContainsKey(parentLODGroupId))
            {
                Debug.LogWarning("AddMesh: parentLODGroupId not in parts - " + parentLODGroupId);
                return newId;
            }

            InternalLODGroup group = _assemblyData[parentLODGroupId] as InternalLODGroup;
            _ = group!.Meshes;
            group!.Meshes.Add(mesh);

            return newId;
        }

        /// <summary>
        /// Texts get no assembly ID and are not registered; they live only in the parent node's
        /// Texts list. rotation needs four entries, while location, boundsCenter and boundsSize
        /// need three each.
        /// </summary>
        public void AddText(string text,
                            int[] color,
                            float height,
                            int justification,
                            float[] rotation,
                            string font,
                            int fontStyle,
                            float[] location,
                            float[] boundsCenter,
                            float[] boundsSize,
                            int anchorType,
                            int parentNodeId)
        {
            if (parentNodeId == -1)
            {
                return;
            }

            if (!_assemblyData.ContainsKey(parentNodeId))
            {
                Debug.LogWarning("AddText: parent node not found");
                return;
            }

            InternalNode parent = _assemblyData[parentNodeId] as InternalNode;

            InternalBounds bounds = new InternalBounds
            {
                Center = new InternalVector3(boundsCenter[0], boundsCenter[1], boundsCenter[2]),
                Size = new InternalVector3(boundsSize[0], boundsSize[1], boundsSize[2])
            };

            InternalText txt = new InternalText
            {
                Text = text,
                Height = height,
                Justification = justification,
                Rotation = new InternalVector4(rotation[0], rotation[1], rotation[2], rotation[3]),
                Font = font,
                FontStyle = fontStyle,
                Location = new InternalVector3(location[0], location[1], location[2]),
                InnerBounds = bounds,
                AnchorType = anchorType,
                Color = new InternalColor(color)
            };

            parent!.Texts.Add(txt);
        }

        /// <summary>
        /// Each point needs at least three values, and any extra values are ignored. The polyline
        /// is registered before its group is checked.
        /// </summary>
        public int AddPolyline(float[][] points,
                                float lineWeight,
                                int parentLODGroupId,
                                int[] color)
        {
            if (parentLODGroupId == -1)
            {
                return -1;
            }

            int newId = NextAssemblyId();

            InternalVector3[] pointsArray = new InternalVector3[points.Length];

            for (int i = 0; i < pointsArray.Length; i++)
            {
                pointsArray[i] = new InternalVector3(points[i][0], points[i][1], points[i][2]);
            }

            InternalColor col = new InternalColor(color);

            InternalPolyline polyline = new InternalPolyline(newId, pointsArray, lineWeight, col);
            
            _assemblyData.Add(newId, polyline);

            if (!_assemblyData.ContainsKey(parentLODGroupId))
            {
                Debug.LogWarning("AddPolyline: parentLODGroupId not in parts - " + parentLODGroupId);
                return newId;
            }

            InternalLODGroup group = _assemblyData[parentLODGroupId] as InternalLODGroup;
            _ = group!.Polylines;
            group!.Polylines.Add(polyline);

            return newId;
        }

        /// <summary>
        /// Textures draw from the assembly ID counter but are stored only in _textureCache, where
        /// AddMesh looks them up by this ID.
        /// </summary>
        public int AddTexture(int width, int height, int[][] colors, float[] scale, float[] offset)
        {
            int newId = NextAssemblyId();
            _textureCache.Add(newId, new InternalTexture(width, height, colors, scale, offset));
            return newId;
        }
        
        /// <summary>
        /// Same as above, but keeps encoded file data and its type code instead of a pixel grid.
        /// </summary>
        public int AddTexture(int width, int height, byte[] fileData, int fileType, float[] scale, float[] offset)
        {
            int newId = NextAssemblyId();
            _textureCache.Add(newId, new InternalTexture(width, height, fileData, fileType, scale, offset));
            return newId;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an ID that was never added as a texture.
        /// </summary>
        public InternalTexture GetTexture(int assemblyId)
        {
            return _textureCache[assemblyId];
        }


        /// <summary>
        /// Removes direct children that are catalog components with no children of their own. It
        /// does not recurse, so a catalog child whose only children are empty catalogs stays.
        /// Walking from the end keeps RemoveAt from shifting entries not yet visited.
        /// </summary>
        public void RemoveEmptyCatalogChildren(int startID)
        {
            InternalComponent component = GetById<InternalComponent>(startID);
            for(int i = component.Children.Count - 1; i >= 0; i--)
            {
                InternalComponent sub = component.Children[i];
                if(sub.ComponentType == ComponentType.CATALOG && sub.Children.Count == 0)
                {
                    component.Children.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Raises the counter until it is not a key in _assemblyData. If UnityObjectManager reports
        /// that ID as suppressed, the counter jumps to the highest mesh ID in the suppressed
        /// object's part and the method recurses for the next free ID; the lock allows this because
        /// the same thread re-enters it. E.g. counter 10, ID 11 suppressed with meshes 14 and 15:
        /// the counter becomes 15 and the recursive call returns 16.
        /// </summary>
        protected int NextAssemblyId()
        {
            // Can I access the Unity object? If not, this this not ready for use
            // https://docs.unity3d.com/Manual/MultithreadedJobsNativeCollections.html
            // *** members of a separate thread cannot call unity API functions, these have to be run through the main thread ***
            int result;
            lock (_aIdLocker)
            {
                do
                {
                    _assemblyIdCounter++;
                } while (_assemblyData.ContainsKey(_assemblyIdCounter));

                if( UnityObjectManager.Instance.GetSuppress(_assemblyIdCounter, out Transform transform))
                {
                    GetChildrenID(transform);
                    _assemblyIdCounter = NextAssemblyId();
                }

                result = _assemblyIdCounter;
            }

            return result;
        }

        /// <summary>
        /// Reads the PartID from the transform's ComponentScript and raises _assemblyIdCounter to
        /// the largest mesh ID across that part's LOD groups; child nodes and polylines are not
        /// examined. Returns quietly for a null transform and logs an error when there is no
        /// ComponentScript.
        /// </summary>
        private void GetChildrenID(Transform transform)
        {
            if (transform == null)
                return;

            ComponentScript script = transform.GetComponent<ComponentScript>();
            if (script == null)
            {
                Debug.LogError("Element is not Component Script. = " + transform.name);
                return;
            }
                
            if (Scene.PartsLibrary.ContainsKey(script.PartID))
            {
                var internalNode = Scene.PartsLibrary[script.PartID];
                if (internalNode != null && internalNode.LODGroups != null)
                {
                    foreach (var lodGroup in internalNode.LODGroups)
                    {
                        if (lodGroup.Meshes != null && lodGroup.Meshes.Count > 0)
                        {
                            foreach (var internalMesh in lodGroup.Meshes)
                            {
                                if (internalMesh != null && internalMesh.AssemblyID > _assemblyIdCounter)
                                {
                                    _assemblyIdCounter = internalMesh.AssemblyID;
                                }
                            }
                        }
                    }
                }
            }
        }
        


        /// <summary>
        /// Draws part IDs the same way, skipping keys already in Scene.PartsLibrary, under its own
        /// lock so part IDs can be drawn independently of assembly IDs.
        /// </summary>
        protected int NextPartId()
        {
            // Can I access the Unity object? If not, this this not ready for use
            // https://docs.unity3d.com/Manual/MultithreadedJobsNativeCollections.html
            // *** members of a separate thread cannot call unity API functions, these have to be run through the main thread ***

            int result;
            lock (_pIdLocker)
            {
                do
                {
                    _partIdCounter++;
                } while (Scene.PartsLibrary.ContainsKey(_partIdCounter));

                result = _partIdCounter;
            }

            return result;
        }

        /// <summary>
        /// Textures keyed by IDs from NextAssemblyId, kept apart from _assemblyData.
        /// </summary>
        private readonly Dictionary<int,InternalTexture> _textureCache = new Dictionary<int,InternalTexture>();

        private int _partIdCounter;
        private readonly object _aIdLocker = new object();
        private readonly object _pIdLocker = new object();
        /// <summary>
        /// Set on each MergeScene; null means no post-import step runs.
        /// </summary>
        private IPostImporter PostImporter;
    }
}
