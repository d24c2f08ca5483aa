/*
 * Runs the desktop move and rotate tool: it owns the axis handles, shows the one for the current
 * mode, and starts, drives and ends drags. A click that the desktop input manager routes onto an
 * axis of the shown handle starts a drag. Update then calls the behaviour each frame until the
 * left button is released, and in an online room sends the selection's poses to the other clients.
 * The handle sits at the center of cached selection bounds, which are recalculated only when a
 * handle is created or moved after a command is executed or undone. Switching a mode off removes
 * the handle.
 */
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.DesktopMode;
using MellaRix.Selection;
using MellaRix.Transformations;
using Photon.Pun;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace MellaRix.Tools.DesktopMovement
{
    [RequireComponent(typeof(DesktopMovementBehaviour))]
    [RequireComponent(typeof(DesktopMovementVisualization))]
    public class DesktopMovementManager : Singleton<DesktopMovementManager>, IMovementTool
    {
        // Events
        public Action OnMovementBegin { get; set; } = () => { };
        /// <summary>
        /// The behaviour raises these at drag start and end; InitializeEvents forwards them to the
        /// move or rotation events of the current mode.
        /// </summary>
        public Action OnMovementEnd { get; set; } = () => { };
        public Action OnMoveBegin = () => { };
        public Action OnMoveEnd = () => { };
        public Action OnRotationBegin = () => { };
        public Action OnRotationEnd = () => { };
        public Action OnStay = () => { };
        /// <summary>
        /// Receives the toggle state whenever a mode toggle changes the active mode.
        /// </summary>
        public Action<bool> ModificationSuppress = (x) => { };



        public bool SnappedAxis;

        // Networking
        private PhotonView _photonView;

        // Variables
        private Bounds _bounds;
        /// <summary>
        /// Set only in CreateHandle and UpdateHandle; GetBounds otherwise returns the cached value,
        /// so the bounds stay fixed during a drag.
        /// </summary>
        private bool _recalculateBounds = true;
        private bool _isActive;
        private ModifyType _currentMode = ModifyType.None;
        /// <summary>
        /// One handle per modify type, taken from the children, including inactive ones.
        /// </summary>
        private Dictionary<ModifyType, MovementObject> _movementObjects = new Dictionary<ModifyType, MovementObject>();

        // Variables from components
        [SerializeField] private TransformMechanic _transformMechanic;
        /// <summary>
        /// True from drag start to drag end; FixedUpdate raises OnStay while it holds.
        /// </summary>
        bool _IsInUse = false;

        // Properties
        public bool IsActive { get => _isActive; set { SetSelected(value); _isActive = value; } }
        /// <summary>
        /// Null when no mode is active or nothing was selected when the handle was created.
        /// </summary>
        public MovementObject MovementObject { get; protected set; }
        public bool ProcessRunning { get; set; }
        public TransformMechanic TransformMechanic => _transformMechanic;
        public Bounds SelectionBounds => GetBounds();
        public DesktopMovementBehaviour DesktopMovementBehaviour { get; protected set; }
        public DesktopMovementVisualization DesktopMovementVisualization { get; protected set; }
        /// <summary>
        /// References must be set before events, and the behaviour and visualization get their
        /// manager here before any drag can start.
        /// </summary>
        protected void Start()
        {
            ProcessRunning = false;
            InitializeReferences();
            InitializeEvents();
        }

        private void FixedUpdate()
        {
            if (IsActive && _IsInUse)
            {
                OnStay.Invoke();
            }
        }

        private void Update()
        {
            if (_isActive && ProcessRunning)
            {
                OnProcessRunning();
            }
        }

        private void InitializeReferences()
        {
            _photonView = GetComponent<PhotonView>();
            DesktopMovementBehaviour = GetComponent<DesktopMovementBehaviour>();
            DesktopMovementBehaviour.Initialize(this);
            DesktopMovementVisualization = GetComponent<DesktopMovementVisualization>();
            DesktopMovementVisualization.Initialize(this);
            GetComponentInChildren<AngleDisplay>().Initialize(this);
            GetComponentInChildren<MovementDisplayGizmo>().Instantiate(this);
            GetComponentInChildren<SnappedAxisGizmoLine>().Instantiate(this);
            foreach (var handle in GetComponentsInChildren<MovementObject>(true))
            {
                // When several children share a type, the last one found wins.
                if (_movementObjects.ContainsKey(handle.Type))
                {
                    _movementObjects[handle.Type] = handle;
                    continue;
                }
                _movementObjects.Add(handle.Type, handle);
            }
        }

        private void InitializeEvents()
        {
            OnMovementBegin += MovementBegin;
            OnMovementEnd += MovementEnd;

            DesktopInputManager.Instance.OnObjectSelect += DesktopRaycastHit;
            // After any command runs or is undone, the handle moves to the new bounds center,
            // unless a drag is running.
            ICommandManager.Instance.OnCommandUndo += _ => { UpdateHandle(); };
            ICommandManager.Instance.OnCommandExecuted += _ => { UpdateHandle(); };

        }

        private void MovementEnd()
        {
            switch (_currentMode)
            {
                case ModifyType.Position:
                    OnMoveEnd.Invoke();
                    break;
                case ModifyType.Rotation:
                    OnRotationEnd.Invoke();
                    break;
            }
        }

        private void MovementBegin()
        {
            switch (_currentMode)
            {
                case ModifyType.Position:
                    OnMoveBegin.Invoke();
                    break;
                case ModifyType.Rotation:
                    OnRotationBegin.Invoke();
                    break;
            }
        }

        private void OnProcessRunning()
        {
            // updates every frame
            DesktopMovementBehaviour.RunModificationProcess();

            // The release ends the drag after this frame's update has been applied, and the final
            // poses are still sent below.
            if (Input.GetMouseButtonUp(0))
            {
                EndModificationMovement();
            }

            SendRPC();
        }
        /// <summary>
        /// Called from the IsActive setter; turning the tool off removes the handle, and turning it
        /// on does nothing here.
        /// </summary>
        void SetSelected(bool value)
		{
            if (!value)
                DeleteHandle();
        }


        /// <summary>
        /// Only enabled selected objects count. With a single selection whose bounds center lies on
        /// the world origin, the object's position is used as the center instead. An empty
        /// selection gives default bounds at the origin.
        /// </summary>
        public Bounds GetBounds()
        {
            if (_recalculateBounds)
            {
                Bounds newBounds = default;
                bool seeded = false;

                // encapsulate all bounds from selection
                foreach (ComponentScript component in SelectionManager.Instance.SelectedObjects)
                {
                    if (component.GetEnabled())
                    {
                        component.RecalculateBounds();

                        // The first enabled selected object seeds the bounds; an encapsulation from
                        // default bounds would otherwise include the origin.
                        if (!seeded)
                        {
                            newBounds = component.Bounds;
                            seeded = true;
                        }
                        else
                        {
                            newBounds.Encapsulate(component.Bounds);
                        }
                    }
                }

                // apply only position of the one selection
                if (SelectionManager.Instance.Count == 1 && newBounds.center == Vector3.zero)
                {
                    newBounds.center = SelectionManager.Instance.SelectedObjects[0].transform.position;
                }

                _bounds = newBounds;
                _recalculateBounds = false;
            }

            return _bounds;
        }

        /// <summary>
        /// Ignored while the tool is off. Hits are scanned in order, and the first collider under a
        /// MovementObject that the shown handle maps to an axis starts the drag. The scan stops at
        /// the first handle hit when no handle is shown.
        /// </summary>
        private void DesktopRaycastHit(List<RaycastHit> selections)
        {
            if (!_isActive)
            {
                return;
            }

            foreach (var selection in selections)
            {
                // if parent component is a movement object
                if (selection.collider.gameObject.GetComponentInParent<MovementObject>() != null)
                {
                    // no current movement object selected
                    if (MovementObject == null)
                    {
                        return;
                    }

                    // check if current hovered axis is a part of the handle
                    if (MovementObject.GetAxis(selection.collider) != ModifyAxis.None)
                    {
                        // start modification process
                        StartModificationMovement();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Visualization and behaviour both read MovementObject, which stays set for the whole
        /// drag.
        /// </summary>
        private void StartModificationMovement()
        {
            _IsInUse = true;
            DesktopMovementVisualization.ShowVisualization();
            DesktopMovementBehaviour.BeginModificationProcess();
        }

        private void EndModificationMovement()
        {
            _IsInUse = false;
            DesktopMovementBehaviour.FinishModificationProcess();
            DesktopMovementVisualization.HideVisualization();
        }

        /// <summary>
        /// IsActive is set first, so switching off removes the handle through SetSelected. Enabling
        /// the mode that is already current returns early, keeping the handle and skipping
        /// ModificationSuppress.
        /// </summary>
        public void EnablePositionMode(bool isOn)
        {
            IsActive = isOn;

            if (isOn)
            {
                // dont update handle if this mode is already in use
                if (_currentMode == ModifyType.Position)
                {
                    return;
                }

                ActivateMode(ModifyType.Position);
            }

            // disabling toggle
            else
            {
                ActivateMode(ModifyType.None);
            }

            ModificationSuppress(isOn);
        }

        /// <summary>
        /// Same flow as EnablePositionMode, for the rotation handle.
        /// </summary>
        public void EnableRotationMode(bool isOn)
        {
            IsActive = isOn;

            if (isOn)
            {
                // dont update handle if this mode is already in use
                if (_currentMode == ModifyType.Rotation)
                {
                    return;
                }

                ActivateMode(ModifyType.Rotation);
            }
            else
            {
                ActivateMode(ModifyType.None);
            }

            ModificationSuppress(isOn);
        }

        private void ActivateMode(ModifyType type)
        {
            // deactivate current handle
            DeleteHandle();

            // activate clicked handle if not active
            CreateHandle(type);
        }

        private void CreateHandle(ModifyType type)
        {
            _currentMode = type;
            CreateHandle();
        }

        /// <summary>
        /// Does nothing when the selection is empty, no mode is set, or no handle exists for the
        /// mode. Otherwise it forces a bounds recalculation and places the handle at the bounds
        /// center with no rotation before Initialize.
        /// </summary>
        private void CreateHandle()
        {
            if (SelectionManager.Instance.Count == 0 || _currentMode == ModifyType.None)
            {
                return;
            }

            if (_movementObjects.Count <= 0)
            {
                return;
            }

            if (!_movementObjects.ContainsKey(_currentMode))
            {
                return;
            }

            // enable
            _recalculateBounds = true;
            MovementObject = _movementObjects[_currentMode];

            // enable gameobject to trigger awake
            MovementObject.gameObject.SetActive(true);
            MovementObject.transform.SetPositionAndRotation(SelectionBounds.center, Quaternion.identity);
            MovementObject.Initialize(this, MovementObject.transform.position);

            // activate the selected handle
            MovementObject.gameObject.SetActive(true);
        }

        /// <summary>
        /// Skipped during a drag, because the selection is then parented to the handle and would
        /// move with it.
        /// </summary>
        private void UpdateHandle()
        {
            if (!_isActive || ProcessRunning || MovementObject == null)
            {
                return;
            }

            _recalculateBounds = true;
            MovementObject.transform.position = SelectionBounds.center;
        }

        /// <summary>
        /// The handle is deactivated rather than destroyed, so CreateHandle can reuse it.
        /// </summary>
        private void DeleteHandle()
        {
            if (MovementObject == null)
            {
                return;
            }

            MovementObject.gameObject.SetActive(false);
            MovementObject = null;
        }

        // networking
        private void SendRPC()
        {
            // Sends one RPC per selected object each frame with its world position and rotation;
            // nothing is sent outside an online room.
            if (!UserPermissions.IsInOnlineRoom)
            {
                return;
            }

            foreach (var comp in SelectionManager.Instance.SelectedObjects)
            {
                _photonView.RPC(nameof(UpdateModificationState), RpcTarget.Others,
                    comp.AssemblyID, comp.transform.position, comp.transform.rotation);
            }
        }

        #region RPC
        /// <summary>
        /// Runs on the other clients; an unknown ID is ignored.
        /// </summary>
        [PunRPC]
        private void UpdateModificationState(int assemblyID, Vector3 position, Quaternion rotation)
        {
            if (!UnityObjectManager.Instance.TryGetByID(assemblyID, out Transform otherComponent))
            {
                return;
            }

            otherComponent.transform.SetPositionAndRotation(position, rotation);
        }
        #endregion
    }
}
