/*
 * Flattens each part in the scene's parts library into a single node. For every part root it walks
 * the whole subtree depth-first and gathers meshes and polylines by LOD index, plus all texts.
 * Within each LOD it merges meshes that share a key, either the same untextured RGBA color or, for
 * a textured mesh, a key of its own. It then drops the root's children and gives the root one new
 * LOD group per level. The texture counter lives on the instance, so its keys keep rising across
 * Optimize calls.
 */
using CAD2VR.DataModel.Data;
using CAD2VR.DataModel.Data.AssemblyTree;
using CAD2VR.DataModel.Data.Collider;
using CAD2VR.DataModel.Data.Rendered;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CAD2VR.DataModel.Optimization
{
    /// <summary>
    /// Class to optimize a construction
    /// </summary>
    public class ConstructionTreeOptimizer
    {
        /// <summary>
        /// Reference to the scene that is supposed to be optimized.
        /// </summary>
        private InternalScene _scene;
        /// <summary>
        /// Counter to allow for textures gathering.
        /// </summary>
        private int _textureCounter = 0;

        public ConstructionTreeOptimizer(InternalScene scene)
        {
            _scene = scene;
        }


        /// <summary>
        /// Starts optimization of the construction.
        /// </summary>
        public void Optimize()
        {
            // Each part's root node is rewritten in place; the dictionary's entries themselves are
            // not replaced.
            Dictionary<int, InternalNode> parts = _scene.PartsLibrary;
            // New LOD group IDs start here and rise by one per group across all parts in this
            // call. A first part with two LODs gets 999999999 and 1000000000, and the next part
            // continues from 1000000001. The count restarts with every call to Optimize.
            int lodId = 999999999;
            foreach (KeyValuePair<int, InternalNode> entry in parts)
            {
                InternalNode root = entry.Value;
                // Both searches must run before the children are cleared below, because they read
                // the whole subtree that the clearing discards.
                List<LodInfo> meshesPerLOP = FindMeshesPerLOD(root);
                List<InternalText> texts = FindTextsInCT(root);

                // flatten hierarchy
                root.Children = new InternalNode[0];
                // The root's own texts were collected by the search too, so this list holds them
                // along with every descendant's texts.
                root.Texts = texts;

 

                // The root's previous LOD groups were already folded into meshesPerLOP, so
                // replacing them loses no geometry.
                root.LODGroups = new List<InternalLODGroup>(meshesPerLOP.Count);

                for (int i = 0; i < meshesPerLOP.Count; i++)
                {
                    root.LODGroups.Add(new InternalLODGroup(lodId++, meshesPerLOP[i].Meshes, meshesPerLOP[i].Polylines));
                }
            }
        }

        /// <summary>
        /// Collects texts from the node and all its descendants using an explicit stack, which
        /// visits later children first. Unlike FindMeshesPerLOD it reads Children without a null
        /// check, so every node reached must have a non-null Children array.
        /// </summary>
        private List<InternalText> FindTextsInCT(InternalNode node)
        {
            List<InternalText> textsInModel = new List<InternalText>();

            // perform depth first search on tree

            var stack = new Stack<InternalNode>();

            stack.Push(node);

            while (stack.Count > 0)
            {
                var t = stack.Pop();

                if (t.Texts != null && t.Texts.Count > 0)
                {
                    textsInModel.AddRange(t.Texts);
                }
                for (int i = 0; i < t.Children.Length; i++)
                {
                    stack.Push(t.Children[i]);
                }
            }
            return textsInModel;
        }

        /// <summary>
        /// Collects all the meshes in a construction and merges meshes along the way.
        /// </summary>
        /// <param name="node">The node to start collecting and merging.</param>
        /// <returns></returns>
        private List<LodInfo> FindMeshesPerLOD(InternalNode node)
        {
            // Entry i of the result gathers LOD level i from every node in the subtree, and its
            // meshes are then merged by color.
            List<LodInfo> lodMeshes = new List<LodInfo>();

            // perform depth first search on tree

            var stack = new Stack<InternalNode>();

            stack.Push(node);

            while (stack.Count > 0)
            {
                var t = stack.Pop();

                if (t.LODGroups != null)
                {
                    int lods = t.LODGroups.Count;
                    for (int i = 0; i < lods; i++)
                    {
                        // The list grows to the longest LOD list seen. If the root has 2 groups
                        // and a child has 3, level 2 holds only the child's meshes.
                        if (lodMeshes.Count <= i)
                            lodMeshes.Add(new LodInfo(new List<InternalMesh>(), new List<InternalPolyline>()));

                        InternalLODGroup lod = t.LODGroups[i];

                        var meshes = lod.Meshes;
                        // Only references are added here, so these mesh objects stay shared with
                        // the source LOD groups and the merge below changes some of them.
                        lodMeshes[i].Meshes.AddRange(meshes);
                        lodMeshes[i].Polylines.AddRange(lod.Polylines);
                    }
                }

                if (t.Children != null)
                {
                    for (int i = 0; i < t.Children.Length; i++)
                    {
                        stack.Push(t.Children[i]);
                    }
                }
            }

            // now merge all meshes per lod

            for (int lod = 0; lod < lodMeshes.Count; lod++)
            {
                List<InternalMesh> meshes = lodMeshes[lod].Meshes;
                Dictionary<string, InternalMesh> mergedMeshes = new Dictionary<string, InternalMesh>();
                List<InternalMesh> newMeshList = new List<InternalMesh>();

                for (int i = 0; i < meshes.Count; i++)
                {
                    // The key decides which meshes merge. A textured mesh gets a fresh "texture-N"
                    // key from the counter and never merges with another mesh. An untextured mesh
                    // is keyed on its four RGBA values, so 255, 0, 0, 255 gives "255-0-0-255" and
                    // all meshes of that exact color collapse into one.
                    string colorString = "";
                    if (meshes[i].Texture != null)
                    {
                        colorString = "texture-" + (_textureCounter++).ToString();
                    }
                    else
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            colorString += meshes[i].Color.RGBA[j];
                            if (j != 3)
                                colorString += "-";
                        }
                    }

                    if (!mergedMeshes.ContainsKey(colorString))
                    {
                        // initialize
                        meshes[i].Colliders = new List<InternalMeshCollider>();

                        // The first mesh with a key becomes the merge target. Its colliders were
                        // reset just above, and colliders of meshes merged into it later are not
                        // carried over.
                        mergedMeshes.Add(colorString, meshes[i]);
                        newMeshList.Add(meshes[i]);
                    }
                    else
                    {
                        // merge mesh with another one
                        // 1. add vertices
                        // 2. change triangle indices to include the different starting points. i.e. +4 because 4 vertices
                        // 3. texture? => skip for now
                        // 4. colors? => we need to split

                        InternalMesh target = mergedMeshes[colorString];

                        // merge solidified
                        target.IsSolid &= meshes[i].IsSolid;

                        // Add vertex info and triangle infos
                        int oldVertexCount = target.Vertices.Length;

                        InternalVector3[] newVertices = new InternalVector3[oldVertexCount + meshes[i].Vertices.Length];

                        InternalVector3[] newNormals = new InternalVector3[] { };
                        InternalVector2[] newUVs = new InternalVector2[] { };

                        // Normals and UVs survive only when both sides have them. Otherwise the
                        // target's arrays become empty and stay empty for every later merge into
                        // that target. Non-empty normal and UV arrays must be as long as their
                        // mesh's vertex array, or the copy loops go out of range.
                        bool addNormals = target.Normals.Length != 0 && meshes[i].Normals.Length != 0;
                        bool addUVs = target.UVs.Length != 0 && meshes[i].UVs.Length != 0;

                        if (addNormals)
                            newNormals = new InternalVector3[newVertices.Length];
                        if (addUVs)
                            newUVs = new InternalVector2[newVertices.Length];


                        // simple copy
                        for (int j = 0; j < oldVertexCount; j++)
                        {
                            newVertices[j] = target.Vertices[j];
                            if (addNormals)
                                newNormals[j] = target.Normals[j];
                            if (addUVs)
                                newUVs[j] = target.UVs[j];
                        }

                        for (int j = 0; j < meshes[i].Vertices.Length; j++)
                        {
                            newVertices[oldVertexCount + j] = meshes[i].Vertices[j];
                            if (addNormals)
                                newNormals[oldVertexCount + j] = meshes[i].Normals[j];
                            if (addUVs)
                                newUVs[oldVertexCount + j] = meshes[i].UVs[j];
                        }

                        int[] newTriangles = new int[target.Triangles.Length + meshes[i].Triangles.Length];

                        for (int j = 0; j < target.Triangles.Length; j++)
                        {
                            newTriangles[j] = target.Triangles[j];
                        }

                        for (int j = 0; j < meshes[i].Triangles.Length; j++)
                        {
                            // Incoming indices are shifted past the target's existing vertices.
                            // With 4 vertices already in the target, an incoming triangle 0, 1, 2
                            // becomes 4, 5, 6.
                            newTriangles[target.Triangles.Length + j] = oldVertexCount + meshes[i].Triangles[j];
                        }

                        // The target object is modified rather than replaced, so the mesh first
                        // stored under this key now carries the merged geometry wherever it is
                        // referenced.
                        target.Vertices = newVertices;
                        target.Triangles = newTriangles;
                        target.Normals = newNormals;
                        target.UVs = newUVs;
                    }
                }

                // LodInfo is a struct, so the whole list entry is replaced to swap in the merged
                // mesh list. Polylines pass through unmerged.
                lodMeshes[lod] = new LodInfo(newMeshList, lodMeshes[lod].Polylines);
            }

            return lodMeshes;
        }

        /// <summary>
        /// Stores polylines and meshes for a level of detail.
        /// </summary>
        protected struct LodInfo
        {
            public List<InternalMesh> Meshes;
            public List<InternalPolyline> Polylines;

            public LodInfo(List<InternalMesh> meshes, List<InternalPolyline> polylines)
            {
                this.Meshes = meshes;
                this.Polylines = polylines;
            }
        }
    }
}
