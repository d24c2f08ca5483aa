/*
 * Moves GameObjects in and out of occlusion culling by calling one of two replaceable delegates.
 * ValidateLayerCullFunctions must run before SetVisibility: outside Custom mode it installs
 * defaults that put an object on the VisibilityCulled layer or back on layer 0, and in Custom mode
 * it only checks that both delegates were set. ErrorCheck only logs problems and changes no state.
 */
using System;
using UnityEngine;

namespace MellaRix.Visibility
{
    public class OcclusionCullingLayers
    {
        private int _culledMask;

        public Action<GameObject> LayerCullFunc
        {
            get
            {
                return _layerCullFunc;
            }
            set
            {
                _layerCullFunc = value;
            }
        }
        public Action<GameObject> LayerVisibleFunc
        {
            get
            {
                return _layerVisibleFunc;
            }
            set
            {
                _layerVisibleFunc = value;
            }
        }
        private Action<GameObject> _layerCullFunc; // Custom Function to hide an object
        private Action<GameObject> _layerVisibleFunc; // Custom Function to unhide an object

        public void ErrorCheck(Camera activeCamera)
        {
            if (activeCamera == null)
            {
                Debug.LogError("Lazy Occlusion Culling: No Main Camera detected. Disabling VisibilityManager.");
                return;
            }

            // NameToLayer returns -1 when no layer has that name, and the int is stored into a
            // LayerMask, whose value is then that index.
            LayerMask cullMask = LayerMask.NameToLayer("VisibilityCulled");

            if (cullMask == -1)
            {
                Debug.LogError("Lazy Occlusion Culling: No Layer named 'VisibilityCulled' found. Disabling VisibilityManager.");
                return;
            }

            if (IsNotCullingLayer(cullMask))
            {
                Debug.LogError("Lazy Occlusion Culling: The main camera is not culling the Layer 'VisibilityCulled'");
            }
        }

        /// <summary>
        /// Compares the given layer's name with the names of all 32 layer slots, and returns false
        /// as soon as one matches.
        /// </summary>
        private bool IsNotCullingLayer(LayerMask layer)
        {
            string cullMask = LayerMask.LayerToName(layer.value);

            for (int i = 0; i < 32; i++)
            {
                if (LayerMask.LayerToName(i) == cullMask)
                {
                    return false;
                }
            }

            return true;
        }

        public void ValidateLayerCullFunctions(LayerCullMode layerCullMode)
        {
            _culledMask = LayerMask.NameToLayer("VisibilityCulled");

            if (layerCullMode == LayerCullMode.Custom)
            {
                if (LayerCullFunc == null || LayerVisibleFunc == null)
                {
                    Debug.LogError("Lazy Occlusion Culling: LayerCullMode is set to Custom, but no custom function has been set");
                }

                return;
            }
            
            // The lambdas read _culledMask when they run, so they use the index stored on the line
            // above.
            LayerCullFunc = x => { x.layer = _culledMask; };
            LayerVisibleFunc = x => { x.layer = 0; };
        }

        /// <summary>
        /// Each call is passed straight to a delegate, so the delegates must already be set by
        /// ValidateLayerCullFunctions or by the caller.
        /// </summary>
        public void SetVisibility(bool isVisible, GameObject g)
        {
            if (isVisible)
                LayerVisibleFunc(g);
            else
                LayerCullFunc(g);
        }
    }
}
