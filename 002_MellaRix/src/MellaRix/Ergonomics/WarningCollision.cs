/*
 * Detects when the user's hands or body touch collidable scene geometry and shows a warning effect
 * in front of the camera. On the master, InstantiateCollision attaches hand collision components
 * and a body capsule that follows the neck. Their start and end events set flags, and Update turns
 * those flags into a camera effect and a warning state sent to WarningMessage. A client that calls
 * only InstantiataClientEffect just keeps the warning positioned in front of its own camera. Layer
 * settings decide which scene layers the collision layer hits.
 */
using MellaRix.Ergonomics.Warning;
using MellaRix.Rendering;
using Leap.Unity;
using Leap.Unity.Interaction;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Ergonomics
{
    public class WarningCollision : MonoBehaviour
    {
        [SerializeField]
        private WarningMessage _warningMessage;
        private Transform _warningTransform;
        [SerializeField]
        private Transform _cameraEffect;
        private MeshRenderer _cameraEffectRenderer;
        private List<HandCollision> _handCollision;
        [SerializeField]
        private CapsuleCollider _bodyCollision;
        /// <summary>
        /// Floor height, used so the capsule reaches from just above the floor up to the neck.
        /// </summary>
        private float _floorOffset;
        private Transform _neck;
        private bool _isEffectHandActive;
        private bool _isEffectBodyActive;
        /// <summary>
        /// True from the first hand contact until every hand contact has ended. It guards against
        /// scheduling the delayed effect more than once.
        /// </summary>
        private bool _isColliderTrigger;
        /// <summary>
        /// Number of hand contacts currently open. It is needed because several hand controllers
        /// can each start and end their own contacts.
        /// </summary>
        private int _collisionCount;
        private bool _isMasterInstantiated;
        private bool _isClientInstantiated;

        /// <summary>
        /// Camera-space offset: 0.1 to the right and 0.4 backward. Combined with the camera's
        /// forward vector it places the message in front of the view.
        /// </summary>
        private Vector3 _warningOffset = new Vector3(0.1f, 0f, -0.4f);
        /// <summary>
        /// Delay in seconds before the effect renderer is switched on after a collision starts.
        /// </summary>
        private float _stageEffect = 1.2f;
        private List<int> _layers = new List<int>();

        /// <summary>
        /// Subscribes to layer changes and applies the current layer set once at start. The effect
        /// renderer starts hidden.
        /// </summary>
        private void Start()
        {
            CameraManager.Instance.OnVisibleLayersChanged += OnVisibleLayersChanged;
            OnVisibleLayersChanged();

            _cameraEffectRenderer = _cameraEffect.GetComponent<MeshRenderer>();
            _cameraEffectRenderer.enabled = false;
        }

        /// <summary>
        /// This function instantiate the collision component.
        /// The camera effect component attached to the main player camera.
        /// The hand and body collision.
        /// </summary>
        /// <param name="neck">Anchor point between head and the body</param>
        /// <param name="offset">The height of the floor</param>
        public void InstantiateCollision(Transform neck, float offset)
        {
            // The neck and floor offset must be set before building the body capsule, because
            // positioning it reads both.
            _neck = neck;
            _floorOffset = offset;

            InstantiateBodyCollision(0.15f);
            InstantiateHandCollision();
            InstantiataEffect();

            _cameraEffectRenderer = _cameraEffect.GetComponent<MeshRenderer>();

            // Activation comes last, so Update only starts positioning once all collision parts
            // and the effect exist.
            gameObject.SetActive(true);

            _isMasterInstantiated = true;
        }

        /// <summary>
        /// This function instantiate the collision component.
        /// The camera effect component attached to the main player camera.
        /// </summary>
        public void InstantiataClientEffect()
        {
            InstantiataEffect();

            gameObject.SetActive(true);

            _isClientInstantiated = true;
        }

        /// <summary>
        /// Reparents the warning message under the camera effect, so it moves with it.
        /// </summary>
        private void InstantiataEffect()
        {
            _warningTransform = _warningMessage.transform;
            _warningTransform.SetParent(_cameraEffect);
        }

        /// <summary>
        /// Adds one HandCollision to each interaction controller. Every controller reports to the
        /// same counter through the shared start and end handlers.
        /// </summary>
        private void InstantiateHandCollision()
        {
            _handCollision = new List<HandCollision>();

            foreach (var interactionHand in InteractionManager.instance.interactionControllers)
            {
                var handCollision = interactionHand.gameObject.AddComponent<HandCollision>();

                handCollision.CollisionHandStart.AddListener(CollisionHandStart);
                handCollision.CollisionHandEnd.AddListener(CollisionHandEnd);

                _handCollision.Add(handCollision);
            }
        }

        /// <summary>
        /// The capsule is positioned before the CollisionDetector is added, so it starts at the
        /// correct height.
        /// </summary>
        private void InstantiateBodyCollision(float radius = 0.15f)
        {
            _bodyCollision.radius = radius;
            _bodyCollision.gameObject.SetActive(true);
            UpdateBodyPosition();

            var collisionDetector = _bodyCollision.gameObject.AddComponent<CollisionDetector>();

            collisionDetector.CollisionDetectorStart.AddListener(CollisionBodyStart);
            collisionDetector.CollisionDetectorEnd.AddListener(CollisionBodyEnd);
        }

        /// <summary>
        /// Only the master updates the body capsule and evaluates collision state. A client just
        /// keeps the warning in front of its camera.
        /// </summary>
        protected void Update()
        {
            if (_isMasterInstantiated)
            {
                UpdateBodyPosition();
                UpdateEffect();
            }
            if (_isClientInstantiated)
            {
                UpdateEffectPosition();
            }
        }

        /// <summary>
        /// For example, with the neck at y = 1.50 and the floor at 0, the height is 1.49 and the
        /// centre is at y = 0.755.
        /// </summary>
        private void UpdateBodyPosition()
        {
            var bodyOffset = 0.01f;
            _bodyCollision.height = _neck.position.y - (_floorOffset + bodyOffset);

            // The centre sits at half the height plus the floor offset and bodyOffset, so the
            // capsule bottom stays at bodyOffset above the floor. Only yaw is copied so the
            // capsule stays upright when the head tilts.
            _bodyCollision.transform.SetPositionAndRotation(
                new Vector3(_neck.position.x, _bodyCollision.height / 2f + _floorOffset + bodyOffset, _neck.position.z),
                Quaternion.Euler(0f, _neck.rotation.eulerAngles.y, 0f));
        }

        /// <summary>
        /// Passes the combined hand and body state to WarningMessage each frame. On leaving the
        /// collision state, it hides the effect and sends IDLE only once, because it checks whether
        /// the effect was still active.
        /// </summary>
        private void UpdateEffect()
        {
            if (_isEffectHandActive || _isEffectBodyActive)
            {
                _cameraEffect.gameObject.SetActive(true);
                UpdateEffectPosition();

                if (_isEffectHandActive && _isEffectBodyActive)
                {
                    _warningMessage.WarningBodyCollision((int)State.HAND_AND_BODY);
                }
                else if (_isEffectHandActive)
                {
                    _warningMessage.WarningBodyCollision((int)State.HAND);
                }
                else
                {
                    _warningMessage.WarningBodyCollision((int)State.BODY);
                }
            }
            else
            {
                if (_cameraEffect.gameObject.activeSelf)
                {
                    _cameraEffect.gameObject.SetActive(false);
                    _warningMessage.WarningBodyCollision((int)State.IDLE);
                }
            }
        }

        /// <summary>
        /// The rotation turns the offset into camera space, and adding forward moves it one unit
        /// ahead. The net result is about 0.1 right and 0.6 forward of the camera, and LookAt then
        /// turns the message toward the camera.
        /// </summary>
        private void UpdateEffectPosition()
        {
            _cameraEffect.position = CameraManager.Instance.Active.transform.position;
            Vector3 offset = CameraManager.Instance.Active.transform.rotation * _warningOffset + CameraManager.Instance.Active.transform.forward;
            _warningTransform.position = CameraManager.Instance.Active.transform.position + offset;
            _warningTransform.LookAt(CameraManager.Instance.Active.transform, CameraManager.Instance.Active.transform.up);
        }

        /// <summary>
        /// Each contact is counted, but only the first one sets the hand flag and schedules the
        /// delayed effect.
        /// </summary>
        private void CollisionHandStart()
        {
            _collisionCount++;

            if (!_isColliderTrigger)
            {
                _isColliderTrigger = true;
                _isEffectHandActive = true;
                Invoke(nameof(StartLateEffect), _stageEffect);
            }
        }

        /// <summary>
        /// The count is clamped at zero, so unmatched end events cannot drive it negative. The
        /// renderer is hidden only if the body is not colliding as well.
        /// </summary>
        private void CollisionHandEnd()
        {
            _collisionCount--;

            if (_collisionCount <= 0)
            {
                _collisionCount = 0;
                if (_isColliderTrigger)
                {
                    _isEffectHandActive = false;
                    _isColliderTrigger = false;

                    if (!_isEffectBodyActive)
                    {
                        _cameraEffectRenderer.enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the hand path, this schedules a new delayed check on every body start event.
        /// </summary>
        private void CollisionBodyStart()
        {
            _isEffectBodyActive = true;
            Invoke(nameof(StartLateEffect), _stageEffect);
        }

        private void CollisionBodyEnd()
        {
            _isEffectBodyActive = false;
            if (!_isEffectHandActive)
            {
                _cameraEffectRenderer.enabled = false;
            }
        }

        /// <summary>
        /// Checks the flags only when the delay expires. A collision that ended within the 1.2 s
        /// window therefore never shows the effect.
        /// </summary>
        protected void StartLateEffect()
        {
            if (_isColliderTrigger || _isEffectBodyActive)
            {
                if (!_cameraEffectRenderer.enabled)
                {
                    _cameraEffectRenderer.enabled = true;
                }
            }
        }

        /// <summary>
        /// Removes the hand components, hides the capsule and clears all collision state.
        /// Deactivating the object stops Update from running.
        /// </summary>
        public void Deactivate()
        {
            if (_handCollision != null)
            {
                foreach (var handCollision in _handCollision)
                {
                    handCollision.Destroy();
                }
            }

            if (_bodyCollision != null)
            {
                _bodyCollision.gameObject.SetActive(false);
            }

            _isEffectHandActive = false;
            _isEffectBodyActive = false;
            _isColliderTrigger = false;
            _collisionCount = 0;

            gameObject.SetActive(false);
        }

        /// <summary>
        /// Visible CAD layers, minus the three interaction-related layers, are set to collide with
        /// the CollisionCAD layer, and hidden CAD layers are set to ignore it. _layers is reused as
        /// the buffer for both passes.
        /// </summary>
        private void OnVisibleLayersChanged()
        {
            LayerMaskUtility.ToLayerList(
                LayerMaskUtility.Except(
                    CameraManager.Instance.VisibleCADLayers,
                    LayerMask.NameToLayer("Outlined"),
                    LayerMask.NameToLayer("InteractionLayer"),
                    LayerMask.NameToLayer("NoInteractionLayer")
                ),
                _layers
            );
            for (int i = 0; i < _layers.Count; i++)
            {
                Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CollisionCAD"), _layers[i], false);
            }

            LayerMaskUtility.ToLayerList(
                LayerMaskUtility.Except(
                    CameraManager.Instance.HiddenCADLayers,
                    LayerMask.NameToLayer("Outlined"),
                    LayerMask.NameToLayer("InteractionLayer"),
                    LayerMask.NameToLayer("NoInteractionLayer")
                ),
                _layers
            );
            for (int i = 0; i < _layers.Count; i++)
            {
                Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CollisionCAD"), _layers[i], true);
            }
        }
    }
}
