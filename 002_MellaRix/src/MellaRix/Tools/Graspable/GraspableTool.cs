/*
 * Gives graspable components hand-grasp behaviour and puts them back when released. When the
 * manager reports a selection while the selection mode is Graspable, the tool caches the
 * component's pose, waits briefly and asks the collider manager for a rigidbody. It then attaches
 * a behaviour assistant whose grasp begin and end events drive ObjectGrasped and ObjectReleased.
 * On grasp the component is detached from its parent and tracked in one of two hand slots. On
 * release its parent and a pose are reapplied through the TransformMechanic, and the manager and
 * movement sync are told. Deselection tears the behaviour down through collider manager callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.ColliderGeneration;
using MellaRix.Networking;
using MellaRix.Outline;
using MellaRix.Selection;
using MellaRix.Tools.SelectionTool;
using MellaRix.Transformations;
using Leap.Unity.Interaction;
using UnityEngine;

namespace MellaRix.Tools.Graspable
{
    [RequireComponent(typeof(GraspableMovementPreview))]
    public class GraspableTool : CCTool, IMovementTool
    {
        #region events

        public Action<ComponentScript> OnObjectGrasped = x => { };

        public Action<ComponentScript> OnObjectReleased = x => { };

        #endregion


        #region fields

        /// <summary>
        /// Pose per AssemblyID, cached at selection time and again on release. It is the restore
        /// target when no preview controller exists.
        /// </summary>
        protected Dictionary<int, TransformContainer> _originTransformations = new Dictionary<int, TransformContainer>();

        /// <summary>
        /// Parent each component had before it was grasped. An entry exists from the grasp until
        /// release or teardown, and ReparentObject acts only while it does.
        /// </summary>
        protected Dictionary<int, Transform> _originParents = new Dictionary<int, Transform>();

        /// <summary>
        /// Snapping behaviour from each component's assistant, kept so it can be told when a grasp
        /// ends.
        /// </summary>
        private Dictionary<int, ObjectSnappingBehaviour> _objectSnappingReference;

        private GraspableMovementPreview _previewController;

        [SerializeField]
        private TransformMechanic _transformMechanic;

        /// <summary>
        /// Two slots for objects held at the same time. _graspedOne is filled first, and when it is
        /// released the second object moves up into it.
        /// </summary>
        private ComponentScript _graspedOne;

        private ComponentScript _graspedTwo;

        #endregion


        #region properties

        public Action OnMovementBegin { get; set; }

        public Action OnMovementEnd { get; set; }

        public TransformMechanic TransformMechanic { get=>_transformMechanic; set=> _transformMechanic=value; }

        #endregion


        #region launch methods

        public void Start()
        {
            // IsInUse follows the movement begin and end callbacks raised in ObjectGrasped and
            // ObjectReleased.
            OnMovementBegin += () => { IsInUse = true; };
            OnMovementEnd += () => { IsInUse = false; };

            GraspableManager.Instance.OnSelectGraspable += component =>
            {
                // Selections made while another selection mode is active are ignored here.
                // Activate picks them up later.
                if (SelectionToolManager.Instance.CurrentSelectionType == SelectionType.Graspable)
                    SelectGraspable(component);
            };
            GraspableManager.Instance.OnDeselectGraspable += RemoveBehaviour;

            _objectSnappingReference = new Dictionary<int, ObjectSnappingBehaviour>();

            _previewController = GetComponent<GraspableMovementPreview>();
            _previewController.Initialize(this);

            WorkPermissionManager.Instance.ResetPermission += ResetPermission;
        }

        /// <summary>
        /// Copies _graspedTwo first because releasing _graspedOne moves the second object into slot
        /// one and clears slot two. Reading _graspedTwo afterwards would miss that object.
        /// </summary>
        private void ResetPermission()
        {
            var graspedTwo = _graspedTwo;
            if (_graspedOne != null) ObjectReleased(_graspedOne);
            if (graspedTwo != null) ObjectReleased(graspedTwo);
        }

        public override void Activate()
        {
            base.Activate();

            // Reapplies grasp setup to every component that is already graspable.
            GraspableManager.Instance.ForEach(component => { SelectGraspable(component); });
        }

        public override void Deactivate()
        {
            base.Deactivate();

            GraspableManager.Instance.ForEach(deselected => { RemoveBehaviour(deselected); });
        }

        #endregion

        #region acitvations on graspable manager


        public void SelectGraspable(ComponentScript component)
        {
            component.SetGraspable(true);

            CacheTransformation(component);

            StartCoroutine(AddBehaviourScriptsDelayed(component));
        }

        /// <summary>
        /// The 0.1 s wait and the rigidbody callback add the assistant later, not at once. The mode
        /// is checked again inside the callback, so leaving Graspable mode in between leaves the
        /// component without an assistant.
        /// </summary>
        private IEnumerator AddBehaviourScriptsDelayed(ComponentScript selected)
        {
            yield return new WaitForSeconds(0.1f);
            if (selected != null)
            {
                Action actionOnRigidbody = () =>
                {
                    if (SelectionToolManager.Instance.CurrentSelectionType == SelectionType.Graspable)
                    {
                        AddObjectBehaviour(selected);
                        if (_previewController != null)
                            _previewController.UpdatePreview();
                    }
                };

                ColliderManager.Instance.AddRigidbody(selected, actionOnRigidbody);
            }
        }

        #endregion


        #region object behaviour

        protected void AddObjectBehaviour(ComponentScript component)
        {
            // Hover mode comes from the hands that are currently pointing. Grasp begin and end are
            // wired to this tool's handlers below.
            BehaviourComponentAssistant assistant = ComponentUtility.Instance.AddComponentAssistant(component,
                IgnoreHoverControllers(),
                OutlineEffectsManager.Instance.OutlineLayer(EffectType.MeshEffect),
                TransformMechanic);

            assistant.OnGraspBegin += ObjectGrasped;
            assistant.OnGraspEnd += ObjectReleased;

            AddObjectSnappingReference(component, assistant);
        }

        /// <summary>
        /// Overwrites an existing entry, so a component that is set up again keeps only its newest
        /// snapping behaviour.
        /// </summary>
        private void AddObjectSnappingReference(ComponentScript component, BehaviourComponentAssistant assistant)
        {
            if (_objectSnappingReference.ContainsKey(component.AssemblyID))
            {
                _objectSnappingReference[component.AssemblyID] = assistant.ObjectSnappingBehaviour;
            }
            else
            {
                _objectSnappingReference.Add(component.AssemblyID, assistant.ObjectSnappingBehaviour);
            }
        }


        private void RemoveObjectSnappingReference(ComponentScript component)
        {
            if (_objectSnappingReference.ContainsKey(component.AssemblyID))
            {
                _objectSnappingReference.Remove(component.AssemblyID);
            }
        }


        /// <summary>
        /// Does nothing unless ObjectGrasped detached the component. SetParent with true keeps the
        /// world pose. If the preview is snapping, the component goes to the pose from
        /// GetOriginTransformation. Otherwise its current pose is cached and reapplied for this one
        /// ID. Without a preview controller, every graspable ID gets its cached origin pose.
        /// </summary>
        public void ReparentObject(ComponentScript component)
        {
            if (!_originParents.ContainsKey(component.AssemblyID))
                return;

            component.transform.SetParent(_originParents[component.AssemblyID], true);

            if (_previewController != null)
            {
                Dictionary<int, TransformContainer> transformation =
                    new Dictionary<int, TransformContainer>();
                var previewContainer = _previewController.GetPreviewContainer(component.AssemblyID);

                if (previewContainer != null && previewContainer.IsSnapping)
                {
                    transformation.Add(component.AssemblyID,
                        ComponentUtility.Instance.GetOriginTransformation(component));
                }
                else
                {
                    CacheTransformation(component);
                    transformation.Add(component.AssemblyID,
                        _originTransformations[component.AssemblyID]);
                }

                TransformMechanic.Transform(new List<int>() { component.AssemblyID }, transformation);
            }
            else
            {
                TransformMechanic.Transform(GraspableManager.Instance.GetGraspableIDs().ToList(),
                    _originTransformations);
            }

            // Removing the entry lets the next grasp record the parent again.
            _originParents.Remove(component.AssemblyID);
        }

        #endregion


        #region remove reference

        protected void RemoveBehaviour(ComponentScript component)
        {
            // Teardown goes through the collider manager: one callback removes the assistant and
            // the other resets the layer.
            Action onSetKinematic = () => { RemoveComponentAssistant(component); };

            Action onNonUse = () => { ComponentUtility.Instance.ResetLayer(component); };

            ColliderManager.Instance.RemoveRigidbody(component, onSetKinematic, onNonUse);
        }

        /// <summary>
        /// Forgets the stored parent and the snapping reference, so a later selection of this
        /// component starts without leftover state.
        /// </summary>
        private void RemoveComponentAssistant(ComponentScript component)
        {
            ComponentUtility.Instance.RemoveComponentAssistant(component);

            _originParents.Remove(component.AssemblyID);

            RemoveObjectSnappingReference(component);

            if (_previewController != null)
            {
                _previewController.UpdatePreview();
            }
        }

        #endregion


        #region grasping

        private void ObjectGrasped(ComponentScript grasped)
        {
            Debug.Log("ObjectGrasped = " + grasped.name);
            //only graspable component will be added
            if (!GraspableManager.Instance.IsGraspable(grasped))
            {
                RemoveBehaviour(grasped);
                return;
            }

            // Keeps the first recorded parent. A second grasp of the same object before release
            // would otherwise store null, because the object is parentless by then.
            if (!_originParents.ContainsKey(grasped.AssemblyID))
            {
                _originParents.Add(grasped.AssemblyID, grasped.transform.parent);
            }

            //cache network movement
            NetworkUserManager.Instance.LocalUser.GraspableMovement.CreateObservation(grasped);

            //temporarily detach the object from its parent
            grasped.transform.SetParent(null, true);

            // Example: grasp A and slot one holds A; grasp B and slot two holds B. Grasping A
            // again, or a third object, leaves both slots unchanged.
            if (_graspedOne == null)
            {
                _graspedOne = grasped;
            }
            else if (_graspedTwo == null && grasped != _graspedOne)
            {
                _graspedTwo = grasped;
            }

            // True only while exactly one object is held, so suspension of remote selection starts
            // on the first grasp.
            if (_graspedOne != null && _graspedTwo == null)
            {
                RemoteSelection.Instance.BeginSuspension(this);
            }

            GraspableManager.Instance.ObjectGrasped(grasped);
            OnMovementBegin();
            OnObjectGrasped(grasped);
            // The hand side comes from the grasping controller of the component's assistant.
            var isLeft = GetComponentController(grasped).isLeft;
            GraspableManager.Instance.OnGraspableComponent(grasped, isLeft);
        }

        private InteractionController GetComponentController(ComponentScript component)
        {
            if (component.TryGetComponent(out BehaviourComponentAssistant assistant))
            {
                return assistant.InteractionBehaviour.graspingController;
            }

            return null;
        }

        /// <summary>
        /// Steps run in this order: restore parent and pose, end snapping, stop the local movement
        /// observation, then update the slots and raise events.
        /// </summary>
        private void ObjectReleased(ComponentScript released)
        {
            ReparentObject(released);

            SnappingBehaviourReleasedGrab(released);

            NetworkUserManager.Instance.LocalUser.GraspableMovement.DeleteObservation(released, true);

            Debug.Log("ObjectReleased = " + released.name);
            // Example: hold A, then B. Releasing A moves B into slot one, and releasing B empties
            // it and ends the suspension. Any release of an object other than slot one clears slot
            // two.
            if (_graspedOne == released)
            {
                if (_graspedTwo != null)
                {
                    _graspedOne = _graspedTwo;
                    _graspedTwo = null;
                }
                else
                {
                    _graspedOne = null;
                }
            }
            else
            {
                _graspedTwo = null;
            }

            if (_graspedOne == null)
            {
                RemoteSelection.Instance.EndSuspension(this);
            }

            GraspableManager.Instance.ObjectReleased(released);
            OnMovementEnd();
            OnObjectReleased(released);
            GraspableManager.Instance.OnObjectReleased(released);
        }


        private void SnappingBehaviourReleasedGrab(ComponentScript released)
        {
            // TryGetValue leaves behaviour null when there is no entry, so components without a
            // snapping reference are skipped.
            _objectSnappingReference.TryGetValue(released.AssemblyID, out ObjectSnappingBehaviour behaviour);
            if (behaviour != null)
            {
                behaviour.GrabReleased();
            }
        }

        #endregion


        #region cache

        /// <summary>
        /// Adds or replaces, so the entry always holds the most recent pose.
        /// </summary>
        protected void CacheTransformation(ComponentScript component)
        {
            if (!_originTransformations.ContainsKey(component.AssemblyID))
            {
                _originTransformations.Add(component.AssemblyID, ComponentUtility.Instance.GetTransformation(component));
            }
            else
            {
                _originTransformations[component.AssemblyID] = ComponentUtility.Instance.GetTransformation(component);
            }
        }

        #endregion


        #region utility

        /// <summary>
        /// Example: only RightHand gives count 1 and returns Left; only LeftHand returns Right;
        /// both hands return None; no hand flag returns Both.
        /// </summary>
        private IgnoreHoverMode IgnoreHoverControllers()
        {
            PointerType pointerType = RemoteSelection.Instance.ActivePointerType;
            int handCount = 0;
            if (pointerType.HasFlag(PointerType.LeftHand))
                handCount++;
            if (pointerType.HasFlag(PointerType.RightHand))
                handCount++;

            switch (handCount)
            {
                case 1:
                    // Tests exact equality, so with one hand counted, any value other than plain
                    // RightHand returns Right.
                    if (pointerType == PointerType.RightHand)
                        return IgnoreHoverMode.Left;
                    else
                        return IgnoreHoverMode.Right;
                case 2:
                    return IgnoreHoverMode.None;
                default: 
                    return IgnoreHoverMode.Both;
            }
        }

        #endregion
    }
}
