/*
 * Tints each component's meshes, one material slot at a time, to show interactive highlighting
 * that several requesters can ask for at once. Each component maps to a pooled dictionary of
 * requester to strength. The strongest request becomes a grey offset, which is added to the base
 * colour and applied through a shared MaterialPropertyBlock. The base colour is the nearest
 * ancestor's colour annotation if there is one, otherwise the original material colour. When the
 * last requester leaves, or on Reset, the dictionary goes back to the pool and the property blocks
 * are cleared. While occlusion culling is active, no tint is written.
 */
using Leap.Unity;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Visibility;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.MaterialModification
{
    public class MaterialManager : Singleton<MaterialManager>
    {
        /// <summary>
        /// Component to (requester to strength); inner dictionaries come from Pool and are recycled
        /// once they become empty.
        /// </summary>
        private Dictionary<ComponentScript, Dictionary<object, float>> _interactiveHighlighted = new();
        /// <summary>
        /// Created in Awake only when occlusion culling is off; one block is reused for every
        /// renderer and slot, and it is overwritten before each SetPropertyBlock call.
        /// </summary>
        MaterialPropertyBlock _propertyBlock;
        bool _isOcclusionCullingActive;

        void Awake()
        {
            base.Awake();
            // Read once at startup, so OcclusionCullingManager.Instance must already be available
            // when this Awake runs.
            _isOcclusionCullingActive = OcclusionCullingManager.Instance.IsOcclusionCullingActive;
            if (!_isOcclusionCullingActive)
            {
                _propertyBlock = new MaterialPropertyBlock();
            }
        }

        /// <summary>
        /// A requester calling again for the same component replaces its earlier strength rather
        /// than adding to it. While culling is active, the call returns before any dictionary is
        /// created.
        /// </summary>
        public void UpdateInteractiveHighlighted(ComponentScript component, object requester, float highlightStrength)
        {
            if (component == null)
            {
                return;
            }
            if (_isOcclusionCullingActive)
            {
                return;
            }

            // A missing entry leaves value null, which is what triggers taking a fresh dictionary
            // from the pool.
            _interactiveHighlighted.TryGetValue(component, out Dictionary<object, float> value);
            if (value == null)
            {
                value = Pool<Dictionary<object, float>>.Spawn();
                _interactiveHighlighted[component] = value;
            }

            value[requester] = highlightStrength;

            // Repaints using the maximum over all current requesters, not just this one.
            UpdateInteractiveHighlighting(component);
        }

        /// <summary>
        /// An unknown component or requester is a no-op. If other requesters remain after the
        /// removal, nothing is repainted, so the tint last applied stays until the next update.
        /// </summary>
        public void RemoveInteractiveHighlighted(ComponentScript component, object requester)
        {
            if (component == null)
            {
                return;
            }

            _interactiveHighlighted.TryGetValue(component, out Dictionary<object, float> value);
            if (value == null)
            {
                return;
            }

            value.Remove(requester);
            if (value.Count == 0)
            {
                _interactiveHighlighted.Remove(component);
                Pool<Dictionary<object, float>>.Recycle(value);
                // Clearing the blocks makes the renderers fall back to their own materials.
                ResetMaterials(component);
            }
        }

        private void UpdateInteractiveHighlighting(ComponentScript component)
        {
            Color colorOffset = GetColorOffset(component);
            bool HasColorAnnotation = HasColorAnnotationInParent(component, out int[] color);

            // Re-checks the flag so that tinting stops if culling was switched on after Awake.
            // This also keeps the block, which is null when culling was active at startup, from
            // being used.
            if (!_isOcclusionCullingActive)
            {
                _isOcclusionCullingActive = OcclusionCullingManager.Instance.IsOcclusionCullingActive;
            }

            foreach (MeshRenderer meshRenderer in component.MeshRenderers)
            {
                // Colours come from MeshScript.OriginalMaterials, whose indices are used as the
                // renderer's material slot indices.
                Material[] sharedMaterials = meshRenderer.GetComponent<MeshScript>().OriginalMaterials;
                for (int materialIndex = 0; materialIndex < sharedMaterials.Length; materialIndex++)
                {
                    Color originalColor = CreateColor(color, HasColorAnnotation, sharedMaterials[materialIndex].color);
                    if (!_isOcclusionCullingActive)
                    {
                        // Example: base (0.5, 0.2, 0.2, 1) with strength 0.3 gives offset (0.3,
                        // 0.3, 0.3, 0), so the result is (0.8, 0.5, 0.5, 1); alpha is unchanged.
                        _propertyBlock.SetColor("_Color", originalColor + colorOffset);
                        meshRenderer.SetPropertyBlock(_propertyBlock, materialIndex);
                    }
                }
            }
        }

        /// <summary>
        /// An annotation of four entries is read as RGBA in 0 to 255. Otherwise the first three are
        /// used as RGB with alpha 1, so [255, 0, 0] becomes (1, 0, 0, 1).
        /// </summary>
        private static Color CreateColor(int[] color, bool HasColorAnnotation, Color originalColor)
        {
            Color colorNew;
            if (HasColorAnnotation)
            {
                if (color.Length == 4)
                {
                    colorNew = new Color(color[0] / 255f, color[1] / 255f, color[2] / 255f, color[3] / 255f);
                }
                else
                {
                    colorNew = new Color(color[0] / 255f, color[1] / 255f, color[2] / 255f);
                }
            }
            else
            {
                colorNew = originalColor;
            }

            return colorNew;
        }

        struct HighlightRequest : System.IEquatable<HighlightRequest>
        {
            public object Requester;
            public float HighlightStrength;

            public HighlightRequest(object requester, float highlightStrength)
            {
                this.Requester = requester;
                this.HighlightStrength = highlightStrength;
            }

            public bool Equals(HighlightRequest other)
            {
                return Requester == other.Requester;
            }

            public override int GetHashCode()
            {
                return Requester.GetHashCode();
            }
        }

        /// <summary>
        /// Walks from the component itself up through ParentComponent, and the first annotated one
        /// wins. The component must not be null, because the first check runs before any null test.
        /// </summary>
        private bool HasColorAnnotationInParent(ComponentScript component, out int[] color)
        {
            ComponentScript component1 = component;
            do
            {
                if (component1.HasColorAnnotation())
                {
                    color = component1.GetColorAnnotation();
                    return true;
                }
                component1 = component1.ParentComponent;
            } while (component1 != null);
            color = null;
            return false;
        }

        private void ResetMaterials(ComponentScript component)
        {
            if (component == null)
            {
                return;
            }

            foreach (MeshRenderer meshRenderer in component.MeshRenderers)
            {
                var meshScript = meshRenderer.GetComponent<MeshScript>();
                // Clears every slot index that OriginalMaterials covers, the same range that
                // UpdateInteractiveHighlighting writes.
                for (int materialIndex = 0; materialIndex < meshScript.OriginalMaterials.Length; materialIndex++)
                {
                    meshRenderer.SetPropertyBlock(null, materialIndex);
                }
            }
        }

        /// <summary>
        /// Takes the largest strength, starting from 0, so strengths 0.2 and 0.5 give 0.5 and
        /// negative strengths give 0.
        /// </summary>
        private Color GetColorOffset(ComponentScript component)
        {
            _interactiveHighlighted.TryGetValue(component, out Dictionary<object, float> list);
            if (list == null)
            {
                return Color.black;
            }

            float highlightStrength = 0;
            foreach (var item in list)
            {
                highlightStrength = Mathf.Max(highlightStrength, item.Value);
            }

            return ColorFromValue(highlightStrength);
        }

        private Color ColorFromValue(float highlightStrength)
        {
            // Alpha 0 keeps the offset from changing the base colour's transparency when the two
            // are added.
            return new Color(highlightStrength, highlightStrength, highlightStrength, 0f);
        }

        /// <summary>
        /// Returns every dictionary to the pool and un-tints every component before emptying the
        /// map.
        /// </summary>
        public void Reset()
        {
            if (_interactiveHighlighted == null || _interactiveHighlighted.Count <= 0)
            {
                return;
            }
            foreach (var item in _interactiveHighlighted)
            {
                Pool<Dictionary<object, float>>.Recycle(item.Value);
                ResetMaterials(item.Key);
            }
            _interactiveHighlighted.Clear();
        }
    }
}
