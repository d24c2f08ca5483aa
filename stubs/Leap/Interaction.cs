// Stand-in for the Leap Motion Interaction Engine (Leap.Unity.Interaction; a device SDK, not
// rebuilt): the manager, controllers, hands and behaviours hold their state and raise their events
// when the code calls them; no hand is ever tracked, so nothing hovers or grasps by itself.
using System;
using System.Collections.Generic;
using Leap.Unity.Interaction.Internal;
using UnityEngine;

namespace Leap.Unity.Interaction.Internal
{
    /// <summary>Raised while a grasped object moves.</summary>
    public delegate void GraspedMovementEvent(Vector3 oldPosition, Quaternion oldRotation,
        Vector3 newPosition, Quaternion newRotation, List<InteractionController> graspingControllers);
}

namespace Leap.Unity.Interaction.PhysicsExtensions
{
    /// <summary>Placeholder of the physics extensions namespace (nothing of it is called).</summary>
    public static class PhysicsExtensionsPlaceholder
    {
    }
}

namespace Leap.Unity.Interaction
{
    /// <summary>Which hands may not hover an object.</summary>
    public enum IgnoreHoverMode
    {
        None,
        Left,
        Right,
        Both,
    }

    /// <summary>An object the interaction engine can hover and grasp.</summary>
    public interface IInteractionBehaviour
    {
        GameObject gameObject { get; }
    }

    /// <summary>Holds the controllers and interaction objects of the scene.</summary>
    public class InteractionManager : MonoBehaviour
    {
        private static InteractionManager _instance;
        private readonly HashSet<InteractionController> _controllers = new HashSet<InteractionController>();
        private readonly HashSet<IInteractionBehaviour> _objects = new HashSet<IInteractionBehaviour>();

        /// <summary>The manager of the scene (found on first use if not yet awake).</summary>
        public static InteractionManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<InteractionManager>();
                }
                return _instance;
            }
            set { _instance = value; }
        }

        public ReadonlyHashSet<InteractionController> interactionControllers => _controllers;

        public ReadonlyHashSet<IInteractionBehaviour> interactionObjects => _objects;

        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
        }

        public void RegisterInteractionController(InteractionController controller)
        {
            _controllers.Add(controller);
        }

        public void UnregisterInteractionController(InteractionController controller)
        {
            _controllers.Remove(controller);
        }

        public void RegisterInteractionBehaviour(IInteractionBehaviour behaviour)
        {
            _objects.Add(behaviour);
        }

        public void UnregisterInteractionBehaviour(IInteractionBehaviour behaviour)
        {
            _objects.Remove(behaviour);
        }
    }

    /// <summary>A collider of a hand or controller that touches objects.</summary>
    public class ContactBone : MonoBehaviour
    {
    }

    /// <summary>The parent object of a controller's contact bones.</summary>
    public class ContactBoneParent : MonoBehaviour
    {
        public InteractionController controller;
    }

    /// <summary>A hand or controller that hovers, touches and grasps objects.</summary>
    public abstract class InteractionController : MonoBehaviour
    {
        /// <summary>Raised when this controller starts grasping.</summary>
        public Action OnGraspBegin = () => { };

        /// <summary>Raised when this controller stops grasping.</summary>
        public Action OnGraspEnd = () => { };

        public InteractionManager manager;

        /// <summary>The contact colliders; null until created (never here).</summary>
        public ContactBone[] contactBones;

        public virtual bool isLeft { get; set; }

        public bool isRight => !isLeft;

        /// <summary>False: no device tracks it.</summary>
        public virtual bool isTracked => false;

        public virtual Vector3 position => transform.position;

        public virtual Quaternion rotation => transform.rotation;

        public IInteractionBehaviour graspedObject { get; protected set; }

        public bool isGraspingObject => graspedObject != null;

        public IInteractionBehaviour primaryHoveredObject { get; protected set; }

        public float primaryHoverDistance { get; protected set; } = float.PositiveInfinity;

        protected virtual void OnEnable()
        {
            InteractionManager m = manager != null ? manager : InteractionManager.instance;
            if (m != null)
            {
                manager = m;
                m.RegisterInteractionController(this);
            }
        }

        protected virtual void OnDisable()
        {
            if (manager != null)
            {
                manager.UnregisterInteractionController(this);
            }
        }

        /// <summary>The point the controller grasps at.</summary>
        public virtual Vector3 GetGraspPoint()
        {
            return transform.position;
        }

        /// <summary>Releases the grasped object; false when nothing was grasped.</summary>
        public bool ReleaseGrasp()
        {
            if (graspedObject == null)
            {
                return false;
            }
            IInteractionBehaviour released = graspedObject;
            graspedObject = null;
            OnGraspEnd();
            if (released is InteractionBehaviour behaviour)
            {
                behaviour.ReleaseFromGrasp();
            }
            return true;
        }

        /// <summary>Stops soft contact with the object (there is none here).</summary>
        public void ForceDisableSoftContact(IInteractionBehaviour behaviour)
        {
        }
    }

    /// <summary>An interaction controller driven by a Leap hand.</summary>
    public class InteractionHand : InteractionController
    {
        private LeapProvider _leapProvider;

        /// <summary>The grab classifier in use.</summary>
        public HeuristicGrabClassifier grabClassifier { get; set; }

        /// <summary>The provider the hand reads from.</summary>
        public virtual LeapProvider leapProvider
        {
            get { return _leapProvider; }
            set { _leapProvider = value; }
        }
    }

    /// <summary>Decides from finger contacts when a hand grasps an object.</summary>
    public class HeuristicGrabClassifier
    {
        public HeuristicGrabClassifier(InteractionHand interactionHand,
            float fingerStickiness = 0F, float thumbStickiness = 0.04F, float maxCurl = 0.65F,
            float minCurl = -0.1F, float fingerRadius = 0.012F, float thumbRadius = 0.017F,
            float grabCooldown = 0.2F, float maxCurlVelocity = 0.0F, float grabbedMaxCurlVelocity = -0.025F,
            float maxGrabDistance = 0.05F, int layerMask = 0,
            QueryTriggerInteraction queryTriggers = QueryTriggerInteraction.UseGlobal, bool useControllerGrabbing = false)
        {
        }
    }

    /// <summary>An object that hands can hover and grasp.</summary>
    public class InteractionBehaviour : MonoBehaviour, IInteractionBehaviour
    {
        private readonly HashSet<InteractionController> _graspingControllers = new HashSet<InteractionController>();
        private readonly HashSet<InteractionHand> _graspingHands = new HashSet<InteractionHand>();
        private InteractionManager _manager;
        private Rigidbody _rigidbody;

        public Action OnGraspBegin = () => { };
        public Action OnGraspStay = () => { };
        public Action OnGraspEnd = () => { };
        public Action OnPrimaryHoverBegin = () => { };
        public Action OnPrimaryHoverEnd = () => { };
        public GraspedMovementEvent OnGraspedMovement = (a, b, c, d, e) => { };

        public bool allowMultiGrasp;
        public IgnoreHoverMode ignoreHoverMode = IgnoreHoverMode.None;
        public bool overrideInteractionLayer;
        public int interactionLayer;

        /// <summary>The manager (the scene's one unless set).</summary>
        public InteractionManager manager
        {
            get { return _manager != null ? _manager : InteractionManager.instance; }
            set { _manager = value; }
        }

        /// <summary>The Rigidbody of this object (looked up on first use).</summary>
        public Rigidbody rigidbody
        {
            get
            {
                if (_rigidbody == null)
                {
                    _rigidbody = GetComponent<Rigidbody>();
                }
                return _rigidbody;
            }
        }

        public bool isGrasped => _graspingControllers.Count > 0;

        public bool isPrimaryHovered { get; protected set; }

        public ReadonlyHashSet<InteractionController> graspingControllers => _graspingControllers;

        public ReadonlyHashSet<InteractionHand> graspingHands => _graspingHands;

        /// <summary>One of the grasping controllers, or null.</summary>
        public InteractionController graspingController
        {
            get
            {
                foreach (InteractionController c in _graspingControllers)
                {
                    return c;
                }
                return null;
            }
        }

        protected virtual void OnEnable()
        {
            InteractionManager m = manager;
            if (m != null)
            {
                m.RegisterInteractionBehaviour(this);
            }
        }

        protected virtual void OnDisable()
        {
            InteractionManager m = manager;
            if (m != null)
            {
                m.UnregisterInteractionBehaviour(this);
            }
        }

        /// <summary>Uses these colliders for interaction.</summary>
        public void RefreshInteractionColliders(List<Collider> colliders = null)
        {
        }

        /// <summary>Ends every grasp of this object; raises OnGraspEnd when it was grasped.</summary>
        public bool ReleaseFromGrasp()
        {
            if (_graspingControllers.Count == 0)
            {
                return false;
            }
            _graspingControllers.Clear();
            _graspingHands.Clear();
            OnGraspEnd();
            return true;
        }
    }

    /// <summary>A pressable button.</summary>
    public class InteractionButton : InteractionBehaviour
    {
        public Action OnPress = () => { };
    }

    /// <summary>A button that stays pressed until pressed again.</summary>
    public class InteractionToggle : InteractionButton
    {
        public Action OnToggle = () => { };
        public Action OnUntoggle = () => { };
    }

    /// <summary>A button that slides along its face.</summary>
    public class InteractionSlider : InteractionButton
    {
    }
}
