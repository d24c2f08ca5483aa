/*
 * Assigns each registered mesh renderer a visibility ID and stores it in the renderer's
 * MaterialPropertyBlock as a colour, with the same ID as a float and an occluder flag beside it.
 * VisibilityList maps IDs back to renderers, holding null for removed or transparent ones.
 * GetVisibilityID reads the colour back, so registration state lives in the property block, and an
 * ID of 0 is treated as not yet registered. Layer changes go through the shared
 * OcclusionCullingLayers delegates.
 */
using System.Collections;
using System.Collections.Generic;
using CAD2VR.UnityExport.ObjectScripts;
using UnityEngine;

namespace MellaRix.Visibility
{
    public class OcclusionCullingSystem
    {
        private MaterialPropertyBlock _propertyBlock;
        private OcclusionCullingLayers _cullingLayers;
        private OcclusionCullingVisibility _occlusionCullingVisibility;
        private uint _currentSystemIndex;

        public List<MeshRenderer> VisibilityList { get; set; }
        public uint CurrentSystemIndex
        {
            get => _currentSystemIndex;
            // A value above MaxObjects is rejected with a warning and the stored index is kept.
            set
            {
                if (value > VisibilityUtility.MaxObjects)
                {
                    Debug.LogWarning("Maximum number of " + VisibilityUtility.MaxObjects + " exceeded. Adding objects failed.");
                    return;
                }
                _currentSystemIndex = value;
            }
        }
        /// <summary>
        /// Chooses between the float and 32-bit colour encodings so that IDs are read back with the
        /// same conversion used to write them.
        /// </summary>
        private bool IsLinear
        {
            get
            {
                return QualitySettings.activeColorSpace == ColorSpace.Linear;
            }
        }

        public OcclusionCullingSystem(OcclusionCullingVisibility occlusionCullingVisibility)
        {
            VisibilityList = new List<MeshRenderer>();
            _occlusionCullingVisibility = occlusionCullingVisibility;
            _propertyBlock = new MaterialPropertyBlock();
            // Taken from the manager singleton, so the manager must exist before any system is
            // built.
            _cullingLayers = Singleton<OcclusionCullingManager>.Instance.CullingLayers;
        }


        public void ResetVisibilitySystem()
        {
            if (_occlusionCullingVisibility == null)
            {
                return;
            }
            _occlusionCullingVisibility.ResetVisibilitySystem();
        }

        /// <summary>
        /// Removes an object from the VisiblityList
        /// </summary>
        /// <param name="component">the object to be removed</param>
        public void RemoveComponentFromSystem(ComponentScript component)
        {
            foreach (var renderer in component.MeshRenderers)
            {
                if (renderer == null)
                {
                    continue;
                }
                RemoveRendererFromSystem(renderer);
            }
        }

        /// <summary>
        /// Removes an object from the VisiblityList
        /// </summary>
        /// <param name="meshRenderer">the object to be removed</param>
        public void RemoveRendererFromSystem(MeshRenderer meshRenderer)
        {
            // The block is read first so other properties already on the renderer survive
            // SetPropertyBlock.
            meshRenderer.GetPropertyBlock(_propertyBlock);
            var id = GetVisibilityID(meshRenderer);
            _propertyBlock.SetFloat("_OcclusionCulling", 0);
            meshRenderer.SetPropertyBlock(_propertyBlock);
            // The slot is nulled rather than removed so other IDs keep their positions; the ID
            // itself stays in the block.
            VisibilityList[(int)id] = null;
            _cullingLayers.LayerVisibleFunc(meshRenderer.gameObject);
        }

        /// <summary>
        /// Adds an object to the VisiblityList if not already present
        /// and updates its visibility properties
        /// </summary>
        /// <param name="component">the object to be added</param>
        public void AddComponentFromSystem(ComponentScript component)
        {
            if (component.IsGraspable)
            {
                return;
            }
            foreach (var renderer in component.MeshRenderers)
            {
                if(renderer == null)
                {
                    continue;
                }
                AddRendererToSystem(renderer);
            }
        }

        /// <summary>
        /// Adds an object to the VisiblityList if not already present
        /// and updates its visibility properties
        /// </summary>
        /// <param name="meshRenderer">the object to be added</param>
        public void AddRendererToSystem(MeshRenderer meshRenderer)
        {
            meshRenderer.GetPropertyBlock(_propertyBlock);
            uint id = GetVisibilityID(meshRenderer);
            // A renderer already carrying a non-zero ID keeps it, so adding it twice does not
            // allocate a second slot.
            id = AddVisibilityID(meshRenderer, id);

            bool occluder = SetRenderer(meshRenderer, id);
            SetMaterialPropertyBlock(meshRenderer, occluder, id);
        }

        private uint AddVisibilityID(MeshRenderer meshRenderer, uint id)
        {
            if (id == 0)
            {
                // The ID is the index before the increment, and the renderer is appended to the
                // list in the same step.
                id = CurrentSystemIndex++;
                VisibilityList.Add(meshRenderer);
            }
            return id;
        }

        private void SetMaterialPropertyBlock(MeshRenderer meshRenderer, bool occluder, uint id)
        {
            if (IsLinear)
            {
                Color color = VisibilityUtility.VIDToColor(id);
                _propertyBlock.SetColor("_VisibilityID", color);
            }
            else
            {
                Color32 color = VisibilityUtility.VIDToColor32(id);
                _propertyBlock.SetColor("_VisibilityID", color);
            }
            _propertyBlock.SetFloat("_VisibilityIDInt", id);
            _propertyBlock.SetFloat("_OcclusionCulling", occluder ? 1 : 0);
            meshRenderer.SetPropertyBlock(_propertyBlock);
        }

        public void UpdateRenderers(MeshRenderer meshRenderer)
        {
            uint id = GetVisibilityID(meshRenderer);
            if (id == 0)
            {
                Debug.LogError("Object not found in visibility system", meshRenderer);
                return;
            }
            // Only the list slot is refreshed here; the property block keeps its earlier occluder
            // flag.
            SetRenderer(meshRenderer, id);
        }
        /// <summary>
        /// id must be a valid index into VisibilityList. Any material whose _Mode is not 0 counts
        /// as alpha: materials with modes 0 and 2 give alpha true, a null slot and false, so
        /// SetMaterialPropertyBlock writes _OcclusionCulling 0.
        /// </summary>
        public bool SetRenderer(MeshRenderer mr, uint id)
        {
            bool alpha = false;
            foreach(var material in mr.sharedMaterials){
                if (material.GetInt("_Mode") != 0)
                {
                    alpha = true;
                    break;
                }

            }

            if (alpha)
            {
                VisibilityList[(int) id] = null;
                return false;
            }
            else
            {
                VisibilityList[(int) id] = mr;
                return true;
            }
            
        }

        public uint GetVisibilityID(MeshRenderer r)
        {
            r.GetPropertyBlock(_propertyBlock);
            uint id;
            if (IsLinear)
            {
                id = VisibilityUtility.ColorToVID(_propertyBlock.GetColor("_VisibilityID"));
            }
            else
            {
                // The Color from the block converts implicitly to Color32 for the gamma-space
                // decoder.
                id = VisibilityUtility.Color32ToVID(_propertyBlock.GetColor("_VisibilityID"));
            }
            return id;
        }

        /// <summary>
        /// Yields one frame at every 5000th entry, e.g. at i = 5000 and i = 10000, to spread the
        /// work, and passes each non-null renderer's GameObject to LayerVisibleFunc.
        /// </summary>
        public IEnumerator ResetAllLayers()
        {
            for (int i = 1; i < VisibilityList.Count; i++) // Do not reset index 0, as it is reserved for the background!
            {
                if (i % 5000 == 0)
                {
                    yield return null;
                }
                if (VisibilityList[i] == null)
                {
                    continue;
                }
                _cullingLayers.LayerVisibleFunc(VisibilityList[i].gameObject);
            }
        }
    }
}
