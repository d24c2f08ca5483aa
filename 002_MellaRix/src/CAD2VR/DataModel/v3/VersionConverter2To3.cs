/*
 * Converts a deserialized v2 scene into the current data model by walking it depth first and
 * building new objects field by field. A static counter, reset by Convert, hands out AssemblyIDs
 * in visiting order to the scene, assembly trees, components, transformations, part nodes, LOD
 * groups and meshes; colliders, colors, textures and annotations get none. The assembly trees are
 * converted before the parts library, so part IDs come after all tree IDs. Each object converter
 * returns null for a null input, and the private converters depend on Convert having reset the
 * counter first.
 */
using CAD2VR.DataModel;
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.DataModel.Data.Collider;
using CAD2VR.DataModel.Data.Modifications;
using CAD2VR.DataModel.Data.Rendered;
using System;
using System.Collections.Generic;
using System.Linq;
using InternalAudioAnnotationOld = CAD2VR.DataModel.v2.Data.Modifications.InternalAudioAnnotation;
using InternalAssemblyTreeNew = CAD2VR.DataModel.Data.AssemblyTree.InternalAssemblyTree;
using InternalAssemblyTreeOld = CAD2VR.DataModel.v2.Data.AssemblyTree.InternalAssemblyTree;
using InternalColorAnnotationOld = CAD2VR.DataModel.v2.Data.Modifications.InternalColorAnnotation;
using InternalColorNew = CAD2VR.DataModel.Data.Rendered.InternalColor;
using InternalColorOld = CAD2VR.DataModel.v2.Data.Rendered.InternalColor;
using InternalCompomentNew = CAD2VR.DataModel.Data.AssemblyTree.InternalComponent;
using InternalCompomentOld = CAD2VR.DataModel.v2.Data.AssemblyTree.InternalComponent;
using InternalLODGroupNew = CAD2VR.DataModel.Data.Rendered.InternalLODGroup;
using InternalLODGroupOld = CAD2VR.DataModel.v2.Data.Rendered.InternalLODGroup;
using InternalMeshColliderNew = CAD2VR.DataModel.Data.Collider.InternalMeshCollider;
using InternalMeshColliderOld = CAD2VR.DataModel.v2.Data.Collider.InternalMeshCollider;
using InternalMeshNew = CAD2VR.DataModel.Data.Rendered.InternalMesh;
using InternalMeshOld = CAD2VR.DataModel.v2.Data.Rendered.InternalMesh;
using InternalNodeNew = CAD2VR.DataModel.Data.AssemblyTree.InternalNode;
using InternalNodeOld = CAD2VR.DataModel.v2.Data.AssemblyTree.InternalNode;
using InternalSceneNew = CAD2VR.DataModel.Data.InternalScene;
using InternalSceneOld = CAD2VR.DataModel.v2.Data.InternalScene;
using InternalTextureOld = CAD2VR.DataModel.v2.Data.Rendered.InternalTexture;
using InternalTransformationNew = CAD2VR.DataModel.Data.Modifications.InternalTransformation;
using InternalTransformationOld = CAD2VR.DataModel.v2.Data.Modifications.InternalTransformation;
using InternalUserChangesNew = CAD2VR.DataModel.Data.Modifications.InternalUserChanges;
using InternalUserChangesOld = CAD2VR.DataModel.v2.Data.Modifications.InternalUserChanges;
using InternalVector2Old = CAD2VR.DataModel.v2.Data.Rendered.InternalVector2;
using InternalVector3Old = CAD2VR.DataModel.v2.Data.Rendered.InternalVector3;
using InternalVector4Old = CAD2VR.DataModel.v2.Data.Rendered.InternalVector4;

namespace CAD2VR.DataModel.v3
{
    public static class VersionConverter2To3
    {
        /// <summary>
        /// Next AssemblyID to hand out; being static, it is shared by every conversion in the
        /// process until Convert resets it.
        /// </summary>
        private static int _assemblyID;

        public static InternalScene Convert(CAD2VR.DataModel.v2.Data.InternalScene oldScene)
        {
            // Restarting at 0 gives the scene ID 0 and numbers everything else from 1 upward.
            _assemblyID = 0;
            return ConvertScene(oldScene);
        }

        /// <summary>
        /// A null old scene converts to null and consumes no ID.
        /// </summary>
        private static InternalSceneNew ConvertScene(InternalSceneOld oldScene)
        {
            if (oldScene == null)
                return null;

            // The default constructor leaves Filepath empty and Scale at 1; neither is read from
            // the old scene.
            var newScene = new InternalSceneNew();

            newScene.AssemblyID = _assemblyID++;
            newScene.PartsLibrary = new Dictionary<int, InternalNodeNew>();

            // Trees keep their order, and a null tree stays null in the new array.
            newScene.AssemblyTrees = new InternalAssemblyTreeNew[oldScene.AssemblyTrees.Length];
            for (int i = 0; i < oldScene.AssemblyTrees.Length; i++)
            {
                newScene.AssemblyTrees[i] = ConvertAssemblyTree(oldScene.AssemblyTrees[i]);
            }

            // Part nodes keep their old PartID keys; only their AssemblyIDs are new, and these
            // follow all IDs used by the trees.
            foreach (var pair in oldScene.PartsLibrary)
            {
                newScene.PartsLibrary.Add(pair.Key, ConvertNode(pair.Value));
            }

            return newScene;
        }

        private static InternalAssemblyTreeNew ConvertAssemblyTree(InternalAssemblyTreeOld oldAssemblyTree)
        {
            if (oldAssemblyTree == null)
                return null;
            var assemblyTree = new InternalAssemblyTreeNew();

            assemblyTree.AssemblyID = _assemblyID++;
            assemblyTree.CadFilePath = oldAssemblyTree.CadFilePath;
            // The tree's root always starts as component type 1, and its whole subtree is numbered
            // before the tree's own user changes.
            assemblyTree.Root = ConvertComponent(oldAssemblyTree.Root, 1);
            assemblyTree.UserChanges = ConvertUserChanges(oldAssemblyTree.UserChanges);

            return assemblyTree;
        }

        private static InternalCompomentNew ConvertComponent(InternalCompomentOld oldComponent, int componentType)
        {
            if (oldComponent == null)
                return null;

            var newComponent = new InternalCompomentNew();

            // Taking the ID before the transformation and children makes the numbering pre-order:
            // a first root gets 2 after scene 0 and tree 1, and its transformation gets 3.
            newComponent.AssemblyID = _assemblyID++;
            newComponent.Children = new List<InternalCompomentNew>(oldComponent.Children.Count);
            newComponent.Color = ConvertColor(oldComponent.Color);
            newComponent.ComponentType = componentType;
            newComponent.Name = oldComponent.Name;
            newComponent.PartID = oldComponent.PartID;
            newComponent.Transformation = ConvertTransformation(oldComponent.Transformation);
            newComponent.UserChanges = ConvertUserChanges(oldComponent.UserChanges);
            var numChilren = oldComponent.Children.Count;
            for (int i = 0; i < numChilren; i++)
            {
                // A nonzero parent type gives children type 0 and a zero parent gives type 1, so
                // the types alternate by depth: root 1, children 0, grandchildren 1.
                newComponent.Children.Add(ConvertComponent(oldComponent.Children[i], (componentType != 0) ? 0 : 1));
            }

            return newComponent;
        }

        private static InternalNodeNew ConvertNode(InternalNodeOld oldNode)
        {
            if (oldNode == null)
                return null;

            var newNode = new InternalNodeNew();

            // The node takes its ID before its children, which are numbered recursively before any
            // of its LOD groups.
            newNode.AssemblyID = _assemblyID++;
            newNode.Children = new InternalNodeNew[oldNode.Children.Length];
            for (int i = 0; i < oldNode.Children.Length; i++)
            {
                newNode.Children[i] = ConvertNode(oldNode.Children[i]);
            }

            newNode.LODGroups = new List<InternalLODGroupNew>(oldNode.LODGroups.Count);
            var numLODGroups = oldNode.LODGroups.Count;
            for (int i = 0; i < numLODGroups; i++)
            {
                // LOD groups are converted in list order, after all child nodes.
                newNode.LODGroups.Add(ConvertLODGroup(oldNode.LODGroups[i]));
            }

            newNode.Name = oldNode.Name;
            // PartID is copied unchanged, so it stays equal to the PartID values copied onto
            // components.
            newNode.PartID = oldNode.PartID;

            return newNode;
        }

        private static InternalMeshColliderNew ConvertMeshCollider(InternalMeshColliderOld oldCollider)
        {
            if (oldCollider == null)
                return null;

            // Colliders receive no AssemblyID; only their vertices are rebuilt as new vector
            // objects, while Triangles is assigned straight across.
            var newCollider = new InternalMeshColliderNew();
            newCollider.Triangles = oldCollider.Triangles;
            newCollider.Vertices = new InternalVector3[oldCollider.Vertices.Length];
            for (int i = 0; i < oldCollider.Vertices.Length; i++)
            {
                newCollider.Vertices[i] = ConvertVector3(oldCollider.Vertices[i]);
            }
            return newCollider;
        }

        private static CAD2VR.DataModel.Data.Modifications.InternalAudioAnnotation ConvertAudioAnnotation(InternalAudioAnnotationOld oldAudio)
        {
            if (oldAudio == null)
                return null;
            // Audio annotations keep their samples and timestamp and receive no AssemblyID.
            var newAA = new CAD2VR.DataModel.Data.Modifications.InternalAudioAnnotation();
            newAA.Samples = oldAudio.samples;
            newAA.Timestamp = oldAudio.timestamp;
            return newAA;
        }

        private static InternalColorAnnotation ConvertColorAnnotation(InternalColorAnnotationOld oldColorAnnotation)
        {
            if (oldColorAnnotation == null)
                return null;

            // Only the color is carried over, and the annotation receives no AssemblyID.
            return new InternalColorAnnotation()
            {
                Color = ConvertColor(oldColorAnnotation.color)
            };
        }

        private static InternalTransformationNew ConvertTransformation(InternalTransformationOld oldTransformation)
        {
            if (oldTransformation == null)
                return null;

            var newTransformation = new InternalTransformationNew();

            // Transformations draw from the shared counter; color conversion takes no ID, so a
            // component's transformation sits right after the component in the numbering.
            newTransformation.AssemblyID = _assemblyID++;
            newTransformation.Position = ConvertVector3(oldTransformation.Position);
            newTransformation.Rotation = ConvertVector4(oldTransformation.Rotation);
            newTransformation.Scale = ConvertVector3(oldTransformation.Scale);

            return newTransformation;
        }

        private static InternalUserChangesNew ConvertUserChanges(InternalUserChangesOld oldUserChanges)
        {
            if (oldUserChanges == null)
                return null;

            var userChanges = new InternalUserChangesNew();

            userChanges.CustomColor = ConvertColor(oldUserChanges.CustomColor);
            userChanges.Enabled = oldUserChanges.Enabled;
            // User changes get no ID of their own; only their transformation, when present, takes
            // one.
            userChanges.Transformation = ConvertTransformation(oldUserChanges.Transformation);

            return userChanges;
        }

        private static InternalColorNew ConvertColor(InternalColorOld oldColor)
        {
            if (oldColor == null)
                return null;

            // The fresh color's all -1 channels are then replaced by the old RGBA value.
            var newColor = new InternalColorNew();

            newColor.RGBA = oldColor.RGBA;

            return newColor;
        }

        private static InternalColorNew ConvertColor(int[] oldColor)
        {
            if (oldColor == null)
                return null;

            var newColor = new InternalColorNew();

            // The old array itself becomes RGBA, so both models share it.
            newColor.RGBA = oldColor;

            return newColor;
        }

        private static InternalLODGroupNew ConvertLODGroup(InternalLODGroupOld oldLODGroup)
        {
            if (oldLODGroup == null)
                return null;

            var newLODGroup = new InternalLODGroupNew();

            // Polylines stay the empty list from the default constructor, and meshes are numbered
            // after the group.
            newLODGroup.AssemblyID = _assemblyID++;
            newLODGroup.Meshes = new List<InternalMeshNew>(oldLODGroup.Meshes.Count);
            var numMeshes = oldLODGroup.Meshes.Count;
            for (int i = 0; i < numMeshes; i++)
            {
                // Mesh order inside the group is preserved, with one new mesh per old one.
                newLODGroup.Meshes.Add(ConvertMesh(oldLODGroup.Meshes[i]));
            }

            return newLODGroup;
        }

        private static InternalMeshNew ConvertMesh(InternalMeshOld oldMesh)
        {
            if (oldMesh == null)
                return null;

            var newMesh = new InternalMeshNew();

            // The mesh takes its ID first; its colliders, color and texture take none.
            newMesh.AssemblyID = _assemblyID++;
            newMesh.Colliders = new List<InternalMeshColliderNew>(oldMesh.Colliders.Count);
            var numColliders = oldMesh.Colliders.Count;
            for (int i = 0; i < numColliders; i++)
            {
                newMesh.Colliders.Add(ConvertMeshCollider(oldMesh.Colliders[i]));
            }
            newMesh.Color = ConvertColor(oldMesh.Color);
            newMesh.IsSolid = oldMesh.IsSolid;
            // Normals and UVs are sized from their old arrays but filled below only when their
            // count equals the vertex count, otherwise their entries stay unset. With 8 vertices
            // and 8 normals, each normal is converted; with 8 vertices and 0 UVs, the UV array
            // stays empty.
            newMesh.Normals = new InternalVector3[oldMesh.Normals.Length];
            newMesh.Texture = ConvertTexture(oldMesh.Texture);
            newMesh.Triangles = oldMesh.Triangles;
            newMesh.UVs = new InternalVector2[oldMesh.UVs.Length];
            newMesh.Vertices = new InternalVector3[oldMesh.Vertices.Length];
            for (int i = 0; i < oldMesh.Vertices.Length; i++)
            {
                newMesh.Vertices[i] = ConvertVector3(oldMesh.Vertices[i]);
                if (oldMesh.Normals.Length == oldMesh.Vertices.Length)
                {
                    newMesh.Normals[i] = ConvertVector3(oldMesh.Normals[i]);
                }
                if (oldMesh.UVs.Length == oldMesh.Vertices.Length)
                {
                    newMesh.UVs[i] = ConvertVector2(oldMesh.UVs[i]);
                }
            }

            return newMesh;
        }

        private static InternalTexture ConvertTexture(InternalTextureOld oldTexture)
        {
            if (oldTexture == null)
                return null;

            // The pixel size is copied and each color is converted by the same color rules; the
            // texture receives no AssemblyID.
            var newTexture = new InternalTexture();

            newTexture.Colors = new InternalColor[oldTexture.Colors.Length];
            for (int i = 0; i < oldTexture.Colors.Length; i++)
            {
                newTexture.Colors[i] = ConvertColor(oldTexture.Colors[i]);
            }
            newTexture.Offset = ConvertVector2(oldTexture.Offset);
            newTexture.PixelHeight = oldTexture.PixelHeight;
            newTexture.PixelWidth = oldTexture.PixelWidth;
            newTexture.Scale = ConvertVector2(oldTexture.Scale);

            return newTexture;
        }

        /// <summary>
        /// The vector converters have no null check and pass the old Values straight into the new
        /// vector.
        /// </summary>
        private static InternalVector2 ConvertVector2(InternalVector2Old oldVector)
        {
            return new InternalVector2
            {
                Values = oldVector.Values
            };
        }

        private static InternalVector3 ConvertVector3(InternalVector3Old oldVector)
        {
            return new InternalVector3
            {
                Values = oldVector.Values
            };
        }

        private static InternalVector4 ConvertVector4(InternalVector4Old oldVector)
        {
            return new InternalVector4
            {
                Values = oldVector.Values
            };
        }
    }
}
