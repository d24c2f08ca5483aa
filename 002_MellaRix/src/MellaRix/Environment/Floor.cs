/*
 * Switches the floor between an opaque renderer and a transparent renderer, and keeps the choice
 * in the shared configuration. Start reads the saved flag, applies it and notifies listeners.
 * After that, the F key in Update or a call to SwitchFloor changes the flag. Every change goes
 * through ToggleFloorVisibility, which swaps the renderers, writes the flag back, saves the config
 * and raises OnFloorChanges.
 */
using UnityEngine;
using MellaRix.Configuration;
using MellaRix.DesktopMode;

namespace MellaRix.Environment
{
    [RequireComponent(typeof(FloorMaterials))]
    public class Floor : Singleton<Floor>
    {
        public Material ShadowMaterial;
        public Material NormalMaterial;

        public MeshRenderer FloorMeshRenderer;
        public MeshRenderer FloorTransparentMeshRenderer;

        /// <summary>
        /// Starts with an empty handler so Invoke can be called even when nothing has subscribed.
        /// </summary>
        public System.Action<bool> OnFloorChanges = x => { };

        public bool IsFloorVisible => _isVisible;
        /// <summary>
        /// Fetched lazily because other code may read it before Start has run.
        /// </summary>
        public FloorMaterials FloorMaterials
        {
            get
            {
                if (_floorMaterials == null)
                    _floorMaterials = GetComponent<FloorMaterials>();
                return _floorMaterials;
            }
        }

        private bool _isVisible;
        private FloorMaterials _floorMaterials;

        protected void Start()
        {

            if (_floorMaterials == null)
                _floorMaterials = GetComponent<FloorMaterials>();

            if (FloorMeshRenderer == null || FloorTransparentMeshRenderer == null)
            {
                Debug.LogError("No floor MeshRenderer assigned.");
                // Disabling the component stops Update, so the F key does nothing after this.
                enabled = false;
            }

            _isVisible = ConfigManager.Instance.General.Visualization.VisibleFloor;
            ToggleFloorVisibility();
            OnFloorChanges.Invoke(_isVisible);
        }

        protected void Update()
        {
            // The toggle needs all three: a master user, no license-free mode, and a pointer that
            // is not over desktop UI.
            if (Input.GetKeyDown(KeyCode.F) && UserPermissions.IsMaster && !UserPermissions.IsLicenseFree && !DesktopModeUtilities.PointerOverUI())
            {
                _isVisible = !_isVisible;
                ToggleFloorVisibility();
            }
        }

        public void SwitchFloor(bool enable)
        {
            // Acts only on a real change, so the config is not saved again when the value is
            // unchanged.
            if (_isVisible != enable)
            {
                _isVisible = enable;
                ToggleFloorVisibility();
            }
        }
        /// <summary>
        /// Despite its name, this applies the current _isVisible rather than flipping it. Callers
        /// flip or set the flag first.
        /// </summary>
        private void ToggleFloorVisibility()
        {
            if (!_isVisible)
            {
                SetFloorTransparent();
            }
            else
            {
                SetFloorVisible();
            }

            ConfigManager.Instance.General.Visualization.VisibleFloor = _isVisible;
            ConfigManager.SaveConfig();
            OnFloorChanges.Invoke(_isVisible);
        }

        private void SetFloorTransparent()
        {
            FloorMeshRenderer.enabled = false;
            FloorTransparentMeshRenderer.enabled = true;
        }

        private void SetFloorVisible()
        {
            FloorMeshRenderer.enabled = true;
            FloorTransparentMeshRenderer.enabled = false;
        }
    }
}
