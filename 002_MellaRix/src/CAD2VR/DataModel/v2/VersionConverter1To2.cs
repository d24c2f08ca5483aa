/*
 * Converts a version-one scene into the version-two model by walking each assembly tree
 * recursively. Components keep their tree shape, while each component's construction tree becomes
 * a node stored in the scene's PartsLibrary and referenced from the component by part ID. Part IDs
 * and the assembly IDs of the new LOD groups come from two static counters that Convert sets at
 * the start of each call. Vertices keep only their position, meshes get empty normals and UVs and
 * no texture, and mesh colors get full alpha.
 */
using System.Collections.Generic;
using Rendered = CAD2VR.DataModel.v1.Data.Rendered;
using CAD2VR.DataModel.v2.Data;
using CAD2VR.DataModel.v2.Data.AssemblyTree;
using CAD2VR.DataModel.v2.Data.Collider;
using CAD2VR.DataModel.v2.Data.Modifications;
using RenderedNew = CAD2VR.DataModel.v2.Data.Rendered;

namespace CAD2VR.DataModel.v2
{
    public class VersionConverter1To2
    {
        /// <summary>
        /// Holds the next candidate part ID. Convert resets it to 1, and it moves past any key
        /// already in PartsLibrary.
        /// </summary>
        private static int partID = 1;
        /// <summary>
        /// Holds the next assembly ID for a created LOD group. It advances once per converted node,
        /// nested nodes included.
        /// </summary>
        private static int assemblyID = 1000000;

        /// <summary>
        /// A positive assemblyIDStart restarts the LOD-group counter. A zero or negative value
        /// leaves it where the previous call ended, so those IDs keep climbing across calls.
        /// </summary>
        public static InternalScene Convert(CAD2VR.DataModel.v1.Data.InternalScene oldScene, int assemblyIDStart = 1000000)
        {
            partID = 1;
            if (assemblyIDStart > 0)
                assemblyID = assemblyIDStart;

            InternalScene newScene = new InternalScene()
            {
                AssemblyID = oldScene.AssemblyID,
                Filepath = oldScene.filepath,
                PartsLibrary = new Dictionary<int, InternalNode>(),
                AssemblyTrees = new InternalAssemblyTree[oldScene.assemblyTrees.Length]
            };



            // Trees are converted in order, so part IDs follow the depth-first order of components
            // across all trees.
            for (int i = 0; i < oldScene.assemblyTrees.Length; i++)
            {
                newScene.AssemblyTrees[i] = ConvertAssemblyTree(newScene, oldScene.assemblyTrees[i]);
            }

            return newScene;
        }

        private static InternalAssemblyTree ConvertAssemblyTree(InternalScene newScene, v1.Data.AssemblyTree.InternalAssemblyTree oldAssembly)
        {
            return new InternalAssemblyTree()
            {
                AssemblyID = oldAssembly.AssemblyID,
                CadFilePath = oldAssembly.cadFilePath,
                UserChanges = ConvertUserChanges(oldAssembly.userChanges),
                Root = ConvertComponent(newScene, oldAssembly.root)
            };
        }

        /// <summary>
        /// Children are converted before this component's own construction tree. In a parent whose
        /// single child has a construction tree, the child gets part ID 1 and the parent 2. The old
        /// position, rotation and scale arrays need at least 3, 4 and 3 entries, and the new Color
        /// stays at the constructor default.
        /// </summary>
        private static InternalComponent ConvertComponent(InternalScene newScene, v1.Data.AssemblyTree.InternalComponent oldComponent)
        {
            InternalComponent newComponent = new InternalComponent()
            {
                AssemblyID = oldComponent.AssemblyID,
                Name = oldComponent.name,
                Transformation = new InternalTransformation(
                    new RenderedNew.InternalVector3(oldComponent.transformation.position[0], oldComponent.transformation.position[1], oldComponent.transformation.position[2]),
                    new RenderedNew.InternalVector4(oldComponent.transformation.rotation[0], oldComponent.transformation.rotation[1], oldComponent.transformation.rotation[2], oldComponent.transformation.rotation[3]),
                    new RenderedNew.InternalVector3(oldComponent.transformation.scale[0], oldComponent.transformation.scale[1], oldComponent.transformation.scale[2])),
                UserChanges = ConvertUserChanges(oldComponent.userChanges),
                Children = new List<InternalComponent>(oldComponent.children.Count)        
            };
            
            for (int i = 0; i < oldComponent.children.Count; i++)
            {
                newComponent.Children.Add(ConvertComponent(newScene, oldComponent.children[i]));
            }

            // converting node and adding mesh(es) to the new part library. Assigning partID to the component
            newComponent.PartID = ConvertNode(newScene, oldComponent.constructionTree);
            return newComponent;
        }

        /// <summary>
        /// A null construction tree gives part ID -1 and adds nothing to the library.
        /// </summary>
        private static int ConvertNode(InternalScene newScene, v1.Data.AssemblyTree.InternalNode oldNode)
        {
            if (oldNode == null)
                return -1;
            
            InternalNode newNode = ConvertNode(oldNode);

            // Draws IDs from the shared counter until one is not yet a key. With a fresh library
            // and the counter reset, the IDs run 1, 2, 3 and so on.
            do
            {
                newNode.PartID = partID++;
            } while (newScene.PartsLibrary.ContainsKey(newNode.PartID));

            newScene.PartsLibrary.Add(newNode.PartID, newNode);

            return newNode.PartID;
        }

        /// <summary>
        /// This overload registers nothing in the library. Nested nodes keep PartID -1 and live
        /// only inside their parent's Children. All of a node's meshes go into one LOD group.
        /// </summary>
        private static InternalNode ConvertNode(v1.Data.AssemblyTree.InternalNode oldNode)
        {
            if (oldNode == null)
                return null;

            var node = new InternalNode()
            {
                AssemblyID = oldNode.AssemblyID,
                Name = oldNode.name,
                PartID = -1,
                Children = new InternalNode[oldNode.children.Length],
                LODGroups = new List<RenderedNew.InternalLODGroup>()
            };

            for (int i = 0; i < oldNode.children.Length; i++)
            {
                node.Children[i] = ConvertNode(oldNode.children[i]);
            }

            List<RenderedNew.InternalMesh> meshes = new List<RenderedNew.InternalMesh>(oldNode.meshes.Length);
            for (int i = 0; i < oldNode.meshes.Length; i++)
            {
                meshes.Add(ConvertMesh(oldNode.meshes[i]));
            }

            // Children take their IDs first. Starting at n, a node with two leaf children gives
            // the children n and n+1 and itself n+2.
            RenderedNew.InternalLODGroup mergedMeshes = new RenderedNew.InternalLODGroup(assemblyID++, meshes);
            
            node.LODGroups.Add(mergedMeshes);

            return node;
        }

        /// <summary>
        /// The first three channels of the old color are kept and alpha is forced to 255, so an old
        /// {200, 0, 0, 50} becomes {200, 0, 0, 255}. The triangle arrays of the mesh and its
        /// colliders are the old arrays, not copies.
        /// </summary>
        private static RenderedNew.InternalMesh ConvertMesh(Rendered.InternalMesh oldMesh)
        {
            // ColorAnnotations caused migraines so we change it only to InternalColor class
            int[] color = 
            { 
                oldMesh.color[0],
                oldMesh.color[1],
                oldMesh.color[2],
                255
            };
            
            var mesh = new RenderedNew.InternalMesh(
                oldMesh.AssemblyID,
                ConvertVertices(oldMesh.vertices),
                oldMesh.tris,
                new RenderedNew.InternalVector3[] { },
                new RenderedNew.InternalVector2[] { },
                new RenderedNew.InternalColor(color),
                null,
                oldMesh.isSolid,
                new List<InternalMeshCollider>());

            for (int i = 0; i < oldMesh.colliders.Count; i++)
            {
                mesh.Colliders.Add(new InternalMeshCollider(
                    ConvertVertices(oldMesh.colliders[i].vertices),
                    oldMesh.colliders[i].tris));
            }

            return mesh;
        }

        /// <summary>
        /// Keeps only the first three position values of each old vertex.
        /// </summary>
        private static RenderedNew.InternalVector3[] ConvertVertices(Rendered.InternalVertex[] oldVertices)
        {
            RenderedNew.InternalVector3[] vertices = new RenderedNew.InternalVector3[oldVertices.Length];

            for (int i = 0; i < oldVertices.Length; i++)
            {
                vertices[i] = new RenderedNew.InternalVector3(
                    oldVertices[i].position[0], 
                    oldVertices[i].position[1], 
                    oldVertices[i].position[2]);
            }

            return vertices;
        }

        /// <summary>
        /// Null input stays null, and a missing custom color or transformation stays null too. A
        /// custom color passes through InternalColor, which throws unless it has 3 or 4 channels.
        /// </summary>
        private static InternalUserChanges ConvertUserChanges(v1.Data.Modifications.InternalUserChanges userChanges)
        {
            if (userChanges == null)
                return null;

            bool enabled = userChanges.enabled;
            RenderedNew.InternalColor color = null;

            if (userChanges.customColor != null)
                color = new RenderedNew.InternalColor(userChanges.customColor.color);

            InternalTransformation transformation = null;

            if (userChanges.transformation != null)
                transformation = new InternalTransformation(
                    new RenderedNew.InternalVector3(
                        userChanges.transformation.position[0],
                        userChanges.transformation.position[1],
                        userChanges.transformation.position[2]),
                    new RenderedNew.InternalVector4(
                        userChanges.transformation.rotation[0],
                        userChanges.transformation.rotation[1],
                        userChanges.transformation.rotation[2],
                        userChanges.transformation.rotation[3]),
                    new RenderedNew.InternalVector3(
                        userChanges.transformation.scale[0],
                        userChanges.transformation.scale[1],
                        userChanges.transformation.scale[2]));

            return new InternalUserChanges(enabled, transformation, color);
        }
    }
}
