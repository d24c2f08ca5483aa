/*
 * Keeps a per-hand state record for the left and right hands and refreshes it every frame: whether
 * the hand is tracked, faces the camera, hovers UI, may select interactively, and is moving
 * steadily. Awake first finds the Leap InteractionHand controllers and then builds one velocity
 * estimator per hand from their starting pose; the estimators need the hands, so that order is
 * required. Update writes each flag in turn, and other code reads the records through GetHandState
 * or GetHand. Readiness for selection is taken from InteractiveSelection, and tracking comes from
 * UserManager.
 */
using System.Collections.Generic;
using MellaRix.Rendering;
using MellaRix.Selection;
using MellaRix.User;
using MellaRix.VRInput;
using Leap.Unity.Interaction;
using MellaRix.Utilities;
using Leap;
using Leap.Unity;
using UnityEngine;


namespace MellaRix.Selection
{
    public class HandStateScript : MonoBehaviour
    {
        public class HandState : StateBase
        {
            public InteractionHand InteractionHand;
        }

        /// <summary>
        /// Stability thresholds. They are compared directly against the squared velocity estimate,
        /// not against the speed.
        /// </summary>
        [SerializeField] private float _minVelocity = 0.01f;
        [SerializeField] private float _maxVelocity = 0.25f;
        /// <summary>
        /// Hover distance below which a hovered object on the UI interaction layer counts as
        /// hovering UI.
        /// </summary>
        [SerializeField] private float _uiHoverDistance = 0.125f;
        private List<Chirality> _chiralities = new List<Chirality>(2);
        private int _uiInteractionLayer;
        private int _uiNoInteractionLayer;
        /// <summary>
        /// The keys are fixed to Left and Right, so lookups for any other chirality return null in
        /// the public getters.
        /// </summary>
        private Dictionary<Chirality, HandState> _handStates = new Dictionary<Chirality, HandState>
        {
            { Chirality.Left, new HandState() },
            { Chirality.Right, new HandState() }
        };
        private Dictionary<Chirality, VelocityEstimator> _velocityEstimators = new Dictionary<Chirality, VelocityEstimator>();
        
        /// <summary>
        /// NameToLayer returns -1 for an undefined layer name, and then no object can match the
        /// layer tests in UpdateHoverState.
        /// </summary>
        private void Awake()
        {
            _chiralities.Add(Chirality.Left);
            _chiralities.Add(Chirality.Right);
            _uiInteractionLayer = LayerMask.NameToLayer("UIInteractionLayer");
            _uiNoInteractionLayer = LayerMask.NameToLayer("UINoInteractionLayer");
            
            InitializeInteractionHand();
            CreateVelocityEstimator();
        }
        
        /// <summary>
        /// Both InteractionHand entries must have been found. A missing controller leaves that
        /// entry null, and reading its position then throws.
        /// </summary>
        private void CreateVelocityEstimator()
        {
            InteractionHand left = _handStates[Chirality.Left].InteractionHand;
            InteractionHand right = _handStates[Chirality.Right].InteractionHand;
            _velocityEstimators[Chirality.Left] = new VelocityEstimator(this, left.position, left.rotation);
            _velocityEstimators[Chirality.Right] = new VelocityEstimator(this, right.position, right.rotation);

        }

        private void Update()
        {
            foreach (var chirality in _chiralities)
            {
                UpdateHandIsTracked(chirality);
                UpdateFacingCamera(chirality);
                UpdateHoverState(chirality);
                UpdateInteractiveSelecting(chirality);
                UpdateStability(chirality);
            }
        }

        public HandState GetHandState(Chirality chirality)
        {
            if( !_handStates.ContainsKey(chirality) )
            {
                return null;
            }

            return _handStates[chirality];
        }
    
        /// <summary>
        /// Assigns each InteractionHand to the left or right slot by its isLeft flag. Non-hand
        /// controllers are skipped, and a later hand of the same side overwrites an earlier one.
        /// </summary>
        private void InitializeInteractionHand()// Get the interactionController List 
        {
            var controllers = InteractionManager.instance.interactionControllers;
            foreach (var controller in controllers)
            {
                if ( controller is InteractionHand )
                {
                    if ( controller.isLeft )
                    {
                        _handStates[Chirality.Left].InteractionHand = controller as InteractionHand;
                    }
                    else
                    {
                        _handStates[Chirality.Right].InteractionHand = controller as InteractionHand;
                    }
                }
            }
        }
        
        public InteractionHand GetHand(Chirality chirality)
        {
            if (!_handStates.ContainsKey(chirality))
            {
                return null;
            }
            return _handStates[chirality].InteractionHand;
        }


        private void UpdateHandIsTracked(Chirality chirality)
        {
            _handStates[chirality].IsTracked = UserManager.Instance.IsHandTracked(chirality);
        }

        /// <summary>
        /// When there is no tracked-data provider or the input comes from XR controllers, the
        /// method returns without writing, so IsFacingCamera keeps its previous value.
        /// </summary>
        private void UpdateFacingCamera(Chirality chirality)
        {
            if (CurrentTrackedDataProvider.CurrentProvider == null || VRInputSystem.Instance.InputType == InputDeviceType.XRController)
            {
                return;
            }

            var hand = CurrentTrackedDataProvider.GetHand(chirality);
            const float facingAngle = 0.8f;
            var isHandFacingCamera = hand != null && LeapUtilities.IsFacing(hand, MainCamera<VRCamera>.Instance.Camera.transform, facingAngle);

            _handStates[chirality].IsFacingCamera = isHandFacingCamera;
        }

        private void UpdateInteractiveSelecting(Chirality chirality)
        {
            _handStates[chirality].IsInteractiveSelecting = InteractiveSelection.Instance.IsSelectionAllowed(chirality);
        }  
        /// <summary>
        /// IsHoveringUI is true when the primary hovered object is nearer than _uiHoverDistance and
        /// on the UI interaction layer, or when the grasped object is on the UI no-interaction
        /// layer. Otherwise it is false.
        /// </summary>
        private void UpdateHoverState(Chirality chirality)
        {   
            IInteractionBehaviour primaryHoverObject = _handStates[chirality].InteractionHand.primaryHoveredObject;
            IInteractionBehaviour graspedObject = _handStates[chirality].InteractionHand.graspedObject;
            float distance = _handStates[chirality].InteractionHand.primaryHoverDistance;
            var isHoveringUI =  distance < _uiHoverDistance && primaryHoverObject != null 
                                         && primaryHoverObject.gameObject.layer == _uiInteractionLayer;
            if (isHoveringUI ||
                graspedObject != null && graspedObject.gameObject.layer == _uiNoInteractionLayer)
            {
                _handStates[chirality].IsHoveringUI = true;  // Hover
            }
            else
            {
                _handStates[chirality].IsHoveringUI = false; // non-hover
            }
        }

        private void UpdateStability(Chirality chirality)
        {
            UpdateVelocity(chirality);
            CheckStability(chirality);
        }

        /// <summary>
        /// The hand position is converted into the camera's local space before it is fed to the
        /// estimator. The estimate therefore reflects motion relative to the head, not world
        /// motion.
        /// </summary>
        private void UpdateVelocity(Chirality chirality)
        {
            VelocityEstimator velocityEstimator = _velocityEstimators[chirality];
            InteractionHand interactionHand = _handStates[chirality].InteractionHand;
            Vector3 localPosition = MainCamera<VRCamera>.Instance.Camera.transform.InverseTransformPoint(interactionHand.position);
            velocityEstimator.UpdatePose(localPosition, interactionHand.rotation);
        }

        /// <summary>
        /// Stability uses hysteresis: below _minVelocity the hand becomes stable, above
        /// _maxVelocity it becomes unstable, and in between the previous value is kept. For
        /// example, a squared estimate of 0.1 with the defaults 0.01 and 0.25 leaves IsStable
        /// unchanged.
        /// </summary>
        private void CheckStability(Chirality chirality)
        {   // Left/Right
            var sqrMagnitude = _velocityEstimators[chirality].GetVelocityEstimate().sqrMagnitude;
            if (sqrMagnitude < _minVelocity)  // Velocity is less than minVelocity
            {
                _handStates[chirality].IsStable = true;
            }
            else if (sqrMagnitude > _maxVelocity)   // Velocity is greater than maxVelocity
            {
                _handStates[chirality].IsStable = false;
            }
        }
    }
}
