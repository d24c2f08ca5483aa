/*
 * Builds the renderable geometry of one construction-tree node from its level-of-detail groups. It
 * either adds a Unity LODGroup with one LOD entry per level or, when LOD creation is off or its
 * cap has been reached, builds level 0 alone. Each level's meshes go to the mesh factory, and its
 * polylines go to the polyline factory as line renderers or to the poly-mesh factory, depending on
 * which constructor was used. The node's transform must already be in the shared transform cache
 * under its AssemblyID, since the LODGroup is attached there.
 */
using CAD2VR.DataModel.Data.AssemblyTree;
using UnityEngine;
using System.Collections.Generic;

namespace CAD2VR.UnityExport.Factories
{
    /// <summary>
    /// This factory deals with the creation of the level of detail for a single non-connection node in the construction tree.
    /// </summary>
    public class LODFactory
    {
        /// <summary>
        /// Starts as the constructor argument and becomes false for good once MAX_NB_LODS nodes
        /// have received a LODGroup; every node after that takes the single-level path.
        /// </summary>
        private bool _createLODs;
        bool _isPolyLine = true;
        private const int MAX_NB_LODS = 20000;
        private int _lodsCreated;

        private ImportCache<Transform> _parents;

        private MeshFactory _meshFactory;
        private PolylineFactory _polylineFactory;
        private PolyMeshFactory _polyMeshFactory;

        public LODFactory(ImportCache<Transform> transformCache, MeshFactory meshFactory, PolyMeshFactory polyMeshFactory, bool createLODs = false)
        {
            _parents = transformCache;

            _meshFactory = meshFactory;
            _polyMeshFactory = polyMeshFactory;
            _createLODs = createLODs;
            _lodsCreated = 0;

            _isPolyLine = false;
        }

        public LODFactory(ImportCache<Transform> transformCache, MeshFactory meshFactory, PolylineFactory polylineFactory, bool createLODs = false)
        {
            _parents = transformCache;

            _meshFactory = meshFactory;
            _polylineFactory = polylineFactory;
            _createLODs = createLODs;
            _lodsCreated = 0;

            _isPolyLine = true;
        }



        public void CreateLOD(InternalNode node, OverrideContainer overrideData)
        {
            if (node.LODGroups.Count > 0)
            {
                if (_createLODs)
                {
                    _lodsCreated++;
                    // The count rises before the check, so the node that reaches 20000 still gets
                    // its LODGroup and only the nodes after it fall back.
                    _createLODs = _lodsCreated < MAX_NB_LODS;


                    var lodGroup = _parents.Get(node.AssemblyID).gameObject.AddComponent<LODGroup>();
                    var lods = new LOD[node.LODGroups.Count];

                    int numLevels = node.LODGroups.Count;
                    // With 3 levels the height starts at 0.15625 and is halved before use: level 0
                    // gets 0.078125, level 1 gets 0.0390625, and the last level is forced to 0 so
                    // it shows down to any screen size. A single level starts at 0.
                    float transitionHeight = numLevels > 1 ? 0.15625f : 0.0f;

                    for (int i = 0; i < node.LODGroups.Count; i++)
                    {
                        if (i + 1 == numLevels)
                            transitionHeight = 0;

                        var renderers = new List<Renderer>();
                        var mesh = CreateMesh(node, overrideData, i);
                        if (mesh != null)
                            renderers.Add(mesh);
                        // Poly-mesh output is not collected, so in that mode a level's LOD lists
                        // only its mesh renderer, or no renderer if the level has no meshes.
                        if (_isPolyLine)
                            renderers.AddRange(CreatePolylines(node, i, overrideData));
                        else
                            CreatePolylMesh(node, i, overrideData);

                        transitionHeight /= 2.0f;
                        lods[i] = new LOD(transitionHeight, renderers.ToArray());
                    }
                    lodGroup.SetLODs(lods);
                    lodGroup.RecalculateBounds();

                    // A node whose geometry spans less than 1 unit still gets a LODGroup size of
                    // 1, so its level switching is computed as if it were 1 unit across.
                    if (lodGroup.size < 1.0f)
                    {
                        lodGroup.size = 1.0f;
                    }
                }
                else
                {
                    var lod = node.LODGroups.Count >= 2 ? 0 : 0;

                    CreateMesh(node, overrideData, lod);

                    if (_isPolyLine)
                        CreatePolylines(node, lod, overrideData);
                    else
                        CreatePolylMesh(node, lod, overrideData);
                }
            }
        }

        private void CreatePolylMesh(InternalNode node, int lodLevel, OverrideContainer overrideData)
        {
            _polyMeshFactory.CreatePolyMesh(node.LODGroups[lodLevel].Polylines.ToArray(), node, overrideData);
        }

        private MeshRenderer CreateMesh(InternalNode node, OverrideContainer overrideData, int lodLevel)
        {
            // Returns null when the level has no meshes; CreateLOD then adds no mesh renderer for
            // that level.
            var meshes = node.LODGroups[lodLevel].Meshes.ToArray();
            if (meshes.Length != 0)
                return _meshFactory.CreateMesh(meshes, node, true, overrideData);
            return null;
        }

        private LineRenderer[] CreatePolylines(InternalNode node, int lodLevel, OverrideContainer overrideData)
        {
            // Creates one line renderer per polyline, in the same order as the level's Polylines
            // list.
            var polylines = node.LODGroups[lodLevel].Polylines.ToArray();

            var l = new LineRenderer[polylines.Length];

            for (int i = 0; i < polylines.Length; i++)
            {
                l[i] = _polylineFactory.CreatePolyline(polylines[i], node, overrideData);
            }

            return l;
        }
    }
}
