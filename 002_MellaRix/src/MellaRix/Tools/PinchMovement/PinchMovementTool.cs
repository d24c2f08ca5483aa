/*
 * Networked pinch move and rotate tool that keeps every client's selection, movement state and
 * gizmos in step through Photon RPCs. Only the PhotonView owner starts activation, deactivation
 * and selection changes, and each of these goes to all clients via the server, so the sender runs
 * the same local handler as everyone else. Activation sends the owner's selected IDs and
 * transforms, applies them on each client, keeps only the topmost selected components as movement
 * targets and enables the controlling user's MovementState. Events from that state snapshot start
 * transforms when a move or rotation begins. When it ends, the tool commits them through
 * TransformMechanic and switches gizmos.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Linq;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Networking;
using MellaRix.Selection;
using MellaRix.Transformations;
using MellaRix.UI;
using MellaRix.Moduls;
using UnityEngine;
using Photon.Pun;
using CAD2VR.UnityExport;


namespace MellaRix.Tools.PinchMovement
{
    [RequireComponent(typeof(PhotonView))]
    public class PinchMovementTool : CCTool, IMovementTool
    {
        #region Attributes

        [SerializeField]
        private List<ComponentScript> _selectedObjects;

        public PinchAngleDisplay RotationGizmo;
        public PinchMovementDisplayGizmo MovementDisplay;
        public PinchSnappedAxisGizmoLine SnappedAxisGizmo;

        /// <summary>
        /// Local-space transforms keyed by AssemblyID, captured when a move or rotation begins and
        /// passed to TransformMechanic when it ends.
        /// </summary>
        private Dictionary<int, TransformContainer> _startTransforms;

        [SerializeField]
        private TransformMechanic _transformMechanic;

        /// <summary>
        /// The MovementState of the user who controls this PhotonView; it is fetched again in
        /// ActivateLocal and DeactivateLocal.
        /// </summary>
        private MovementState _movementState;

        private PhotonView _photonView;

        /// <summary>
        /// Set only on the client that sends the activation RPC; EndMovement commits only while it
        /// still equals the current controller actor number.
        /// </summary>
        private int _playerID;

        #endregion

        #region Properties

        public List<ComponentScript> TargetComponents
        {
            get
            {
                return _selectedObjects;
            }
        }

        public Vector3 CenterBounds
        {
            get
            {
                return CalculateCurrentBounds().center;
            }
        }

        public TransformMechanic TransformMechanic
        {
            get
            {
                return _transformMechanic;
            }
        }

        public Action OnMovementBegin { get; set; }

        public Action OnMovementEnd { get; set; }

        #endregion 

        #region Getter
        /// <summary>
        /// Returns -1 when no PhotonView can be found, and the controlling actor's number
        /// otherwise.
        /// </summary>
        public int GetControllerActorNr
        {
            get
            {
                if (InstantiatePhotonView())
                    return _photonView.ControllerActorNr;
                else
                    return -1;
            }
        }
        #endregion

        /// <summary>
        /// Fetches the PhotonView lazily if it is not cached yet, and returns whether one is
        /// available.
        /// </summary>
        private bool InstantiatePhotonView()
        {
            if (_photonView != null)
            {
                return true;
            }
            else
            {
                _photonView = gameObject.GetComponent<PhotonView>();
                return _photonView != null;
            }
        }

        #region Lifecycle

        private void Awake()
        {
            _photonView = gameObject.GetComponent<PhotonView>();
        }

        private void Start()
        {
            // A module change, disconnect or room leave hides all gizmos whether or not the tool
            // is active.
            ModulManager.Instance.OnModuleChanged += (x) => DeactiveGizmos();
            NetworkManager.Instance.OnDisconnect += (x) => DeactiveGizmos();
            NetworkManager.Instance.OnRoomLeft += () => DeactiveGizmos();
        }

        #endregion

        #region Implementation of CCTool

        /// <summary>
        /// Passes this tool to each gizmo, makes sure the PhotonView is cached and starts with
        /// every gizmo hidden.
        /// </summary>
        public void Instantiate()
        {
            RotationGizmo.Instantiate(this);
            MovementDisplay.Instantiate(this);
            SnappedAxisGizmo.Instantiate(this);

            InstantiatePhotonView();

            DeactiveGizmos();
        }

        public override void Activate()
        {
            // Only the owner starts activation; other clients become active when the ActivateLocal
            // RPC arrives.
            if (!_photonView.IsMine)
            {
                return;
            }
            SelectionManager.Instance.OnSelect += OnSelect;
            SelectionManager.Instance.OnDeselect += OnDeselect;
            // This client subscribes to selection events before broadcasting, so later selection
            // changes are sent on as target changes.
            SendActivateRPC();
        }

        private void SendActivateRPC()
        {
            _playerID = GetControllerActorNr;

            var ids = SelectionManager.Instance.SelectedObjectsID.ToArray();

            var transforms = CollectCurrentTransforms();
            // If serializing gives null, nothing is sent, and because base.Activate runs only
            // inside ActivateLocal, the tool stays inactive on every client, this one included.
            var bytes = transforms.Serialize();
            if (bytes == null)
            {
                return;
            }
            // AllViaServer delivers the call to the sender as well, so all clients, the sender
            // included, activate in the order the server relays calls.
            _photonView.RPC("ActivateLocal", RpcTarget.AllViaServer, bytes, ids);
        }

        /// <summary>
        /// Captures world position, world rotation and local scale for each selected object;
        /// ActivateLocal pairs these by index with SelectedObjectsID, so both must list objects in
        /// the same order. Without a scene root it returns an empty array.
        /// </summary>
        private TransformContainer[] CollectCurrentTransforms()
        {

            if (UnityObjectManager.Instance.SceneRoot != null)
            {
                var components = SelectionManager.Instance.SelectedObjects.ToArray();
                var cTransforms = new TransformContainer[components.Length];
                for (int i = 0; i < components.Length; i++)
                {
                    cTransforms[i] = new TransformContainer(components[i].transform.position, components[i].transform.rotation, components[i].transform.localScale);
                }

                return cTransforms;
            }
            return new TransformContainer[0];
        }

        [PunRPC]
        private void ActivateLocal(byte[] data, int[] componentIDs)
        {
            // Marks the tool active on every client before the received transforms are applied.
            base.Activate();
            var transforms = TransformContainerExtensions.DeserializeTransformContainers(data);

            var components = FindComponents(componentIDs);

            // Pairs transforms with components by index; transforms of IDs that FindComponents
            // skipped are dropped so the pairing stays aligned.
            var knownTransforms = new List<TransformContainer>(transforms.Length);
            // Example: IDs [5, 7, 9] with 7 unknown on this client gives components [c5, c9] and
            // transforms [t0, t2]. If either array is shorter, the loop stops at the shorter one.
            for (int i = 0; i < componentIDs.Length && i < transforms.Length; i++)
            {
                if (UnityObjectManager.Instance.GetByID(componentIDs[i]) != null)
                {
                    knownTransforms.Add(transforms[i]);
                }
            }
            ApplyTransforms(components, knownTransforms.ToArray());

            var count = components.Count;
            _selectedObjects = new List<ComponentScript>(count);
            // Start transforms stay empty until a move or rotation begins.
            _startTransforms = new Dictionary<int, TransformContainer>(count);

            for (int i = 0; i < count; i++)
            {
                _selectedObjects.Add(components[i]);
            }

            // Without a network user for the controller, the call stops here: the selection is
            // stored, but no events are registered and the movement state stays off.
            if (!NetworkUserManager.Instance.TryGetNetworkUser(GetControllerActorNr, out IUser user))
            {
                return;
            }

            // The movement state must be assigned before registering events and updating targets,
            // because both use it.
            _movementState = user.MovementState;
            RegisterHighlightingEvents();
            UpdateTargets();

            // Speed and snapping settings are applied before the state is enabled, so they hold
            // from its first update.
            _movementState.SpeedFactor = 2f;
            _movementState.TranslationalAxisSnapRealtime = true;
            _movementState.SetRotationalSnapOptions(true, true, 15f);

            _movementState.enabled = true;
            _movementState.Enable();
        }

        /// <summary>
        /// Keeps the input order and skips IDs that this client cannot resolve, so the result can
        /// be shorter than the input.
        /// </summary>
        private List<ComponentScript> FindComponents(int[] componentsID)
        {
            List<ComponentScript> componentScripts = new List<ComponentScript>();

            for (int i = 0; i < componentsID.Length; i++)
            {
                var transfoms = UnityObjectManager.Instance.GetByID(componentsID[i]);
                if (transfoms == null)
                    continue;

                var cscript = transfoms.GetComponentScript();
                componentScripts.Add(cscript);
            }

            return componentScripts;
        }

        /// <summary>
        /// Applies transforms by index, so components needs at least as many entries as the
        /// transform array.
        /// </summary>
        private static void ApplyTransforms(List<ComponentScript> components, TransformContainer[] componentsTransforms)
        {
            for (int i = 0; i < componentsTransforms.Length; i++)
            {
                components[i].transform.SetPositionAndRotation(componentsTransforms[i].position, componentsTransforms[i].rotation);
                components[i].transform.localScale = componentsTransforms[i].scale;
            }
        }

        private void StartMovement()
        {
            // A begin event that arrives while the tool is inactive or already in use keeps the
            // earlier snapshot.
            if (!IsActive)
            {
                return;
            }
            if (IsInUse)
            {
                return;
            }

            int count = _selectedObjects.Count;
            _startTransforms = new Dictionary<int, TransformContainer>(count);
            for (int i = 0; i < count; i++)
            {
                // Dictionary.Add throws on a repeated key, so each selected component needs a
                // distinct AssemblyID.
                _startTransforms.Add(_selectedObjects[i].AssemblyID, _selectedObjects[i].transform.ToTransformContainer(Space.Self));
            }

            IsInUse = true;
        }

        private void EndMovement()
        {
            if (!IsInUse)
            {
                return;
            }
            // IsInUse is cleared on every client before the controller check, so every client can
            // take the next begin event.
            IsInUse = false;

            if (_playerID != GetControllerActorNr)
            {
                return;
            }

            var ids = new List<int>();

            for (int index = 0; index < _selectedObjects.Count; index++)
            {
                ids.Add(_selectedObjects[index].AssemblyID);
            }

            // Every selected ID is sent, not only the topmost targets, together with the snapshot
            // taken at StartMovement.
            _transformMechanic.Transform(ids, _startTransforms);

        }

        private void OnSelect(ComponentScript selected)
        {
            // Before the first activation the selection list is null, and selection events are
            // ignored.
            if (_selectedObjects != null)
            {
                OnTargetChange();
            }
        }

        private void OnDeselect(ComponentScript deselected)
        {
            if (_selectedObjects != null)
            {
                OnTargetChange();
            }
        }

        /// <summary>
        /// Walks up the ParentComponent chain to the root and returns true as soon as any ancestor
        /// is in the list.
        /// </summary>
        private bool IsParentSelected(List<ComponentScript> selectedComponents, ComponentScript component)
        {
            ComponentScript parent = component.ParentComponent;
            while (parent != null)
            {
                if (selectedComponents.Contains(parent))
                {
                    return true;
                }
                parent = parent.ParentComponent;
            }
            return false;
        }

        private void UpdatePreview(Command c)
        {
            UpdatePreview();
        }

        private void UpdatePreview()
        {
            MovementDisplay.UpdateGizmo();
        }

        private void OnTargetChange()
        {
            int[] objectsToSet = SelectionManager.Instance.SelectedObjectsID.ToArray();

            // Sends the full current selection, not the change alone, so each client rebuilds its
            // list from scratch.
            _photonView.RPC("OnTargetChangeLocal", RpcTarget.AllViaServer, (object)objectsToSet);
        }

        [PunRPC]
        private void OnTargetChangeLocal(int[] componentIDs)
        {
            // The list is rebuilt from the IDs, so components that this client cannot resolve drop
            // out.
            _selectedObjects = new List<ComponentScript>();
            _selectedObjects = FindComponents(componentIDs);
            UpdateTargets();
        }

        /// <summary>
        /// Gives the movement state only the topmost selected components. Example: with A, B and C
        /// selected and B a child of A, the targets are A and C. The preview is refreshed
        /// afterward.
        /// </summary>
        private void UpdateTargets()
        {
            var selected = new List<ComponentScript>();

            if (_selectedObjects != null)
            {
                List<ComponentScript> all = _selectedObjects;

                // Only implicitely select the topmost parent node, all others do not need changes to be done within the network,
                // as all of their transformations are applied transitively via their parents.
                for (int i = 0; i < all.Count; i++)
                {
                    ComponentScript item = all[i];
                    if (!IsParentSelected(all, item))
                    {
                        selected.Add(item);
                    }
                }

                var targets = selected.ToArray();

                NetworkUserManager.Instance.GetNetworkUser(GetControllerActorNr).MovementState.ChangeTarget(targets);

                UpdatePreview();
            }
        }

        /// <summary>
        /// Only the owner unsubscribes from selection events and broadcasts deactivation to all
        /// clients.
        /// </summary>
        public override void Deactivate()
        {
            if (!_photonView.IsMine)
            {
                return;
            }
            SelectionManager.Instance.OnSelect -= OnSelect;
            SelectionManager.Instance.OnDeselect -= OnDeselect;
            DeactivateTool();
        }

        private void DeactivateTool()
        {
            _photonView.RPC("RPCDeactivateLocal", RpcTarget.AllViaServer);
        }

        [PunRPC]
        private void RPCDeactivateLocal()
        {
            // Every client marks the tool inactive first and then tears down its movement state
            // and gizmos.
            base.Deactivate();
            DeactivateLocal();
        }

        private void DeactivateLocal()
        {
            IUser self = NetworkUserManager.Instance.GetNetworkUser(GetControllerActorNr);

            if (self == null)
            {
                // Without a network user, events stay registered and gizmos stay as they are.
                return;
            }
            _movementState = self.MovementState;
            // The target is cleared before the state is disabled and unsubscribed.
            _movementState.ChangeTarget(null);

            _movementState.enabled = false;
            _movementState.Disable();
            UnregisterHighlightingEvents();
            DeactiveGizmos();
        }

        #endregion

        #region PinchGizmo

        /// <summary>
        /// Any target change sets the idle gizmo layout by running HideMovementGizmo.
        /// </summary>
        private void ShowGizmosAfterTargetChange(ComponentScript[] components)
        {
            HideMovementGizmo();
        }

        /// <summary>
        /// Shown while moving: only the owner suspends the hand menu for MovementDisplay. The
        /// rotation gizmo is hidden, the movement display is turned off and the snapped-axis line
        /// is turned on. Each BeginSuspension here must be matched by the EndSuspension in
        /// HideMovementGizmo.
        /// </summary>
        private void ShowMovementGizmo()
        {
            if (_photonView.IsMine)
            {
                HandMenuManager.Instance.BeginSuspension(MovementDisplay);
            }
            RotationGizmo.Hide();
            MovementDisplay.Deactivate();
            SnappedAxisGizmo.Activate();
        }

        /// <summary>
        /// Restores the idle layout: the movement display is on, and the snapped-axis line and
        /// rotation gizmo are off. The owner also ends the hand-menu suspension.
        /// </summary>
        private void HideMovementGizmo()
        {
            if (_photonView.IsMine)
            {
                HandMenuManager.Instance.EndSuspension(MovementDisplay);
            }
            MovementDisplay.Activate();
            SnappedAxisGizmo.Deactivate();
            if (RotationGizmo != null)
            {
                RotationGizmo.Hide();
            }
        }

        /// <summary>
        /// Shown while rotating: the owner suspends the hand menu for RotationGizmo, the rotation
        /// gizmo is shown and the movement display is turned off.
        /// </summary>
        private void ShowRotationGizmo()
        {

            if (_photonView.IsMine)
            {
                HandMenuManager.Instance.BeginSuspension(RotationGizmo);
            }

            RotationGizmo.Show();
            MovementDisplay.Deactivate();
        }

        private void HideRotationGizmo()
        {
            if (_photonView.IsMine)
            {
                HandMenuManager.Instance.EndSuspension(RotationGizmo);
            }

            if (RotationGizmo != null)
            {
                RotationGizmo.Hide();
            }

            if (MovementDisplay != null)
            {
                MovementDisplay.Activate();
            }
        }

        private void UpdateMovementGizmo()
        {
            SnappedAxisGizmo.UpdateGizmo(_movementState);
        }

        /// <summary>
        /// Each gizmo is null-checked because the Start subscriptions can call this at any time.
        /// </summary>
        private void DeactiveGizmos()
        {
            if (MovementDisplay != null)
            {
                MovementDisplay.Deactivate();
            }

            if (RotationGizmo != null)
            {
                RotationGizmo.Hide();
            }

            if (SnappedAxisGizmo != null)
            {
                SnappedAxisGizmo.Deactivate();
            }
        }

        /// <summary>
        /// Merges the Bounds of all non-null selected components. If the first entry is null, the
        /// result starts from a default Bounds at the origin, and later bounds are merged into it.
        /// </summary>
        private Bounds CalculateCurrentBounds()
        {
            Bounds bounds = new Bounds();
            for (int i = 0; i < _selectedObjects.Count; i++)
            {
                ComponentScript selectedObject = _selectedObjects[i];
                if (selectedObject != null)
                {
                    if (i == 0)
                    {
                        bounds = selectedObject.Bounds;
                    }
                    else
                    {
                        bounds.Encapsulate(selectedObject.Bounds);
                    }
                }
            }
            return bounds;
        }

        #endregion

        #region Highlighting events

        /// <summary>
        /// Each subscription here has a matching removal in UnregisterHighlightingEvents; both act
        /// on whatever _movementState holds when they run.
        /// </summary>
        private void RegisterHighlightingEvents()
        {
            ICommandManager.Instance.OnCommandUndo += UpdatePreview;
            ICommandManager.Instance.OnCommandExecuted += UpdatePreview;
            _movementState.OnMoveBegin += MoveBegin;
            _movementState.OnMoveEnd += MoveEnd;
            _movementState.OnRotateBegin += RotateBegin;
            _movementState.OnRotateEnd += RotateEnd;
            _movementState.OnMoveStay += MoveStay;

            _movementState.OnTargetChanged.AddListener(ShowGizmosAfterTargetChange);
        }

        private void UnregisterHighlightingEvents()
        {
            ICommandManager.Instance.OnCommandUndo -= UpdatePreview;
            ICommandManager.Instance.OnCommandExecuted -= UpdatePreview;
            _movementState.OnMoveBegin -= MoveBegin;
            _movementState.OnMoveEnd -= MoveEnd;
            _movementState.OnRotateBegin -= RotateBegin;
            _movementState.OnRotateEnd -= RotateEnd;
            _movementState.OnMoveStay -= MoveStay;

            _movementState.OnTargetChanged.RemoveListener(ShowGizmosAfterTargetChange);
        }

        private void MoveStay(Chirality chirality)
        {
            // Called on every MoveStay, so the snapped-axis line tracks the current movement
            // state.
            UpdateMovementGizmo();
        }

        private void RotateEnd()
        {
            // Each end handler commits first, then notifies PinchMovementManager with the current
            // selection and then restores the gizmos.
            EndMovement();
            PinchMovementManager.Instance.PinchRotateEnd.Invoke(SelectionManager.Instance.SelectedObjects);
            HideRotationGizmo();
        }

        private void RotateBegin()
        {
            // Each begin handler snapshots start transforms first, then notifies
            // PinchMovementManager and then shows its gizmo.
            StartMovement();
            PinchMovementManager.Instance.PinchRotateBegin.Invoke(SelectionManager.Instance.SelectedObjects);
            ShowRotationGizmo();
        }

        private void MoveEnd(Chirality chirality)
        {
            EndMovement();
            PinchMovementManager.Instance.PinchMoveEnd.Invoke(SelectionManager.Instance.SelectedObjects, chirality);
            HideMovementGizmo();
        }

        private void MoveBegin(Chirality chirality)
        {
            StartMovement();
            PinchMovementManager.Instance.PinchMoveBegin.Invoke(SelectionManager.Instance.SelectedObjects, chirality);
            ShowMovementGizmo();
        }

        #endregion
    }
}
