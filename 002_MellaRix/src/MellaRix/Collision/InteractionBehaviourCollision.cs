/*
 * Switches a grasped interaction object's rigidbody between kinematic and dynamic physics.
 * Grasping begins in kinematic "soft contact" mode and records the grasp point in the object's
 * local space. Each fixed step, if no collider touched the object and the dead time has passed,
 * the body is made dynamic again. While grasped, it returns to kinematic once the hand drifts past
 * a size-based distance from that point. Initialize must run first, because it sets the references
 * every handler uses.
 */
using UnityEngine;
using System.Collections.Generic;
using Leap.Unity.Interaction;
using CAD2VR.UnityExport.ObjectScripts;
using Leap.Unity.Interaction.PhysicsExtensions;
using MellaRix.Configuration;
using Leap.Unity;
using static Leap.Unity.Interaction.Internal.GraspedMovementEvent;

namespace MellaRix.Collision
{
    public class InteractionBehaviourCollision : MonoBehaviour
    {       
        private float _maxPenetrationDistance = 0.1f;
        /// <summary>
        /// Filled by OnCollisionStay and emptied at the end of every FixedUpdate, so it only holds
        /// contacts from the latest physics step.
        /// </summary>
        private HashSet<Collider> _contacts = new HashSet<Collider>();
        private InteractionBehaviour _intObj;
        private Rigidbody _rigidBody;
        private Vector3 _initGraspPoint;
        private float _lastGraspTime;
        private const float DEAD_TIME = 0.2f;
        public HashSet<Collider> Contacts { get { return _contacts; } }
        public bool IsContacting { get; set; }
        public bool SoftContact { get; private set; }

        public void Initialize(InteractionBehaviour interactionBehaviour, Rigidbody rigidbody, ComponentScript component)
        {
            _intObj = interactionBehaviour;
            _rigidBody = rigidbody;

            _intObj.OnGraspBegin += OnGraspBegin;
            _intObj.OnGraspedMovement += OnGraspedMovement;

            // The largest bounds extent is mapped from 0..2 onto 0.1..0.4. For example, an extent
            // of 1 gives 0.25, and anything of 2 or more gives 0.4, because Lerp clamps.
            _maxPenetrationDistance = Map(component.Bounds.size.CompMax(), 0f, 2f, 0.1f, 0.4f);
            SetPhysicsLayers();

            ConfigManager.OnSettingsChanged += SetPhysicsLayers;
        }

        public void SetPhysicsLayers()
        {        
            // When collision is turned off in the settings, objects on these layers pass through
            // each other.
            UnityEngine.Physics.IgnoreLayerCollision(UnityEngine.LayerMask.NameToLayer("NoInteractionLayer"), UnityEngine.LayerMask.NameToLayer("CAD"), !ConfigManager.Instance.General.Physics.Collision);
            UnityEngine.Physics.IgnoreLayerCollision(UnityEngine.LayerMask.NameToLayer("NoInteractionLayer"), UnityEngine.LayerMask.NameToLayer("Isolate"), !ConfigManager.Instance.General.Physics.Collision);
        }
        
        private void OnGraspBegin()
        {
            _rigidBody.isKinematic = true;
            SoftContact = true;
            _lastGraspTime = UnityEngine.Time.fixedTime;

            if (_intObj.transform == null)
            {
                UnityEngine.Debug.Log("(_intObj.transform == null)");
                return;
            }
            if (_intObj.graspingController == null)
            {
                UnityEngine.Debug.Log("(_intObj.graspingController == null)");
                return;
            }
            // Stored in local space so that later readings measure the hand's drift relative to
            // the object, not world motion of the object itself.
            _initGraspPoint = _intObj.transform.InverseTransformPoint(_intObj.graspingController.GetGraspPoint());
        }

        private void OnGraspedMovement(UnityEngine.Vector3 presolvedPos, UnityEngine.Quaternion presolvedRot, UnityEngine.Vector3 solvedPos, UnityEngine.Quaternion solvedRot, List<InteractionController> graspingControllers)
        {
            var pointerPos = _intObj.transform.InverseTransformPoint(_intObj.graspingController.GetGraspPoint());
            var dist = UnityEngine.Vector3.Distance(_initGraspPoint, pointerPos);

            // Only acts in dynamic mode. Drift beyond the threshold means the hand has moved away
            // from the object, so it goes back to kinematic and the dead-time clock restarts.
            if (!SoftContact && dist > _maxPenetrationDistance)
            {
                _rigidBody.isKinematic = true;
                SoftContact = true;
                _lastGraspTime = UnityEngine.Time.fixedTime;
            }

            IsContacting = false;
        }

        private void OnCollisionStay(UnityEngine.Collision collision)
        {
            if (!_contacts.Contains(collision.collider))
            {
                _contacts.Add(collision.collider);
            }

            IsContacting = true;
        }

        private void OnDestroy()
        {
            ConfigManager.OnSettingsChanged -= SetPhysicsLayers;
            Dispose();
        }

        private void Dispose()
        {
            _intObj.OnGraspBegin -= OnGraspBegin;
            _intObj.OnGraspedMovement -= OnGraspedMovement;
            _contacts.Clear();
        }

        private void FixedUpdate()
        {
            // Becomes dynamic only when no contact was recorded, the object is still held, at
            // least 0.2 s have passed since the last switch to kinematic, and it is currently
            // kinematic.
            if (_contacts.Count <= 0 && _intObj.isGrasped && UnityEngine.Time.fixedTime - _lastGraspTime >= DEAD_TIME && SoftContact)
            {
                _rigidBody.isKinematic = false;

                // Zeroing both velocities keeps motion left over from kinematic mode from carrying
                // into dynamic mode.
                _rigidBody.angularVelocity = UnityEngine.Vector3.zero;
                _rigidBody.velocity = UnityEngine.Vector3.zero;
                SoftContact = false;
            }

            _contacts.Clear();
        }

        public float Map(float value, float valueMin, float valueMax, float resultMin, float resultMax)
        {
            // Equal bounds would divide by zero, so resultMin is returned instead.
            if(valueMin == valueMax)
            {
                return resultMin;
            }

            return UnityEngine.Mathf.Lerp(resultMin, resultMax, (value - valueMin) / (valueMax - valueMin));
        }
    }
}
