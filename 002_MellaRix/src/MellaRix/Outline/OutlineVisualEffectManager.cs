/*
 * Drives the screen-space selection outline: selected objects are moved onto the "Outlined" layer,
 * and a camera configuration renders that layer as an outline. InstantiateLocal registers the
 * configurations with CameraManager, sets the global outline colour and subscribes to selection
 * and XR-mode events. Select and deselect events update the affected component's layers and the
 * _anyObjectSelected flag. UpdateOutlineEffect then turns on the multi-pass configuration on
 * non-Android platforms or the single-pass one on Android, or turns both off when outlines are
 * disabled or nothing is selected. SetEffectVisible switches the whole effect on or off when the
 * effect type changes.
 */
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.LayerManagement;
using UnityEngine;

namespace MellaRix.Outline
{
    public class OutlineVisualEffectManager : OutlineEffectBase
    {
        // Referenzen auf beide Kamera-Konfigurationen
        private SelectionOutlineMultiPass _selectionEffectMP;
        /// <summary>
        /// Created on every platform, while _selectionEffectMP stays null on Android because it is
        /// only created elsewhere.
        /// </summary>
        private SelectionOutlineSinglePass _selectionEffectSP;

        // Whether or not outlines are currently enabled
        private bool _enabled = true;
        public bool Enabled
        {
            get => _enabled;
            // Setting Enabled re-runs the activation logic, so the change takes effect at once.
            set { _enabled = value; UpdateOutlineEffect(); }
        }
        
        // Standard outline color
        public Color StandardColor = new Color(0, 1f, 1f);
        /// <summary>
        /// The colour is applied through a global shader property; the OutlineColor setter pushes
        /// each new value there.
        /// </summary>
        private Color _outlineColor = new Color(0, 1f, 1f);
        public Color OutlineColor
        {
            get => _outlineColor;
            set { _outlineColor = value; SetOutlineColor(); }
        }

        // layer name for outline
        public const string OUTLINE_LAYER_NAME = "Outlined";

        // whether or not a single object is selected
        private bool _anyObjectSelected = false;

        /// <summary>
        /// Set at the end of InstantiateLocal; LayerMask.NameToLayer returns -1 if the "Outlined"
        /// layer is missing.
        /// </summary>
        public int OutlineLayer { get; private set; }

        protected override void ClearEnvironment()
        {
            base.ClearEnvironment();
            //should be empty           
        }

        protected override void InstantiateLocal()
        {
            base.InstantiateLocal();
            // ErrorCheck turns this component off when there is no active camera or no "Outlined"
            // layer.
            ErrorCheck();            

            // Initialize the camera configurations if needed
            if (!UserPermissions.IsAndroid)
            {
                // On non-Android platforms both configurations are registered, but
                // UpdateOutlineEffect only ever activates the multi-pass one there.
                _selectionEffectMP = new SelectionOutlineMultiPass();
                MellaRix.Rendering.CameraManager.Instance.RegisterConfiguration(_selectionEffectMP);
            }

            _selectionEffectSP = new SelectionOutlineSinglePass();
            MellaRix.Rendering.CameraManager.Instance.RegisterConfiguration(_selectionEffectSP);

            // Set Outline Color to standard
            OutlineColor = StandardColor;
            SetOutlineColor();

            // subscribe to SelectionManager
            MellaRix.Selection.SelectionManager.Instance.OnSelect += OnSelectObject;
            MellaRix.Selection.SelectionManager.Instance.OnDeselect += OnDeselectObject;

            // Entering XR mode re-runs activation through SwitchToXRMode, so the configuration for
            // the current platform is applied again.
            MellaRix.XRMode.XRManager.Instance.OnSwitchToXRMode += SwitchToXRMode;

            OutlineLayer = LayerMask.NameToLayer(OUTLINE_LAYER_NAME);
        }

        private void RemoveOutlineEffect()
        {
            // Only the layers are removed. _anyObjectSelected and the active camera configuration
            // are left as they are.
            foreach (var obj in MellaRix.Selection.SelectionManager.Instance.SelectedObjects)
            {
                RemoveAllOutlineLayer(obj);
            }
        }

        private void AddOutlineEffect()
        {
            foreach (var obj in MellaRix.Selection.SelectionManager.Instance.SelectedObjects)
            {
                // While the flag is false, the first selected object goes through OnSelectObject,
                // which sets the flag and activates the configuration. Every later object then
                // only gets its layer set. If the flag was already true, every object just gets
                // its layer.
                if (!_anyObjectSelected)
                {
                    OnSelectObject(obj);
                }
                else
                {
                    SetOutlineLayer(obj);
                }
            }
        }

        protected override void SetEffectVisible(EffectType type)
        {
            base.SetEffectVisible(type);
            if (EffectType == type)
            {
                IsActive = true;
                AddOutlineEffect();
            }
            else
            {
                IsActive = false;
                RemoveOutlineEffect();
            }
        }

        /// <summary>
        /// Is called when the SelectionManager notifies that it has selected the component.
        /// Will add a new OutlineEffect.
        /// </summary>
        /// <param name="component">Selected Component</param>
        private void OnSelectObject(ComponentScript component)
        {
            // IsActive is false while another effect type is shown, so a selection then changes no
            // layer and leaves the flag unset.
            if (!IsActive) return;
            
            SetOutlineLayer(component);
            _anyObjectSelected = true;

            UpdateOutlineEffect();
        }

        private void SetOutlineLayer(ComponentScript component)
        {
            if (component == null) return;
            
            // The component's GameObject and the GameObject of every non-null mesh renderer go
            // onto OutlineLayer.
            LayerManager.Instance.SetLayer(component.gameObject, OutlineLayer);

            for (int i = 0; i < component.MeshRenderers.Count; i++)
            {
                if (component.MeshRenderers[i] == null) continue;

                LayerManager.Instance.SetLayer(component.MeshRenderers[i].gameObject, OutlineLayer);
            }
        }
        
        /// <summary>
        /// Enables / disables outlining entirely.
        /// </summary>
        private void UpdateOutlineEffect()
        {
            // Exactly one configuration is activated per platform. Both are deactivated while
            // outlines are disabled or nothing is selected.
            if (!_enabled || !_anyObjectSelected)
            {
                // The configurations are looked up by type, so this works even for one that was
                // never registered on this platform.
                MellaRix.Rendering.CameraManager.Instance.DeactivateConfiguration<SelectionOutlineSinglePass>();
                MellaRix.Rendering.CameraManager.Instance.DeactivateConfiguration<SelectionOutlineMultiPass>();
                return;
            }

            // Android uses the single-pass configuration and every other platform the multi-pass
            // one. The null checks skip any configuration that InstantiateLocal did not create.
            if (_selectionEffectSP != null && UserPermissions.IsAndroid)
                MellaRix.Rendering.CameraManager.Instance.ActivateConfiguration<SelectionOutlineSinglePass>();

            if (_selectionEffectMP != null && !UserPermissions.IsAndroid)
                MellaRix.Rendering.CameraManager.Instance.ActivateConfiguration<SelectionOutlineMultiPass>();
        }

        public void ResetToStandardColor()
        {
            // Goes through the property setter, so the global shader colour is updated as well.
            OutlineColor = StandardColor;
        }

        private void SwitchToXRMode()
        {
            // Deactivate both outline effects
            MellaRix.Rendering.CameraManager.Instance.DeactivateConfiguration<SelectionOutlineSinglePass>();
            // With both turned off, UpdateOutlineEffect starts from neither being active and turns
            // back on only the one for the current platform, if outlines are enabled and something
            // is selected.
            MellaRix.Rendering.CameraManager.Instance.DeactivateConfiguration<SelectionOutlineMultiPass>();
            // Reactivate the outline effect for the current platform
            UpdateOutlineEffect();
        }

        /// <summary>
        /// Is called when the SelectionManager notifies that it has deselected the component.
        /// Will remove a OutlineEffect.
        /// </summary>
        /// <param name="component">Deselected Component</param>
        private void OnDeselectObject(ComponentScript component)
        {
            if (component == null) return;

            // A component whose parent is still selected keeps its outline, so nothing is removed
            // and the flag is left alone.
            if (MellaRix.Selection.SelectionManager.Instance.IsParentSelected(component)) return;
            // _anyObjectSelected is only cleared once SelectionManager reports no selection at
            // all, so deselecting one of several objects keeps the configuration running.
            RemoveOutlineLayer(component);

            // Check if nothing is selected at all
            if (MellaRix.Selection.SelectionManager.Instance.NothingSelected)
                _anyObjectSelected = false;

            // Reset outline active status
            UpdateOutlineEffect();
        }

        protected override void RemoveAllOutlineEffets(ComponentScript component)
        {
            base.RemoveAllOutlineEffets(component); 
            // Layers are only cleared while the effect is active. When SetEffectVisible turned the
            // effect off, RemoveOutlineEffect had already cleared them for the selected objects.
            if (!IsActive) return;
            RemoveAllOutlineLayer(component);
        }

        private void RemoveAllOutlineLayer(ComponentScript component)
        {
            // Unlike RemoveOutlineLayer, this takes every mesh renderer off the layer even when
            // one of its parents is still selected.
            if (component == null) return;

            LayerManager.Instance.RemoveLayer(component.gameObject, OutlineLayer);

            if (component.MeshRenderers.Count > 0)
            {
                for (int i = 0; i < component.MeshRenderers.Count; i++)
                {
                    if (component.MeshRenderers[i] == null) continue;

                    LayerManager.Instance.RemoveLayer(component.MeshRenderers[i].gameObject, OutlineLayer);
                }
            }
        }

        private void RemoveOutlineLayer(ComponentScript component)
        {
            if (component == null) return;

            // The component's own GameObject always leaves the layer. Its renderers stay on it
            // when a parent of theirs is still selected.
            LayerManager.Instance.RemoveLayer(component.gameObject, OutlineLayer);

            for (int i = 0; i < component.MeshRenderers.Count; i++)
            {
                if (component.MeshRenderers[i] == null) continue;

                //If there is a selected parent there is still an effect (outline)
                if (MellaRix.Selection.SelectionManager.Instance.IsParentSelected(component.MeshRenderers[i].gameObject)) continue;

                LayerManager.Instance.RemoveLayer(component.MeshRenderers[i].gameObject, OutlineLayer);
            }
        }

        private void SetOutlineColor()
        {
            // Sets the global shader colour _OutlineColor, so every shader that reads this global
            // gets the colour without updating each material.
            Shader.SetGlobalColor("_OutlineColor", _outlineColor);
        }
        
        /// <summary>
        /// The first failed check logs an error, turns off this MonoBehaviour and returns, so the
        /// layer check only runs when a camera exists.
        /// </summary>
        private void ErrorCheck()
        {
            // ErrorCheck - no main camera
            if (MellaRix.Rendering.CameraManager.Instance.Active == null)
            {
                Debug.LogError("OutlineManager: No Main Camera detected. Disabling OutlineManager.");
                this.enabled = false;
                return;
            }

            // ErrorCheck - no layer named "Outlined"
            if (LayerMask.NameToLayer(OUTLINE_LAYER_NAME) == -1)
            {
                Debug.LogError("OutlineManager: No Layer named 'Outlined' found. Disabling OutlineManager.");
                this.enabled = false;
                return;
            }
        }
    }
}
