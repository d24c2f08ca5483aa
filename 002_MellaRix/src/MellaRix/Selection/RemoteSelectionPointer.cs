/*
 * Casts a thin sphere along a hand's pinch ray to find the CAD component under it, highlights that
 * component, and selects it when a new pinch begins. Update refreshes the ray, draws it using the
 * hit from the latest FixedUpdate, and then handles highlighting and selection. FixedUpdate casts
 * the stored ray, so the hit and the target can lag the drawn ray. Nothing runs until Activate
 * sets Active.
 */
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.ColliderGeneration;
using MellaRix.MaterialModification;
using MellaRix.Rendering;
using MellaRix.Selection;
using MellaRix.Utilities;
using MellaRix.VRInput;
using UnityEngine;


namespace MellaRix.Selection
{
    public class RemoteSelectionPointer : MonoBehaviour, IRemotePointer
    {
        private const float RAYCAST_MAX_DISTANCE = 500f; 
        private const float SPHERECAST_RADIUS = 0.02f;

        private RaycastHit _currentRaycastHit;
        private Ray _currentRay;
        private ComponentScript _currentTarget;
        private ComponentScript _highlightedComponent;
        private bool _isPinched;
        
        private IRaycastVisualizer _rayVisualizer;

        /// <summary>
        /// This is the visible CAD layers with the interaction and no-interaction layers removed,
        /// recomputed on every access.
        /// </summary>
        public LayerMask LayerMask => LayerMaskUtility.Except(Singleton<CameraManager>.Instance.VisibleCADLayers,
            LayerMask.NameToLayer("InteractionLayer"),
            LayerMask.NameToLayer("NoInteractionLayer"));

        public bool WithPointer { get; set; }

        public bool Active { get; private set; }

        public Chirality Chirality { get; set; } = Chirality.Right;
        
        private void Awake()
        {
            _rayVisualizer = GetComponent<IRaycastVisualizer>();
        }
        
        private void Update()
        {
            if (!Active)
            {
                return;
            }
                        
            _currentRay = Singleton<AnchorManager>.Instance.GetHand(Chirality).GetPinchRay();

            _rayVisualizer.UpdateRay(_currentRay, _currentRaycastHit);

            UpdateHighlighting();
            
            // IsPinchEnabled is checked first and short-circuits, so the pinch state in IsPinching
            // is only sampled on frames where the pinch collider is active.
            if (IsPinchEnabled() && IsPinching())
            { 
                Singleton<InteractiveSelection>.Instance.TriggerSelection(_currentTarget);
            }
        }

        private void FixedUpdate()
        {
            if (!Active)
            {
                return;
            }
            _currentRaycastHit = HandleRaycast(_currentRay);
        }
        
        /// <summary>
        /// This also sets _currentTarget as a side effect. On a miss, the returned hit is the
        /// default struct with distance 0, which the ray visualizer reads as no hit.
        /// </summary>
        private RaycastHit HandleRaycast(Ray ray)
        {
            if (Physics.SphereCast(ray, SPHERECAST_RADIUS, out RaycastHit raycastHit, RAYCAST_MAX_DISTANCE, LayerMask))
            {
                _currentTarget = Singleton<ColliderManager>.Instance.GetComponentScript(raycastHit.collider);
            }
            else
            {
                _currentTarget = null;
            }

            return raycastHit;
        }
        
        /// <summary>
        /// Rising-edge test: returns true only on the first sampled frame that reads pressed after
        /// a sample that read released.
        /// </summary>
        private bool IsPinching()
        {
            bool lastPinchEnabled = _isPinched;
            _isPinched = VRInputSystem.GetBool(Chirality == Chirality.Left ? VRInputType.LeftPinch : VRInputType.RightPinch);
            return _isPinched && !lastPinchEnabled;
        }

        private bool IsPinchEnabled()
        {
            return VRInputSystem.GetBool(Chirality == Chirality.Left ? VRInputType.LeftPinchColliderActive : VRInputType.RightPinchColliderActive);
        }
        
        public void Activate()
        {
            Active = true;
            _rayVisualizer.Show();
        }

        /// <summary>
        /// The target is cleared before UpdateHighlighting so that the current highlight is removed
        /// and no component stays highlighted after the pointer turns off.
        /// </summary>
        public void Deactivate()
        {
            Active = false;
            _currentTarget = null;
            UpdateHighlighting();
            _rayVisualizer.Hide();
            
        }
        
        /// <summary>
        /// Acts only when the target has changed: the old component's highlight is removed before
        /// the new one is added, and then the new target is remembered.
        /// </summary>
        private void UpdateHighlighting()
        {
            if(_highlightedComponent != _currentTarget)
            {
                if(_highlightedComponent != null)
                {
                    Singleton<MaterialManager>.Instance.RemoveInteractiveHighlighted(_highlightedComponent, this);
                }

                if(_currentTarget != null)
                {
                    Singleton<MaterialManager>.Instance.UpdateInteractiveHighlighted(_currentTarget, this, 0.2f);
                }
                
                _highlightedComponent = _currentTarget;
            }
        }
    }
}
