using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Networking;
using MellaRix.Selection;
using MellaRix.Transformations;
using Leap;
using Leap.Unity.Attachments;
using Leap.Unity.Interaction;
using Photon.Pun;
using UnityEngine;

namespace MellaRix.Tools.Grab
{
    /// <summary>
    /// The grab tool. Components and maybe the entire assembly can be moved using a natural grasping interaction.
    /// </summary>
    [RequireComponent(typeof(MovementPreviewController))]
    [RequireComponent(typeof(PhotonView))]
    [RequireComponent(typeof(NetworkComponentMovement))]
    public class GrabTool : CCTool, IMovementTool
    {
        /// <summary>
        /// The currently first grasped component script.
        /// </summary>
        private ComponentScript _firstGrasped;

        /// <summary>
        /// The currently second grasped component script.
        /// </summary>
        private ComponentScript _secondGrasped;

        /// <summary>
        /// The components currently selected for movement
        /// </summary>
        private List<ComponentScript> _selectedObjects = new List<ComponentScript>();

        /// <summary>
        /// A lookup-dictionary for the selected components containing the original parent of said component.
        /// </summary>
        private Dictionary<Transform, Transform> _originalParents;

        /// <summary>
        /// A lookup-dictionary conatining the origin transformations of selected components.
        /// </summary>
        private Dictionary<int, TransformContainer> _originTransformations;

        /// <summary>
        /// Components waiting to get the grab behaviours attached.
        /// </summary>
        private List<ComponentScript> _pendingComponents = new List<ComponentScript>();

        /// <summary>
        /// The Leap-Motion InteractionController
        /// </summary>
        private InteractionController _firstController;

        /// <summary>
        /// The currently graped component. Needed when disconnecting from room.
        /// </summary>
        private static ComponentScript _graspedObject;

        /// <summary>
        /// The coroutine processing the pending components.
        /// </summary>
        private IEnumerator _processPendingCoroutine;

        /// <summary>
        /// TransformMechanic that is used for transforming components
        /// </summary>
        [SerializeField] private TransformMechanic _transformMechanic;

        /// <summary>
        /// Lookup-dictionary containing the ObjectSnappingBehaviour to a component's assembly
        /// </summary>
        private Dictionary<int, ObjectSnappingBehaviour> _objectSnappingReference;

        /// <summary>
        /// The tool manager.
        /// </summary>
        private GrabToolManager _toolManager;

        /// <summary>
        /// Network component movement
        /// </summary>
        private NetworkComponentMovement _networkCompMovement;

        /// <summary>
        /// Spawns and controls the preview of the grab tool.
        /// </summary>
        private MovementPreviewController _previewController;

        /// <summary>
        /// Gets or sets the transform mechanic.
        /// </summary>
        /// <value>
        /// The transform mechanic.
        /// </value>
        public TransformMechanic TransformMechanic
        {
            get => _transformMechanic;
            set => _transformMechanic = value;
        }

        /// <summary>
        /// Gets a value indicating whether an object is grasped.
        /// </summary>
        /// <value>
        ///   <c>true</c> if an object is grasped; otherwise, <c>false</c>.
        /// </value>
        public bool IsObjectGrasped => _graspedObject != null;

        /// <summary>
        /// Raised when a grasp begins; Start subscribes an empty handler so it can be invoked
        /// without a null check.
        /// </summary>
        public System.Action OnMovementBegin { get; set; }

        /// <summary>
        /// Raised after a finished move has been handed to the transform mechanic and networking
        /// has been released.
        /// </summary>
        public System.Action OnMovementEnd { get; set; }

        public void Start()
        {
            // Empty handlers make sure OnGraspBegin and ReleasedGrab can invoke these delegates
            // directly without a null check.
            OnMovementBegin += () => { };
            OnMovementEnd += () => { };
            _previewController = GetComponent<MovementPreviewController>();
            _networkCompMovement = GetComponent<NetworkComponentMovement>();
        }

        /// <summary>
        /// Instantiates the specified tool manager.
        /// </summary>
        /// <param name="toolManager">The tool manager.</param>
        public void Instantiate(GrabToolManager toolManager)
        {
            _toolManager = toolManager;
        }

        /// <summary>
        /// Activates the grab tool.
        /// </summary>
        public override void Activate()
        {
            base.Activate();

            // Fresh lookups per activation, so parents and origin transforms cached in an earlier
            // session never leak into this one.
            _originalParents = new Dictionary<Transform, Transform>();
            _originTransformations = new Dictionary<int, TransformContainer>();
            _objectSnappingReference = new Dictionary<int, ObjectSnappingBehaviour>();
            _selectedObjects.Clear();
            _pendingComponents.Clear();
            // Anything already selected when the tool starts is made grabbable right away, not
            // only later selections.
            SelectionManager.Instance.ForEach((x) => _pendingComponents.Add(x));
            ProcessPendingComponents();


            // Subscribing after the initial processing keeps the first batch from being handled
            // twice.
            SelectionManager.Instance.OnSelect += AddSelected;
            SelectionManager.Instance.OnDeselect += RemoveSelected;

            Singleton<ICommandManager>.Instance.OnCommandExecuted +=
                OnCommandEvent;
            Singleton<ICommandManager>.Instance.OnCommandUndo +=
                OnCommandEvent;
        }

        /// <summary>
        /// Deactivates this tool.
        /// </summary>
        public override void Deactivate()
        {
            base.Deactivate();

            SelectionManager.Instance.OnSelect -= AddSelected;
            SelectionManager.Instance.OnDeselect -= RemoveSelected;

            // Every component that got grab behaviours must have them stripped here, or it stays
            // grabbable after the tool is off.
            _selectedObjects.ForEach((go) => RemoveBehaviour(go));
            _selectedObjects.Clear();
            _pendingComponents.Clear();
            Singleton<ICommandManager>.Instance.OnCommandExecuted -=
                OnCommandEvent;
            Singleton<ICommandManager>.Instance.OnCommandUndo -=
                OnCommandEvent;
        }

        /// <summary>
        /// Callback for when a component is selected.
        /// </summary>
        /// <param name="selectedComponent">The selected component.</param>
        private void AddSelected(ComponentScript selectedComponent)
        {
            // Any ongoing grasp is ended first, because the selection it reparented is about to
            // change.
            ReleaseObjects();

            _pendingComponents.Clear();
            SelectionManager.Instance.ForEach((selected) =>
            {
                if (selected != null && !_selectedObjects.Contains(selected))
                {
                    _pendingComponents.Add(selected);
                }
            });

            if (_pendingComponents.Count > 0)
            {
                // A single small component (fewer than 500 colliders) is set up immediately;
                // bigger or multiple selections wait until the double-tap window has passed.
                if (_pendingComponents.Count == 1 && _pendingComponents[0].Colliders.Count < 500)
                {
                    ProcessPendingComponents();
                }
                else
                {
                    // Only one delayed batch may run; a newer selection replaces the pending one.
                    if (_processPendingCoroutine != null)
                    {
                        StopCoroutine(_processPendingCoroutine);
                    }

                    _processPendingCoroutine = ProcessPendingDelayed();
                    StartCoroutine(_processPendingCoroutine);
                }
            }
        }

        private void ProcessPendingComponents()
        {
            // Kept across batches, so snapping references of earlier batches stay available.
            if (_objectSnappingReference == null)
            {
                _objectSnappingReference = new Dictionary<int, ObjectSnappingBehaviour>();
            }
            for (int i = 0; i < _pendingComponents.Count; i++)
            {
                if (_pendingComponents[i] == null)
                {
                    continue;
                }

                AddPendingComponentBehaviour(_pendingComponents[i]);
            }

            _pendingComponents.Clear();
        }

        private void AddPendingComponentBehaviour(ComponentScript component)
        {
            _selectedObjects.Add(component);
            AddBehaviourScripts(component);

            // add and update information needed to revert transformation
            if (!_originalParents.ContainsKey(component.transform))
            {
                // Only the first recorded parent is kept, so a later re-add never overwrites the
                // true original parent with a temporary grasp parent.
                _originalParents.Add(component.transform, component.transform.parent);
            }

            CacheTransformation(component);
        }

        private IEnumerator ProcessPendingDelayed()
        {
            // Waits out the double-tap window so a tap that changes the selection again does not
            // trigger expensive setup that is thrown away.
            while (InteractiveSelection.Instance.WithinDoubleTapTime)
            {
                yield return null;
            }

            ProcessPendingComponents();
        }

        /// <summary>
        /// Callback for when a component got deselected.
        /// </summary>
        /// <param name="deselected">The deselected component.</param>
        private void RemoveSelected(ComponentScript deselected)
        {
            // A grasp is released before its behaviour is removed so no hand keeps holding a
            // component without behaviours.
            ReleaseObjects();

            if (deselected == null)
            {
                Debug
                    .LogWarning("Component Script may already be destroyed", deselected);
            }
            else
            {
                RemoveBehaviour(deselected);
            }

            // Runs for null too, so a destroyed entry is still removed from the list.
            _selectedObjects.Remove(deselected);
        }

        /// <summary>
        /// Adds grab functionality for the given component.
        /// </summary>
        /// <param name="selected">The component.</param>
        private void AddBehaviourScripts(ComponentScript selected)
        {
            StartCoroutine(AddBehaviourScriptsDelayed(selected));
        }

        private IEnumerator AddBehaviourScriptsDelayed(ComponentScript selected)
        {
            // Setup is deferred briefly, and the check after the wait drops components that were
            // deselected or destroyed in the meantime.
            yield return new WaitForSeconds(0.1f);

            if (_selectedObjects.Contains(selected) && selected != null)
            {
                Action callback = () =>
                {
                    // The callback can run more than once for the same component; the null check
                    // keeps a second assistant from being added.
                    if (selected.GetComponent<InteractionBehaviour>() == null)
                    {
                        AddObjectBehaviour(selected);
                    }

                    if (_previewController != null)
                    {
                        _previewController.UpdatePreview();
                    }
                };

                ColliderGeneration.ColliderManager.Instance.AddRigidbody(selected, callback);
            }
        }

        private void AddObjectBehaviour(ComponentScript component)
        {
            BehaviourComponentAssistant assistant =
                ComponentUtility.Instance.AddComponentAssistant(component, IgnoreHoverMode.Both,
                    Outline.OutlineEffectsManager.Instance.OutlineLayer(Outline.EffectType.MeshEffect), TransformMechanic);

            assistant.OnGraspBegin += OnGraspBegin;
            assistant.OnGraspStay += OnGraspStay;
            assistant.OnGraspEnd += ObjectReleased;
            // An existing entry for the same AssemblyID is replaced.
            _objectSnappingReference[component.AssemblyID] = assistant.ObjectSnappingBehaviour;

            _toolManager.RegisterInteractionBehaviour(assistant.InteractionBehaviour);
        }

        private void OnGraspStay(ComponentScript grasped)
        {
            _toolManager.OnGrabStay(grasped, GetComponentController(grasped));
        }

        /// <summary>
        /// Removes the behaviour given component.
        /// </summary>
        /// <param name="component">The component.</param>
        private void RemoveBehaviour(ComponentScript component)
        {
            // Removal runs in two stages through the collider manager: the assistant goes once the
            // rigidbody is gone, and the layer is reset once the colliders are gone.
            Action onAfterRigidbodyRemove = () =>
            {
                if (component != null)
                {
                    RemoveComponentAssistant(component);
                }
            };
            Action aferCollidersRemove = () =>
            {
                // Avoid warining message if component asssem already destroyed
                if (component != null)
                {
                    ComponentUtility.Instance.ResetLayer(component);
                }
            };

            ColliderGeneration.ColliderManager.Instance
                .RemoveRigidbody(component, onAfterRigidbodyRemove, aferCollidersRemove);
        }

        private void RemoveComponentAssistant(ComponentScript component)
        {
            BehaviourComponentAssistant assistant = ComponentUtility.Instance.GetAssistant(component);
            if (assistant != null)
            {
                _toolManager.UnregisterInteractionBehaviour(assistant.InteractionBehaviour);
            }

            _objectSnappingReference.Remove(component.AssemblyID);

            ComponentUtility.Instance.RemoveComponentAssistant(component);

            if (_previewController != null)
            {
                _previewController.UpdatePreview();
            }
        }

        /// <summary>
        /// Logic for what happens if a behaviours grasp begins.
        /// </summary>
        /// <param name="grasped">The grasped.</param>
        private void OnGraspBegin(ComponentScript grasped)
        {
            // A grasp on a component that is no longer selected is refused by stripping its
            // behaviour.
            if (!_selectedObjects.Contains(grasped))
            {
                RemoveBehaviour(grasped);
                return;
            }

            // Components are registered for network sync only at the start of a move, not again
            // for a second hand.
            if (!IsInUse)
            {
                RegisterComponentsForNetworking();
            }

            IsInUse = true;
            _graspedObject = grasped;

            // Cache temporary first grasp parent of grasped, this might be global space or an intermediate parent
            CacheParent(grasped);

            HandleMultiGrasp(grasped);
            HandleGrasp(grasped);

            // Assumes HandleGrasp has set _firstController; a third simultaneous grasp leaves the
            // first one as it is.
            _toolManager.OnGrabComponent(grasped, _firstController.isLeft);
            OnMovementBegin();
        }

        private void RegisterComponentsForNetworking()
        {
            for (int i = 0; i < _selectedObjects.Count; i++)
            {
                ComponentScript comp = _selectedObjects[i];
                _networkCompMovement.ObserveComponent(comp);
            }
        }

        private void UnregisterComponentsForNetworking()
        {
            for (int i = 0; i < _selectedObjects.Count; i++)
            {
                ComponentScript comp = _selectedObjects[i];
                _networkCompMovement.UnobserveComponent(comp);
            }
        }

        /// <summary>
        /// Caches the first grap parent
        /// </summary>
        private void CacheParent(ComponentScript grasped)
        {
            if (!_originalParents.ContainsKey(grasped.transform))
            {
                _originalParents.Add(grasped.transform, grasped.transform.parent);
            }
        }

        /// <summary>
        /// Checks single or multi grasp for right hand
        /// </summary>
        /// <param name="grasped"></param>
        private void HandleMultiGrasp(ComponentScript grasped)
        {
            // Release all for right hand and first-grasp object
            if (_firstGrasped != null && grasped == _firstGrasped)
            {
                if (_firstController != null)
                {
                    _firstController.ReleaseGrasp();
                }

                _firstGrasped = null;
            }

            // With this permission active, only one grasp is allowed: every existing grasp is
            // dropped and this one becomes the first.
            if (UserPermissions.IsMTMActive)
            {
                if (_firstController != null)
                {
                    _firstController.ReleaseGrasp();
                }

                _firstGrasped = null;
                _secondGrasped = null;
            }
        }

        /// <summary>
        /// Checks first or second grasp
        /// </summary>
        /// <param name="grasped"></param>
        private void HandleGrasp(ComponentScript grasped)
        {
            if (_firstGrasped == null)
            {
                HandleFirstGrasp(grasped);
            }
            else if (_secondGrasped == null)
            {
                HandleSecondGrasp(grasped);
            }
        }

        /// <summary>
        /// Performs un-/reparenting for first grasp handling.
        /// </summary>
        /// <param name="grasped">Grasped object.</param>
        private void HandleFirstGrasp(ComponentScript grasped)
        {
            // Origin transforms are captured before reparenting, so the undoable transform starts
            // from the pre-move pose.
            CacheTransformsOfSelectedObjects();
            // The grasped component becomes the root and the rest of the selection is attached to
            // it, so one hand moves everything together.
            ReparentFirstGrasp(grasped);
            CacheFirstGraspedObject(grasped);
        }

        /// <summary>
        /// Performs un-/reparenting for second grasp handling.
        /// </summary>
        /// <param name="grasped">Grasped component.</param>
        private void HandleSecondGrasp(ComponentScript grasped)
        {
            CacheSecondGraspedObject(grasped);
            // Detached from the first grasped component so the second hand can move it on its own.
            ReparentSecondGrasp(grasped);
        }

        /// <summary>
        /// Logic for what happens when a behaviour is released.
        /// </summary>
        /// <param name="released">The released.</param>
        private void ObjectReleased(ComponentScript released)
        {
            _toolManager.OnReleaseComponent(released);

            // When the first hand lets go while the second still holds, the second grasped
            // component takes over as root and the move continues.
            if (_firstGrasped == released)
            {
                // check if second grasp still holds object, then recache and reperent new main
                if (_secondGrasped != null)
                {
                    ReparentFirstGrasp(_secondGrasped);
                    CacheFirstGraspedObject(_secondGrasped);

                    _secondGrasped = null;
                }
                else
                {
                    ReleasedGrab(released);
                }
            }
            else if (_secondGrasped == released)
            {
                // Put back under the first grasped component so it follows the remaining hand
                // again.
                _secondGrasped.transform.SetParent(_firstGrasped.transform, true);
                _secondGrasped = null;
            }
        }

        /// <summary>
        /// Logic which is executed for the released update part.
        /// </summary>
        /// <param name="released">The released component script.</param>
        private void ReleasedGrab(ComponentScript released)
        {
            // Snapping runs before reparenting, while the grasped component is still the root of
            // the selection.
            SnappingBehaviourReleasedGrab(released);
            ReparentToOriginalParent(out var movedObjects, released);
            _firstGrasped = null;
            _firstController = null;

            // The moved poses and the origins cached at grasp start are handed over as one
            // transform, which is what makes the move undoable.
            TransformMechanic.Transform(movedObjects, _originTransformations);

            _graspedObject = null;

            IsInUse = false;
            UnregisterComponentsForNetworking();
            OnMovementEnd();
        }

        /// <summary>
        /// Perform stuff on the object snapping script if needed
        /// </summary>
        /// <param name="released"></param>
        private void SnappingBehaviourReleasedGrab(ComponentScript released)
        {
            _objectSnappingReference.TryGetValue(released.AssemblyID, out var script);
            if (script != null)
            {
                script.GrabReleased();
            }
        }

        /// <summary>
        /// Gets the interaction controller grasping given component, returns null if not present.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <returns>The interaction controller grasping.</returns>
        private InteractionController GetComponentController(ComponentScript component)
        {
            if (component.TryGetComponent(out BehaviourComponentAssistant assistant))
            {
                return assistant.InteractionBehaviour.graspingController;
            }

            return null;
        }

        /// <summary>
        /// Caches the given grasped object and its interacting hand.
        /// </summary>
        /// <param name="grasped">The grasped.</param>
        private void CacheFirstGraspedObject(ComponentScript grasped)
        {
            _firstGrasped = grasped;
            _firstController = GetComponentController(grasped);
        }

        /// <summary>
        /// Reparents all selected components to given grasped component.
        /// </summary>
        /// <param name="grasped">The grasped.</param>
        private void ReparentFirstGrasp(ComponentScript grasped)
        {
            // Detaching from its parent with world position kept makes the grasped component a
            // top-level root.
            grasped.transform.SetParent(null, true);

            for (int i = 0; i < _selectedObjects.Count; i++)
            {
                if (_selectedObjects[i] == grasped)
                {
                    continue;
                }

                _selectedObjects[i].transform.SetParent(grasped.transform, true);
            }
        }

        /// <summary>
        /// Reparent to the grape component.
        /// </summary>
        /// <param name="grasped">The grasped component script.</param>
        private static void ReparentSecondGrasp(ComponentScript grasped)
        {
            grasped.transform.SetParent(null, true);
        }

        /// <summary>
        /// Stores the second grasped object.
        /// </summary>
        /// <param name="grasped">The grasped.</param>
        private void CacheSecondGraspedObject(ComponentScript grasped)
        {
            _secondGrasped = grasped;
        }

        /// <summary>
        /// Caches the current transformations of all selected objects.
        /// </summary>
        private void CacheTransformsOfSelectedObjects()
        {
            for (int i = 0; i < _selectedObjects.Count; i++)
            {
                CacheTransformation(_selectedObjects[i]);
            }
        }

        /// <summary>
        /// Overwrites an existing entry, so each grasp stores the pose from the start of that
        /// grasp.
        /// </summary>
        protected void CacheTransformation(ComponentScript component)
        {
            if (!_originTransformations.ContainsKey(component.AssemblyID))
            {
                _originTransformations.Add(component.AssemblyID,
                    ComponentUtility.Instance.GetTransformation(component));
            }
            else
            {
                _originTransformations[component.AssemblyID] =
                    ComponentUtility.Instance.GetTransformation(component);
            }
        }

        /// <summary>
        /// Reparents selected components to their original transform counterpart.
        /// </summary>
        private void ReparentToOriginalParent(out List<int> movedObjects, ComponentScript grasped)
        {
            movedObjects = new List<int>(_selectedObjects.Count);
            for (int i = 0; i < _selectedObjects.Count; i++)
            {
                ComponentScript comp = _selectedObjects[i];
                movedObjects.Add(comp.AssemblyID);

                if (comp == grasped)
                {
                    continue;
                }

                // Throws if a component never got a parent entry; every selected one is cached in
                // AddPendingComponentBehaviour.
                comp.transform.SetParent(_originalParents[comp.transform], true);
            }

            // Lastly change parenting of main grasped
            grasped.transform.SetParent(_originalParents[grasped.transform], true);
        }

        private void NotifyContactingControllers(InteractionBehaviour intObj)
        {
            if (intObj.manager == null)
            {
                return;
            }

            foreach (var controller in intObj.manager.interactionControllers)
            {
                if (controller.contactBones != null)
                {
                    controller.ForceDisableSoftContact(intObj);
                }
            }
        }

        /// <summary>
        /// Releases the grasped objects
        /// </summary>
        private void ReleaseObjects()
        {
            if (_firstGrasped != null)
            {
                _firstGrasped.GetComponent<InteractionBehaviour>().ReleaseFromGrasp();
            }

            if (_secondGrasped != null)
            {
                _secondGrasped.GetComponent<InteractionBehaviour>().ReleaseFromGrasp();
            }
        }

        /// <summary>
        /// Checks if tool is working properly
        /// </summary>
        /// <returns>True if no controller tracking problem, false otherwise</returns>
        public override bool ToolIsWorkingProperly()
        {
            if (_firstGrasped != null || _secondGrasped != null)
            {
                // Uses a component that is still grasped.
                ComponentScript held = _firstGrasped != null ? _firstGrasped : _secondGrasped;
                if (!held.GetComponent<InteractionBehaviour>().graspingController.isTracked)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Callbck for 'Show Hide' and 'Reset' command events.
        /// Update colliders for grabbing behaviours on selected components.
        /// </summary>
        private void OnCommandEvent(Command c)
        {
            // Only show/hide and reset commands change which colliders are active, so other
            // commands need no refresh.
            if (!c.GetType().Equals(typeof(ShowHideCommand)) &&
                !c.GetType().Equals(typeof(ResetCommand)))
            {
                return;
            }

            for (int i = 0; i < _selectedObjects.Count; i++)
            {
                InteractionBehaviour behaviour = _selectedObjects[i].GetComponent<InteractionBehaviour>();
                if (behaviour != null)
                {
                    behaviour.RefreshInteractionColliders(_selectedObjects[i].Colliders.ToList());
                }
            }
        }
    }
}
