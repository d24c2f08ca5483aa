/*
 * Scaling gizmo tool for one selected component. Activation takes the first selection, snapshots
 * its local transform and builds a bounding box gizmo, ScaleHandle and BoundsExtentsDisplay around
 * its oriented bounds. Releasing the handle or deactivating commits a ScalingCommand from that
 * snapshot to the current transform. In desktop mode, OnValueChanged drives ExecuteScaling, which
 * raises OnDesktopMovement per axis, proportionally across axes when requested and only within the
 * manager's limits. Instantiate must run before Activate, since it sets _manager and ScaleHandle.
 */
using UnityEngine;
using MellaRix.Networking;
using MellaRix.Utilities;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.LayerManagement;
using MellaRix.Rendering;
using MellaRix.Selection;
using MellaRix.Gizmos;
using MellaRix.Transformations;

namespace MellaRix.Tools.Scaling
{
    [RequireComponent(typeof(NetworkComponentMovement))]
    [RequireComponent(typeof(ScalingToolInteraction))]
    public class ScalingTool : CCTool
    {
        /// <summary>
        /// Events default to empty delegates so they can be raised with no subscribers.
        /// </summary>
        public System.Action OnUpdate = delegate { };
        public System.Action ExceedLimit = delegate { };
        public System.Action<AxisHandleHover, bool> OnHover = delegate { };
        public System.Action<Direction, float> OnDesktopMovement = delegate { };
        /// <summary>
        /// The tool subscribes its own ValueChanged, so raising this also drives scaling.
        /// </summary>
        public System.Action<float, bool, bool, bool, bool> OnValueChanged = delegate { };

        public ScaleHandle ScaleHandle { get; protected set; }
        public BoundsExtentsDisplay BoundsExtentsDisplay { get; protected set; }

        private ComponentScript _selectedComponent = null;

        private NetworkComponentMovement _networkMovement = null;

        private ScalingToolInteraction _scalingToolInteraction = null;

        /// <summary>
        /// Local-space snapshot taken in CreatingTool and used as the "before" state of
        /// ScalingCommand.
        /// </summary>
        private TransformContainer _originalTransform = null;

        private BoundingBox _boundingBoxGizmo = null;

        /// <summary>
        /// Mirrors the last desktop input; ClearConnections resets all of these flags and
        /// ScalingValue.
        /// </summary>
        [SerializeField] private bool ProportionalScaling = false;

        [SerializeField] private bool UpDirectionScaling = false;
        [SerializeField] private bool LeftDirectionScaling = false;
        [SerializeField] private bool ForwardDirectionScaling = false;

        [SerializeField] private float ScalingValue = 0;

        private ScalingManager _manager = null;

        /// <summary>
        /// Sub-tools are created before event registration because EventRegistration subscribes to
        /// ScaleHandle.
        /// </summary>
        public void Instantiate(ScalingManager manager)
        {
            _manager = manager;

            InstantiateSubTools();

            EventRegistration();
        }

        private void InstantiateSubTools()
        {
            // Prefabs are loaded from Resources by name.
            GameObject boundextensionObj = Instantiate(Resources.Load("BoundsExtentsDisplay")) as GameObject;
            boundextensionObj.transform.SetParent(this.transform);
            BoundsExtentsDisplay = boundextensionObj.GetComponent<BoundsExtentsDisplay>();

            GameObject obj = Instantiate(Resources.Load("ScaleHandle")) as GameObject;
            obj.transform.SetParent(this.transform);
            ScaleHandle = obj.GetComponent<ScaleHandle>();

            _networkMovement = GetComponent<NetworkComponentMovement>();
            _scalingToolInteraction = GetComponent<ScalingToolInteraction>();

            _scalingToolInteraction.Initialize(this, ScaleHandle);
        }

        private void EventRegistration()
        {
            OnValueChanged += ValueChanged;

            SelectionManager.Instance.OnSelect += Select;
            SelectionManager.Instance.OnDeselect += Deselect;

            ScaleHandle.OnGrab += OnGrab;
            ScaleHandle.OnRelease += OnRelease;
        }

        /// <summary>
        /// Ignored outside desktop mode or when no axis flag is set. Scaling runs only when the
        /// value changes, while UpdateScaling always refreshes the axis highlight. Example:
        /// AddDirection sets ScalingValue to the axis's current value and raises this with that
        /// same value, so only the highlight updates.
        /// </summary>
        private void ValueChanged(float addValue, bool proportionalScaling, bool upDirectionScaling, bool leftDirectionScaling, bool fowardDirectionScaling)
        {
            if (!UserPermissions.IsDesktopMode) return;

            if (!proportionalScaling && !upDirectionScaling && !leftDirectionScaling && !fowardDirectionScaling) return;

            ProportionalScaling = proportionalScaling;

            UpDirectionScaling = upDirectionScaling;
            LeftDirectionScaling = leftDirectionScaling;
            ForwardDirectionScaling = fowardDirectionScaling;

            if (ScalingValue != addValue)
            {
                ScalingValue = addValue;
                ExecuteScaling();
            }

            UpdateScaling();
        }

        private void UpdateScaling()
        {
            Direction direction;

            // When several flags are set, up takes priority over left, then forward; with none
            // set, the axis selection is cleared.
            if (UpDirectionScaling) { direction = Direction.UP; }
            else if (LeftDirectionScaling) { direction = Direction.LEFT; }
            else if (ForwardDirectionScaling) { direction = Direction.FORWARD; }
            else { _scalingToolInteraction.SetDeselectAxis(); return; }

            _scalingToolInteraction.AddDirection(direction, ProportionalScaling);
        }

        /// <summary>
        /// Called on a desktop handle click. Opposite directions collapse to one axis and
        /// proportional mode is switched off.
        /// </summary>
        public void AddDirection(Direction direction)
        {
            ProportionalScaling = false;

            switch (direction)
            {
                case Direction.UP:
                case Direction.DOWN:
                    UpDirectionScaling = true;
                    LeftDirectionScaling = false;
                    ForwardDirectionScaling = false;
                    break;

                case Direction.LEFT:
                case Direction.RIGHT:
                    UpDirectionScaling = false;
                    LeftDirectionScaling = true;
                    ForwardDirectionScaling = false;
                    break;

                case Direction.FORWARD:
                case Direction.BACK:
                    UpDirectionScaling = false;
                    LeftDirectionScaling = false;
                    ForwardDirectionScaling = true;
                    break;
            }

            // Seeds ScalingValue with the chosen axis's current value before notifying listeners.
            ScalingValue = GetScalingValue(UpDirectionScaling, LeftDirectionScaling, ForwardDirectionScaling);

            OnValueChanged(ScalingValue, ProportionalScaling, UpDirectionScaling, LeftDirectionScaling, ForwardDirectionScaling);
        }

        public override void Activate()
        {
            base.Activate();

            // Requires at least one selected object; only the first is scaled.
            _selectedComponent = SelectionManager.Instance.SelectedObjects[0];
            AddObservableComponent();

            CreatingTool();
        }

        public override void Deactivate()
        {
            base.Deactivate();

            RemoveObservableComponent();
            Clean();
        }

        /// <summary>
        /// Releasing the handle stops observation and commits the change as a command.
        /// </summary>
        private void OnRelease()
        {
            RemoveObservableComponent();
        }

        /// <summary>
        /// Re-observes only while the tool is in use.
        /// </summary>
        private void OnGrab()
        {
            if (!IsInUse) return;

            AddObservableComponent();
        }

        /// <summary>
        /// Switching the selection while active stops observing the old target and rebuilds around
        /// the new one, without re-observing.
        /// </summary>
        private void Select(ComponentScript component)
        {
            if (!IsActive) return;

            CleanObservableComponent();
            _selectedComponent = component;

            CreatingTool();
        }

        /// <summary>
        /// Any deselect tears down the gizmo and sub-tools, but the tool stays active.
        /// </summary>
        private void Deselect(ComponentScript component)
        {
            Clean();
        }

        public override void Refresh()
        {
            CreatingTool();
        }

        /// <summary>
        /// With no flag set, this falls through to the forward axis.
        /// </summary>
        public void ExecuteScaling()
        {
            if (ProportionalScaling)
            {
                OnProportionalScaling();
                return;
            }
            else if (UpDirectionScaling)
            {
                OnDesktopMovement(Direction.UP, ScalingValue);
            }
            else if (LeftDirectionScaling)
            {
                OnDesktopMovement(Direction.LEFT, ScalingValue);
            }
            else
            {
                OnDesktopMovement(Direction.FORWARD, ScalingValue);
            }
        }

        /// <summary>
        /// Scales every axis by ScalingValue divided by the driving axis's current value. Example:
        /// up=2, left=4, forward=1, driven by up with ScalingValue=3 gives a ratio of 1.5, so up=3,
        /// left=6 and forward=1.5. The three movements are raised together or not at all.
        /// </summary>
        private void OnProportionalScaling()
        {
            float upValue = GetScalingValue(true, false, false);
            float leftValue = GetScalingValue(false, true, false);
            float forwardValue = GetScalingValue(false, false, true);

            if (UpDirectionScaling)
            {
                float upAddValue = upValue * (ScalingValue / upValue);
                float leftAddValue = leftValue * (ScalingValue / upValue);
                float forwardAddValue = forwardValue * (ScalingValue / upValue);

                if (IsScalingCorrect(upAddValue, leftAddValue, forwardAddValue))
                {
                    OnDesktopMovement(Direction.UP, upAddValue);
                    OnDesktopMovement(Direction.LEFT, leftAddValue);
                    OnDesktopMovement(Direction.FORWARD, forwardAddValue);
                }
            }
            else if (LeftDirectionScaling)
            {
                float upAddValue = upValue * (ScalingValue / leftValue);
                float leftAddValue = leftValue * (ScalingValue / leftValue);
                float forwardAddValue = forwardValue * (ScalingValue / leftValue);

                if (IsScalingCorrect(upAddValue, leftAddValue, forwardAddValue))
                {
                    OnDesktopMovement(Direction.UP, upAddValue);
                    OnDesktopMovement(Direction.LEFT, leftAddValue);
                    OnDesktopMovement(Direction.FORWARD, forwardAddValue);
                }
            }
            else
            {
                float upAddValue = upValue * (ScalingValue / forwardValue);
                float leftAddValue = leftValue * (ScalingValue / forwardValue);
                float forwardAddValue = forwardValue * (ScalingValue / forwardValue);

                if (IsScalingCorrect(upAddValue, leftAddValue, forwardAddValue))
                {
                    OnDesktopMovement(Direction.UP, upAddValue);
                    OnDesktopMovement(Direction.LEFT, leftAddValue);
                    OnDesktopMovement(Direction.FORWARD, forwardAddValue);
                }
            }
        }

        /// <summary>
        /// Each value must lie within [MinScalingLimit, MaxScalingLimit]. The first value out of
        /// range raises ExceedLimit once and returns false.
        /// </summary>
        private bool IsScalingCorrect(float up, float left, float forward)
        {
            if (up > _manager.MaxScalingLimit || up < _manager.MinScalingLimit)
            {
                ExceedLimit();
                return false;
            }

            if (left > _manager.MaxScalingLimit || left < _manager.MinScalingLimit)
            {
                ExceedLimit();
                return false;
            }

            if (forward > _manager.MaxScalingLimit || forward < _manager.MinScalingLimit)
            {
                ExceedLimit();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Priority is a, then b, then c, each reading the matching ScaleHandle axis; all false
        /// returns 0.
        /// </summary>
        public float GetScalingValue(bool a, bool b, bool c)
        {
            if (a)
            {
                return ScaleHandle.Axis[Direction.UP].GetScalingValue();
            }

            if (b)
            {
                return ScaleHandle.Axis[Direction.LEFT].GetScalingValue();
            }

            if (c)
            {
                return ScaleHandle.Axis[Direction.FORWARD].GetScalingValue();
            }

            return 0;
        }

        /// <summary>
        /// Clean runs first, so a failed CanScale check leaves the tool with no gizmo. Bounds are
        /// recalculated before they are read.
        /// </summary>
        private void CreatingTool()
        {
            Clean();

            if (!_manager.CanScale())
            {
                Debug.LogError("Scaling conditions not met.");
                return;
            }

            // Taken before any movement, so it holds the pre-scaling state.
            AddOriginalTransform();

            _selectedComponent.RecalculateBounds();
            var bounds = _selectedComponent.GetOrientedBounds();

            ActiveGizmo();
            ActiveSubTools(bounds);
        }

        private void AddOriginalTransform()
        {
            var transform = _selectedComponent.transform;
            _originalTransform = transform.ToTransformContainer(Space.Self);
        }

        /// <summary>
        /// Resets flags and the handle, stops observation, destroys the gizmo and hides the
        /// sub-tools. It does not commit a command; only RemoveObservableComponent does.
        /// </summary>
        private void Clean()
        {
            ClearConnections();
            CleanObservableComponent();
            DestroyGizmo();
            DeactiveSubTools();
        }

        private void ClearConnections()
        {
            ProportionalScaling = false;

            UpDirectionScaling = false;
            LeftDirectionScaling = false;
            ForwardDirectionScaling = false;

            ScalingValue = 0;

            ScaleHandle.Clear();
        }

        private void DestroyGizmo()
        {
            if (_boundingBoxGizmo != null)
                _boundingBoxGizmo.Destroy();
        }

        private void ActiveGizmo()
        {
            _boundingBoxGizmo = GizmoManager.Instance.CreateBoundingBox(_selectedComponent);
            // The bounding box follows the target as it changes.
            _boundingBoxGizmo.AutoFitTarget = true;
        }

        private void ActiveSubTools(OrientedBoundingBox bounds)
        {
            ScaleHandle.Activate();
            ScaleHandle.SetTarget(bounds);

            BoundsExtentsDisplay.Activate();
            BoundsExtentsDisplay.SetTarget(bounds);
        }

        private void DeactiveSubTools()
        {
            ScaleHandle.Deactivate();

            BoundsExtentsDisplay.Deactivate();
        }

        private void AddObservableComponent()
        {
            _networkMovement.ObserveComponent(_selectedComponent);
        }

        /// <summary>
        /// Stops observation, then commits a ScalingCommand holding the ID, the snapshot from tool
        /// creation, the current local transform and the component's own original transformation.
        /// This runs on every release and every Deactivate.
        /// </summary>
        private void RemoveObservableComponent()
        {
            CleanObservableComponent();

            if (_selectedComponent == null) return;

            // Not the same as the _originalTransform field: this is the component's stored
            // original transformation, while the field is the snapshot taken when the tool was
            // built.
            var originalTransform = _selectedComponent.GetOriginalTransformation();

            ScalingCommand command = new ScalingCommand(_selectedComponent.AssemblyID, _originalTransform, _selectedComponent.transform.ToTransformContainer(Space.Self), originalTransform);
            ICommandManager.Instance.ExecuteCommand(command);
        }


        private void CleanObservableComponent()
        {
            if (_selectedComponent == null)
                return;

            _networkMovement.UnobserveComponent(_selectedComponent);
        }
    }
}
