/*
 * Singleton holding the materials used to draw desktop movement and rotation handles, covering the
 * per-axis base and hover states, emphasis and lines. Each material can be set in the Inspector.
 * Any left unset is loaded by name from a Resources folder, either on Start or the first time its
 * property is read, so callers that run before Start still get a material. Inspector values are
 * never overwritten, because loading only fills empty fields.
 */
using MellaRix.Tools.Selection;
using UnityEngine;

namespace MellaRix.Tools.Materials {
    public class ToolsMaterialsManager : Singleton<ToolsMaterialsManager> {

        [SerializeField]
        private Material _baseX;
        public Material BaseX {
            // Unity's bool conversion treats unassigned and destroyed materials as false, so
            // either case triggers a reload of all empty fields. If the asset is missing, the
            // getter returns null and tries again on every read.
            get { 
                if(!_baseX) InitializeLocal();
                return _baseX; 
            } private set { }
        }
        [SerializeField]
        private Material _baseY;
        public Material BaseY {
            get {
                if (!_baseY) InitializeLocal();
                return _baseY; 
            } private set { }
        }
        [SerializeField]
        private Material _baseZ;
        public Material BaseZ { 
            get {
                if (!_baseZ) InitializeLocal();
                return _baseZ; 
            } private set { }
        }
        [SerializeField]
        private Material _hoverX;
        public Material HoverX { 
            get {
                if (!_hoverX) InitializeLocal();
                return _hoverX; 
            } private set { }
        }
        [SerializeField]
        private Material _hoverY;
        public Material HoverY { 
            get {
                if (!_hoverY) InitializeLocal();
                return _hoverY; 
            } private set { }
        }
        [SerializeField]
        private Material _hoverZ;
        public Material HoverZ { 
            get {
                if (!_hoverZ) InitializeLocal();
                return _hoverZ; 
            } private set { }
        }
        /// <summary>
        /// Emphasized is filled from the asset named DesktopMovementSelect and Neglected from
        /// DesktopMovementIgnore, so these property names do not match their resource names.
        /// </summary>
        [SerializeField]
        private Material _emphasized;
        public Material Emphasized { 
            get {
                if (!_emphasized) InitializeLocal();
                return _emphasized; 
            } private set { }
        }
        [SerializeField]
        private Material _neglected;
        public Material Neglected { 
            get {
                if (!_neglected) InitializeLocal();
                return _neglected; 
            } private set { }
        }
        [SerializeField]
        private Material _xLineMaterial;
        public Material XLineMaterial { 
            get {
                if (!_xLineMaterial) InitializeLocal();
                return _xLineMaterial; 
            } private set { }
        }
        [SerializeField]
        private Material _yLineMaterial;
        public Material YLineMaterial { 
            get {
                if (!_yLineMaterial) InitializeLocal();
                return _yLineMaterial; 
            } private set { }
        }
        [SerializeField]
        private Material _zLineMaterial;
        public Material ZLineMaterial {
            get {
                if (!_zLineMaterial) InitializeLocal();
                return _zLineMaterial; 
            } private set { }
        }
        [SerializeField]
        private Material _rotationLineMaterial;
        /// <summary>
        /// Rotation handles use one line material and one hover material for all axes, unlike the
        /// per-axis movement set.
        /// </summary>
        public Material RotationLineMaterial { 
            get {
                if (!_rotationLineMaterial) InitializeLocal();
                return _rotationLineMaterial; 
            } private set { }
        }
        [SerializeField]
        private Material _rotationHover;
        public Material RotationHover { 
            get {
                if (!_rotationHover) InitializeLocal();
                return _rotationHover; 
            } private set { }
        }

        /// <summary>
        /// Loads any materials still unset at Start; the lazy getters cover reads that happen
        /// earlier, such as from other components' Awake.
        /// </summary>
        private void Start() {
            InitializeLocal();
        }
        
        /// <summary>
        /// Can be called repeatedly: each field is loaded only while it is null, so once every load
        /// has succeeded a call costs only the null checks.
        /// </summary>
        public void InitializeLocal() {
            // Unity's overloaded equality also counts a destroyed material as null, so a destroyed
            // material is replaced too.
            if (_baseX == null)
                _baseX = Resources.Load<Material>("DesktopMovementBaseX");
            if (_baseY == null)
                _baseY = Resources.Load<Material>("DesktopMovementBaseY");
            if (_baseZ == null)
                _baseZ = Resources.Load<Material>("DesktopMovementBaseZ");
            if (_hoverX == null)
                _hoverX = Resources.Load<Material>("DesktopMovementHoverX");
            if (_hoverY == null)
                _hoverY = Resources.Load<Material>("DesktopMovementHoverY");
            if (_hoverZ == null)
                _hoverZ = Resources.Load<Material>("DesktopMovementHoverZ");
            if (_neglected == null)
                _neglected = Resources.Load<Material>("DesktopMovementIgnore");
            if (_emphasized == null)
                _emphasized = Resources.Load<Material>("DesktopMovementSelect");
            if (_xLineMaterial == null)
                _xLineMaterial = Resources.Load<Material>("DesktopMovementLineMaterialX");
            if (_yLineMaterial == null)
                _yLineMaterial = Resources.Load<Material>("DesktopMovementLineMaterialY");
            if (_zLineMaterial == null)
                _zLineMaterial = Resources.Load<Material>("DesktopMovementLineMaterialZ");
            if (_rotationLineMaterial == null)
                _rotationLineMaterial = Resources.Load<Material>("DesktopMovementRotationLineMaterial");
            if (_rotationHover == null)
                _rotationHover = Resources.Load<Material>("DesktopMovementRotationHover");
        }
    }
}
