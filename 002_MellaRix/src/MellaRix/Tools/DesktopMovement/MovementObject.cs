/*
 * Drives the axis handles of a desktop move gizmo. Awake adds an empty "Movement Container" child
 * and binds the DesktopAxisGuide found among the children. Initialize must then be called to
 * record the start position and to subscribe to the movement manager's begin and end events and
 * the input manager's hover events. Hovering an axis collider swaps that axis from its base
 * renderer to its hover renderer. During a move, hover changes are only stored and are replayed
 * when the move ends, and the moving axis gets emphasized material while the others get neglected
 * material. Every frame the handles are rescaled by camera distance.
 */
using MellaRix.DesktopMode;
using MellaRix.Rendering;
using MellaRix.Tools.Materials;
using UnityEngine;

namespace MellaRix.Tools.DesktopMovement
{
    public class MovementObject : MonoBehaviour
    {
        public ModifyType Type = ModifyType.None;

        public ModifyAxis Axis => _axis;

        public Transform Container => _container.transform;

        public Vector3 StartPosition => _originPosition;
        private GameObject _container;
        private Vector3 _originPosition;

        private bool _hoverState;
        private bool _modifyState;
        /// <summary>
        /// _hoverAxis and _hoverState hold hover events that arrive during a move; _axis is the
        /// axis that hover and color changes act on.
        /// </summary>
        private ModifyAxis _hoverAxis = ModifyAxis.None;
        private ModifyAxis _axis = ModifyAxis.None;

        private DesktopAxisGuide _axisGuides;
        private DesktopMovementManager _manager;

        private void Awake()
        {
            _container = new GameObject("Movement Container");
            _container.transform.SetParent(transform);
            _container.transform.localPosition = Vector3.zero;
            _container.transform.localRotation = Quaternion.identity;

            _axisGuides = GetComponentInChildren<DesktopAxisGuide>(true);
            _axisGuides.Initialize(this);
        }

        private void Start()
        {
            Singleton<ToolsMaterialsManager>.Instance.InitializeLocal();
            UpdateHandleScale();
        }

        private void Update()
        {
            UpdateHandleScale();
        }

        public void Initialize(DesktopMovementManager manager, Vector3 originPosition)
        {
            _manager = manager;
            _originPosition = originPosition;

            _manager.OnMovementBegin += ModificationStarted;
            _manager.OnMovementEnd += ModificationFinished;

            Singleton<DesktopInputManager>.Instance.OnObjectEnter += HoverBegin;
            Singleton<DesktopInputManager>.Instance.OnObjectExit += HoverFinish;
        }

        private void UpdateHandleScale()
        {
            var camPos = Singleton<CameraManager>.Instance.Active.transform.position;
            var dst = Vector3.Distance(camPos, transform.position);
            // Handle size grows with camera distance but has a floor: at 10 units the scale is
            // 0.75, and below about 0.33 units it stays at 0.025.
            var y = Mathf.Max(dst * 0.075f, 0.025f);
            _axisGuides.transform.localScale = new Vector3(y,y,y);
        }

        private void ModificationStarted()
        {
            _modifyState = true;
            // The active axis gets emphasized materials, and its hover renderer is turned on so
            // those materials show.
            SetColorState(_axis, true);
            SetHoverState(_axis, true);
        }

        private void ModificationFinished()
        {
            _modifyState = false;
            SetColorState(_axis, false);
            // Replays the last hover event stored during the move, which may be for another axis
            // or an exit.
            SetHoverState(_hoverAxis, _hoverState);
        }

        private void HoverBegin(RaycastHit raycastHit)
        {
            var axis = GetAxis(raycastHit.collider);
            if (axis != ModifyAxis.None)
            {
                SetHoverState(axis, true);
            }
        }

        private void HoverFinish(RaycastHit raycastHit)
        {
            var axis = GetAxis(raycastHit.collider);
            if (axis != ModifyAxis.None)
            {
                SetHoverState(axis, false);
            }
        }

        /// <summary>
        /// Outside a move this sets the active axis and toggles renderers at once; during a move it
        /// only records the request, so the dragged axis stays highlighted.
        /// </summary>
        public void SetHoverState(ModifyAxis axis, bool state)
        {
            if (!_modifyState)
            {
                _axis = axis;
                AxisGuides(axis, state);
            }
            else
            {
                _hoverAxis = axis;
                _hoverState = state;
            }
        }

        private bool AxisGuides(ModifyAxis axis, bool state)
        {
            // ModifyAxis.None falls through to the default case and returns false without touching
            // any renderer.
            switch (axis)
            {
                case ModifyAxis.X: //X-axis
                    return EnabledAxisGuides(state, false, false);
                case ModifyAxis.Y: //Y-axis
                    return EnabledAxisGuides(false, state, false);
                case ModifyAxis.Z: //Z-axis
                    return EnabledAxisGuides(false, false, state);
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Each axis shows either its base or its hover renderer, never both; one true argument
        /// shows hover for that axis and base for the other two.
        /// </summary>
        private bool EnabledAxisGuides(bool stateX, bool stateY, bool stateZ)
        {
            _axisGuides.AxisGuideX.Base.enabled = !stateX;
            _axisGuides.AxisGuideX.Hover.enabled = stateX;
            _axisGuides.AxisGuideY.Base.enabled = !stateY;
            _axisGuides.AxisGuideY.Hover.enabled = stateY;
            _axisGuides.AxisGuideZ.Base.enabled = !stateZ;
            _axisGuides.AxisGuideZ.Hover.enabled = stateZ;
            return true;
        }

        private void SetColorState(ModifyAxis axis, bool state)
        {
            Singleton<ToolsMaterialsManager>.Instance.InitializeLocal();
            if (state)
            {
                OnSelectMaterial(axis);
            }
            else
            {
                OnDeselectMaterial(axis);
            }
        }

        private bool OnDeselectMaterial(ModifyAxis axis)
        {
            // Undoes OnSelectMaterial: the active axis's hover renderer gets its hover material
            // back, and the other axes' base renderers get their base materials.
            switch (axis)
            {
                case ModifyAxis.X:
                    return AddMaterialsX(
                        Singleton<ToolsMaterialsManager>.Instance.HoverX,
                        Singleton<ToolsMaterialsManager>.Instance.BaseY,
                        Singleton<ToolsMaterialsManager>.Instance.BaseZ);
                case ModifyAxis.Y:
                    return AddMaterialsY(
                        Singleton<ToolsMaterialsManager>.Instance.BaseX,
                        Singleton<ToolsMaterialsManager>.Instance.HoverY,
                        Singleton<ToolsMaterialsManager>.Instance.BaseZ);
                case ModifyAxis.Z:
                    return AddMaterialsZ(
                        Singleton<ToolsMaterialsManager>.Instance.BaseX,
                        Singleton<ToolsMaterialsManager>.Instance.BaseY,
                        Singleton<ToolsMaterialsManager>.Instance.HoverZ);
                default:
                    break;
            }

            return false;
        }

        private bool OnSelectMaterial(ModifyAxis axis)
        {
            // Emphasized goes on the moving axis's hover renderer, and Neglected goes on the base
            // renderers of the other two axes.
            var emp = Singleton<ToolsMaterialsManager>.Instance.Emphasized;
            var neg = Singleton<ToolsMaterialsManager>.Instance.Neglected;

            switch (axis)
            {
                case ModifyAxis.X: //X-axis
                    return AddMaterialsX(emp, neg, neg);
                case ModifyAxis.Y: //Y-axis
                    return AddMaterialsY(neg, emp, neg);
                case ModifyAxis.Z: //Z-axis
                    return AddMaterialsZ(neg, neg, emp);
            }

            return false;
        }

        /// <summary>
        /// Each AddMaterials method sets the hover renderer material for its own axis and the base
        /// renderer materials for the other two.
        /// </summary>
        private bool AddMaterialsX(Material xMat, Material yMat, Material zMat)
        {
            _axisGuides.AxisGuideX.Hover.material = xMat;
            _axisGuides.AxisGuideY.Base.material = yMat;
            _axisGuides.AxisGuideZ.Base.material = zMat;

            return true;
        }

        private bool AddMaterialsY(Material xMat, Material yMat, Material zMat)
        {
            _axisGuides.AxisGuideX.Base.material = xMat;
            _axisGuides.AxisGuideY.Hover.material = yMat;
            _axisGuides.AxisGuideZ.Base.material = zMat;

            return true;
        }

        private bool AddMaterialsZ(Material xMat, Material yMat, Material zMat)
        {
            _axisGuides.AxisGuideX.Base.material = xMat;
            _axisGuides.AxisGuideY.Base.material = yMat;
            _axisGuides.AxisGuideZ.Hover.material = zMat;

            return true;
        }

        /// <summary>
        /// Colliders that don't belong to the guides give None, and HoverBegin and HoverFinish
        /// ignore None.
        /// </summary>
        public ModifyAxis GetAxis(Collider collider)
        {
            //X-axis
            if (_axisGuides.AxisGuideX.Collider == collider)
                return ModifyAxis.X;

            //Y-axis
            if (_axisGuides.AxisGuideY.Collider == collider)
                return ModifyAxis.Y;

            //Z-axis
            if (_axisGuides.AxisGuideZ.Collider == collider)
                return ModifyAxis.Z;

            return ModifyAxis.None;
        }
    }
}
