/*
 * Builds Unity mesh objects for CAD geometry. All input meshes of one parent are merged into a
 * single Unity mesh with one material per input mesh, and the result is placed under the parent's
 * transform from the shared transform cache. Each mesh object can also get a collider controller
 * and colliders, and its renderer is registered with the enclosing component scripts. The merged
 * mesh, materials, assembly IDs and solid flag are cached per parent assembly ID, so later calls
 * for the same parent reuse the mesh and recompute materials only when override data asks for it.
 * The parent's transform must already be in the transform cache before CreateMesh runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MellaRix;
using MellaRix.ColliderGeneration;
using CAD2VR.UnityExport.ObjectScripts;
using CAD2VR.UnityExport.Utils;
using CAD2VR.DataModel.Data.Rendered;
using CAD2VR.UnityExport.Colliders;

namespace CAD2VR.UnityExport.Factories
{
    public class MeshFactory
    {
        private ImportCache<Transform> _parents;
        private MaterialSelector _materialSelector;

        /// <summary>
        /// Computed mesh data per parent assembly ID, reused across calls until RemoveMeshById
        /// drops it.
        /// </summary>
        private ImportCache<MeshData> _meshCache;

        public MeshFactory(ImportCache<Transform> transformCache, MaterialSelector materialSelector)
        {
            _parents = transformCache;
            _materialSelector = materialSelector;
            _meshCache = new ImportCache<MeshData>();
        }

        /// <summary>
        /// Create a mesh in the unity scene.
        /// This method needs to be in the same order on client and host.
        /// </summary>
        /// <param name="meshes">Meshes, which will be joined into one unity mesh.</param>
        /// <param name="parent">Reference to parent, which holds all information about color, texture...</param>
        /// <param name="createCollider">Should create Collider for raycasting</param>
        /// <returns>The mesh created in the unity scene.</returns>
        public MeshRenderer CreateMesh(InternalMesh[] meshes, IData parent, bool createCollider, OverrideContainer overrideData)
        {
            try
            {
                return CreateMeshObject(meshes, parent, createCollider, overrideData);
            }
            catch (Exception e)
            {
                // Failures are logged with the parent ID and mesh count and then swallowed, so the
                // caller gets null instead of an exception.
                Debug.Log(parent.AssemblyID + "/" + meshes.Length);
                CCLogger.LogError($"Failed to create mesh in the scene ({e.Message})");
                Debug.LogException(e);
            }
            return null;
        }

        private MeshRenderer CreateMeshObject(InternalMesh[] meshes, IData parent, bool createCollider, OverrideContainer overrideContainer){
            MeshData meshData = CalculateMeshData(meshes, parent, overrideContainer);
            // The check expects one material per submesh. A mismatch means the stored data does
            // not fit the current input, for example a cached mesh with 3 submeshes while an
            // override produces 4 materials for 4 current meshes. In that case the entry is
            // dropped through the factory held by UnityObjectManager and the data is recalculated.
            if (meshData.Materials.Length != meshData.Mesh.subMeshCount){
                // something wrong happened, create new mesh data
                UnityObjectManager.Instance.GetMeshFactory.RemoveMeshById(parent.AssemblyID);
                meshData = CalculateMeshData(meshes, parent, overrideContainer);
            }


            GameObject meshObject = new GameObject(_parents.Get(parent.AssemblyID).name + "_Mesh");
            MeshFilter meshFilter = meshObject.AddComponent<MeshFilter>();
            MeshRenderer meshRenderer = meshObject.AddComponent<MeshRenderer>();
            MeshScript meshScript = meshObject.AddComponent<MeshScript>();
            ColliderController colliderController = null;
            // The collider controller is put on a child object and is only created when the
            // physics configuration enables colliders. Its mesh filter and script are assigned
            // directly, so its lazy parent lookups are not needed.
            if (CouldCreateColliders(parent))
            {
                GameObject colliderObject = new GameObject(meshObject.name + "_ColliderController");
                colliderObject.transform.SetParent(meshObject.transform);
                colliderController = colliderObject.AddComponent<ColliderController>();
                colliderController.MeshFilter = meshFilter;
                colliderController.MeshScript = meshScript; 
            }


            // worldPositionStays is false, so the new object keeps identity local position,
            // rotation and scale relative to the parent.
            meshObject.transform.SetParent(_parents.Get(parent.AssemblyID), false);
            meshObject.layer =  LayerMask.NameToLayer("CAD");
            if (colliderController != null)
            {
                colliderController.gameObject.layer =  LayerMask.NameToLayer("CAD");
            }

            // Shared mesh and materials are assigned, so renderers built from the same cache entry
            // reference the same assets instead of per-renderer copies.
            meshFilter.sharedMesh = meshData.Mesh;
            meshRenderer.sharedMaterials = meshData.Materials;
            meshRenderer.receiveShadows = false;

            meshScript.ParentIData = parent;
            meshScript.AssemblyIDs = meshData.AssemblyIDs;
            meshScript.IsSolid = meshData.IsSolid;
            meshScript.OriginalMaterials = meshData.Materials;

            if (colliderController != null)
            {
                // Each controller records the collider mode that is current globally at creation
                // time. The colliders themselves are only built when the caller asks for them.
                if (ColliderManager.Instance.CurrentColliderMode == ColliderCreator.ColliderMode.MeshCollider)
                {
                    colliderController.SetMeshColliderMode();
                }
                else
                {
                    colliderController.SetBoxColliderMode();
                }
                if (createCollider)
                {
                    CreateColliders(meshes, meshScript);
                }
            }

            CacheMeshRenderer(meshRenderer);
            
            return meshRenderer;
        }

        private bool CouldCreateColliders(IData parent)
        {
            return MellaRix.Configuration.ConfigManager.Instance.General.Physics.CollidersEnabled;
        }

        public void RemoveMeshById(int nodeAssemblyID){
            if (_meshCache.IsCached(nodeAssemblyID))
            {
                _meshCache.Remove(nodeAssemblyID);
            }
        }

        /// <summary>
        /// Finds the ComponentScript above the renderer and, through ForEachParent, adds the
        /// renderer to each visited component's MeshRenderers list, creating the list on first use.
        /// Nothing is registered when no ComponentScript is found.
        /// </summary>
        private void CacheMeshRenderer(MeshRenderer meshRenderer){
            ComponentScript componentScript = meshRenderer.gameObject.GetParentComponent();
            if (componentScript != null){
                Action<ComponentScript> cacheMeshRendererFunction = (ComponentScript component) => {
                    if (component.MeshRenderers == null)
                    {
                        component.MeshRenderers = new List<MeshRenderer>();
                    }
                    component.MeshRenderers.Add(meshRenderer);
                };
                componentScript.ForEachParent(cacheMeshRendererFunction);
            }
        }

        /// <summary>
        /// Feeds the collider data of every input mesh into one builder for the mesh script's
        /// collider controller, then builds them in a single Build call after all are added.
        /// </summary>
        private static void CreateColliders(InternalMesh[] meshes, MeshScript meshScript){
            UnityColliderBuilder colliderBuilder = new UnityColliderBuilder(meshScript.ColliderController, false);
            for (int i = 0; i < meshes.Length; i++)
        {
            colliderBuilder.AddMeshColliders(meshes[i].Colliders);
        }
        colliderBuilder.Build();
        }

        private MeshData CalculateMeshData(InternalMesh[] meshes, IData parent, OverrideContainer overrideContainer){
            MeshData meshData;
            // On a cache miss, the meshes are merged and the materials, IDs and solid flag are
            // derived, then all of it is stored under the parent's ID. On a hit, the stored data
            // is reused as is.
            if (!_meshCache.IsCached(parent.AssemblyID))
            {
                meshData = new MeshData 
                {
                    Mesh = CalculateMesh(meshes),
                    Materials = CalculateMeshMaterials(meshes),
                    AssemblyIDs = CalculateAssemblyIDs(meshes),
                    IsSolid = CalculateSolidState(meshes)
                };

                // Caching the result
                _meshCache.Add(parent.AssemblyID, meshData);
            }else{
                meshData = _meshCache.Get(parent.AssemblyID);
            }
            
            // An override applies when it has a color of exactly four values or a texture, and it
            // replaces every material with one shared material. MeshData is a struct, so this
            // assignment changes the value returned here.
            if ((overrideContainer.Color != null && overrideContainer.Color.Length == 4) || overrideContainer.Texture != null)
            {
                meshData.Materials = CalculateOverrideMaterial(meshes, meshData.IsSolid, overrideContainer);
            }
            return meshData;
        }

        /// <summary>
        /// One ID per input mesh, in input order, matching the material order.
        /// </summary>
        private int[] CalculateAssemblyIDs(InternalMesh[] meshes){
            int[] assemblyIDs = new int[meshes.Length];
            for (int i = 0; i < meshes.Length; i++)
            {
                assemblyIDs[i] = meshes[i].AssemblyID;
            }
            return assemblyIDs;
        }

        /// <summary>
        /// Solid only when every input mesh is solid; an empty array counts as solid.
        /// </summary>
        private bool CalculateSolidState(InternalMesh[] meshes){
            bool isSolid = true;
            for (int i = 0; i < meshes.Length; i++)
            {
                if (!meshes[i].IsSolid)
                {
                    isSolid = false;
                    break;
                }
            }
            return isSolid;
        }

        /// <summary>
        /// Converts each input mesh, merges them and recalculates bounds. If any single input lacks
        /// normals, normals are recalculated for the whole merged mesh, replacing those the other
        /// inputs brought.
        /// </summary>
        private static Mesh CalculateMesh(InternalMesh[] meshes)
        {
            bool hasNormals = true;

            uMesh[] meshesUnity = new uMesh[meshes.Length];
            for (int i = 0; i < meshes.Length; i++)
            {
                uMesh meshUnity = UnityConverter.ConvertMesh(meshes[i]);
                if (meshUnity.normals == null || meshUnity.normals.Length == 0)
                {

                    hasNormals = false;
                }
                meshesUnity[i] = meshUnity;
            }

            Mesh mesh = UnityConverter.CreateMesh(meshesUnity);

            mesh.RecalculateBounds();

            if (!hasNormals)
            {
                mesh.RecalculateNormals();
            }

            return mesh;
        }

        /// <summary>
        /// Picks one material per input mesh, in input order. A texture with any nonzero color
        /// channel gets a tinted texture material, a texture with an all-zero color gets a
        /// texture-only material, and a mesh without a texture gets a plain color material.
        /// </summary>
        private Material[] CalculateMeshMaterials(InternalMesh[] meshes)
        {
            Material[] materials = new Material[meshes.Length];
            for (int i = 0; i < meshes.Length; i++)
            {
                if (meshes[i].Texture != null && IsColor(meshes[i].Color.RGBA))
                {
                    materials[i] = _materialSelector.SelectTextureColorMaterial(meshes[i].Texture, meshes[i].Color.RGBA, meshes[i].IsSolid);
                }
                else if (meshes[i].Texture != null)
                {
                    materials[i] = _materialSelector.SelectTextureMaterial(meshes[i].Texture, meshes[i].IsSolid);
                }
                else
                {
                    materials[i] = _materialSelector.SelectColorMaterial(meshes[i].Color.RGBA, meshes[i].IsSolid);
                }
            }
            return materials;
        }

        /// <summary>
        /// True when any channel, alpha included, is above zero. For example, {0,0,0,255} counts as
        /// a color and {0,0,0,0} does not.
        /// </summary>
        private bool IsColor(int[] rGBA)
        {
            foreach(int color in rGBA){
                if (color > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Chooses one material from the override, preferring texture plus color, then texture
        /// alone, then color alone. It repeats that material once per input mesh so the count still
        /// matches the submeshes. The exception cannot be reached from CalculateMeshData, whose
        /// guard requires a texture or a four-value color.
        /// </summary>
        private Material[] CalculateOverrideMaterial(InternalMesh[] meshes, bool isSolid, OverrideContainer overrideContainer)
        {
            Material material;
            if (overrideContainer.Color != null && overrideContainer.Color.Length == 4 && overrideContainer.Texture != null)
            {
                material = _materialSelector.SelectTextureColorMaterial(overrideContainer.Texture, overrideContainer.Color, isSolid);
            }
            else if (overrideContainer.Texture != null)
            {
                material = _materialSelector.SelectTextureMaterial(overrideContainer.Texture, isSolid);
            }
            else if (overrideContainer.Color != null && overrideContainer.Color.Length == 4)
            {
                material = _materialSelector.SelectColorMaterial(overrideContainer.Color, isSolid);
            }
            else
            {
                throw new Exception("No override data found");
            }
            Material[] materials = new Material[meshes.Length];
            for (int i = 0; i < materials.Length; i++)
            {
                materials[i] = material;
            }
            return materials;
        }

        /// <summary>
        /// Builds a new mesh with the same vertex attributes minus one submesh, and the remaining
        /// submeshes keep their order. For example, removing index 1 from three submeshes turns
        /// submeshes 0 and 2 into 0 and 1. Logs an error and returns null for a null mesh or an
        /// index outside 0 to subMeshCount - 1.
        /// </summary>
        private Mesh SubMeshRemove(Mesh mesh, int subMeshIndexToRemove)
        {
            if (mesh != null)
            {
                // Check if the submesh index is valid
                if (subMeshIndexToRemove >= 0 && subMeshIndexToRemove < mesh.subMeshCount)
                {
                    // Create a temporary copy of the submesh indices
                    int[][] modifiedIndices = new int[mesh.subMeshCount - 1][];

                    int index = 0;
                    for (int i = 0; i < mesh.subMeshCount; i++)
                    {
                        if (i != subMeshIndexToRemove)
                        {
                            modifiedIndices[index] = mesh.GetTriangles(i);
                            index++;
                        }
                    }

                    // Create a new mesh with the modified submeshes and count
                    Mesh modifiedMesh = new Mesh
                    {
                        name = "ModifiedMesh",
                        vertices = mesh.vertices,
                        normals = mesh.normals,
                        uv = mesh.uv,
                        tangents = mesh.tangents,
                        colors = mesh.colors,
                        subMeshCount = mesh.subMeshCount - 1
                    };

                    // Assign the modified indices
                    for (int i = 0; i < modifiedMesh.subMeshCount; i++)
                    {
                        // subMeshCount was already reduced in the initializer, so every index here
                        // is valid for SetTriangles.
                        modifiedMesh.SetTriangles(modifiedIndices[i], i);
                    }

                    return modifiedMesh;
                }
                else
                {
                    Debug.LogError("Submesh index out of bounds!");
                }
            }
            else
            {
                Debug.LogError("MeshFilter or Mesh not found!");
            }
            return null;
        }

        /// <summary>
        /// Cached result of one parent's merge: the mesh, one material and one assembly ID per
        /// input mesh in the same order, and whether all inputs are solid.
        /// </summary>
        private struct MeshData{
            public Mesh Mesh;
            public Material[] Materials;
            public int[] AssemblyIDs;
            public bool IsSolid;
        }
    }
}
