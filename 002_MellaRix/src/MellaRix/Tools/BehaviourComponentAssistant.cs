/*
 * Adds hand-interaction components to a component's game object and removes them again.
 * InstantiateAssistant stores the component and mode, then runs four steps in order: it gets or
 * adds an InteractionBehaviour set up with the mode and layer, registers the colliders with
 * LayerManager, wires an InteractionBehaviourCollision and grasp handlers to the behaviour's
 * rigidbody, and adds an ObjectSnappingBehaviour. Each step relies on state left by the ones
 * before it. RemoveAssistant refreshes the layers, destroys what was added and then destroys the
 * assistant itself. Grasp events are passed on through public Action fields that start as empty
 * lambdas, so they can be invoked without a null check unless someone assigns null.
 */
using System;
using MellaRix.Collision;
using MellaRix.LayerManagement;
using MellaRix.ProcessDocumentation;
using MellaRix.Transformations;
using CAD2VR.UnityExport.ObjectScripts;
using JetBrains.Annotations;
using Leap.Unity.Interaction;
using UnityEngine;
using System.Linq;

namespace MellaRix.Tools
{
    public class BehaviourComponentAssistant : MonoBehaviour
    {
        public InteractionBehaviour InteractionBehaviour;
        public InteractionBehaviourCollision InteractionBehaviourCollision;
        public LeapHandlingObject LeapHandlingObject;
        public ObjectSnappingBehaviour ObjectSnappingBehaviour;
        public Rigidbody Rigidbody;
        /// <summary>
        /// Every Add* method reads this field, so it has to be assigned before any of them runs.
        /// </summary>
        private ComponentScript _component;
        /// <summary>
        /// ComponentBehaviour compares this value with a requested mode to decide whether to reuse
        /// this assistant or rebuild it.
        /// </summary>
        public IgnoreHoverMode Mode;

        public void InstantiateAssistant(
            ComponentScript component,
            IgnoreHoverMode mode,
            int layer,
            [NotNull] TransformMechanic transformMechanic
        )
        {
            _component = component;
            Mode = mode;
            // AddBehaviourCollision needs the InteractionBehaviour that this call sets.
            // AddbjectSnappingBehaviour needs the collision component made by
            // AddBehaviourCollision, so these calls cannot be reordered.
            AddBehavior(mode, layer);
            AddLayer();
            AddBehaviourCollision();
            // If AddBehaviourCollision returned early, InteractionBehaviourCollision is still null
            // here, and the snapping behaviour is given null as its IBCollision.
            AddbjectSnappingBehaviour(transformMechanic);
        }

        public void RemoveAssistant(ComponentScript component)
        {
            ResetLayer(component);
            // The interaction behaviour is destroyed before RemoveRigidbody runs. A destroyed
            // Unity object compares equal to null, so RemoveRigidbody then destroys the rigidbody
            // as well. If RemoveInteractionBehaviour returned early, the behaviour survives and
            // the rigidbody only stops detecting collisions.
            RemoveInteractionBehaviour();
            RemoveRigidbody();
            RemoveLeapHandlingObject();
            RemoveInteractionBehaviourCollision();
            RemoveObjectSnappingBehaviour();
            // Removes this assistant at once, so callers must not use the instance after this
            // call.
            DestroyImmediate(this);
        }

        /// <summary>
        ///     Refreshes the layers of the component, its renderers and its colliders
        /// </summary>
        /// <param name="component"></param>
        public void ResetLayer(ComponentScript component)
        {
            // The component's own object, each mesh renderer's object and each collider's object
            // are refreshed in turn. An object that holds both a renderer and a collider is
            // refreshed twice.
            LayerManager.Instance.RefreshLayer(component.gameObject);

            for (int i = 0; i < component.MeshRenderers.Count; i++)
            {
                LayerManager.Instance.RefreshLayer(component.MeshRenderers[i].gameObject);
            }

            foreach (var c in component.Colliders)
            {
                LayerManager.Instance.RefreshLayer(c.gameObject);
            }
        }

        private void RemoveRigidbody()
        {
            if (Rigidbody != null)
            {
                // Collisions are turned off even when the rigidbody is kept below because an
                // InteractionBehaviour still exists.
                Rigidbody.detectCollisions = false;
            }

            if (Rigidbody != null && InteractionBehaviour == null)
            {
                DestroyImmediate(Rigidbody);
            }
        }

        private void RemoveObjectSnappingBehaviour()
        {
            if (ObjectSnappingBehaviour != null)
            {
                DestroyImmediate(ObjectSnappingBehaviour);
            }
        }

        protected void RemoveInteractionBehaviourCollision()
        {
            if (InteractionBehaviourCollision != null)
            {
                DestroyImmediate(InteractionBehaviourCollision);
            }
        }

        protected void RemoveLeapHandlingObject()
        {
            if (LeapHandlingObject != null)
            {
                DestroyImmediate(LeapHandlingObject);
            }
        }

        protected void RemoveInteractionBehaviour()
        {
            // Without a manager no controllers can be notified, so the behaviour is left in place
            // and is not destroyed.
            if (InteractionBehaviour == null || InteractionBehaviour.manager == null)
            {
                return;
            }

            // Each controller that has contact bones is told to drop soft contact with this
            // behaviour before the behaviour is destroyed. Controllers with null contactBones are
            // skipped.
            foreach (var c in InteractionBehaviour.manager.interactionControllers)
            {
                if (c.contactBones == null)
                {
                    continue;
                }

                c.ForceDisableSoftContact(InteractionBehaviour);
            }

            DestroyImmediate(InteractionBehaviour);
        }

        private void AddbjectSnappingBehaviour(TransformMechanic transformMechanic)
        {
            // The as cast gives null when the mechanic is not a SnapToOrigin. The snapping
            // behaviour then gets a null SnapToOrigin.
            var snapToOrigin = transformMechanic as SnapToOrigin;

            // A snapping behaviour that already exists is left unconfigured, and the
            // ObjectSnappingBehaviour field is not set to it. RemoveObjectSnappingBehaviour
            // therefore leaves that existing one in place.
            if (_component.gameObject.GetComponent<ObjectSnappingBehaviour>() == null)
            {
                ObjectSnappingBehaviour = _component.gameObject.AddComponent<ObjectSnappingBehaviour>();
                ObjectSnappingBehaviour.SnapToOrigin = snapToOrigin;
                ObjectSnappingBehaviour.IBCollision = InteractionBehaviourCollision;
            }
        }

        private void AddBehaviourCollision()
        {
            // An early return here skips the collision component, the grasp handlers and
            // LeapHandlingObject, and it leaves the Rigidbody field unset.
            if (InteractionBehaviour == null)
            {
                CCLogger.LogError("InteractionBehaviour not found in component.");
                return;
            }

            if (InteractionBehaviour.rigidbody == null)
            {
                CCLogger.LogError("Rigidbody not found in component.");
                return;
            }

            InteractionBehaviourCollision = _component.gameObject.GetComponent<InteractionBehaviourCollision>();
            if (InteractionBehaviourCollision == null)
            {
                InteractionBehaviourCollision = _component.gameObject.AddComponent<InteractionBehaviourCollision>();
            }

            // The handlers are removed before being added, so wiring the same behaviour twice
            // keeps one handler per grasp event.
            InteractionBehaviour.OnGraspBegin -= HandleGraspBegin;
            InteractionBehaviour.OnGraspBegin += HandleGraspBegin;
            InteractionBehaviour.OnGraspEnd -= HandleGraspEnd;
            InteractionBehaviour.OnGraspEnd += HandleGraspEnd;
            InteractionBehaviour.OnGraspStay -= HandleGraspStay;
            InteractionBehaviour.OnGraspStay += HandleGraspStay;
            // A kinematic body without gravity is not moved by physics forces. It moves only when
            // code sets its pose.
            InteractionBehaviour.rigidbody.isKinematic = true;
            InteractionBehaviour.rigidbody.useGravity = false;
            // The component, this assistant and the collision component all share this one
            // rigidbody.
            _component.Rigidbody = InteractionBehaviour.rigidbody;
            Rigidbody = InteractionBehaviour.rigidbody;
            InteractionBehaviourCollision.Initialize(InteractionBehaviour, _component.Rigidbody, _component);

            // As with the snapping behaviour, the field is set only when this call adds the
            // component, so a LeapHandlingObject that was already there survives RemoveAssistant.
            if (_component.gameObject.GetComponent<LeapHandlingObject>() == null)
            {
                LeapHandlingObject = _component.gameObject.AddComponent<LeapHandlingObject>();
            }
        }

        /// <summary>
        /// The three handlers turn the parameterless grasp events into
        /// Action&lt;ComponentScript&gt; calls that carry the stored component.
        /// </summary>
        private void HandleGraspBegin()
        {
            OnGraspBegin(_component);
        }

        private void HandleGraspEnd()
        {
            OnGraspEnd(_component);
        }

        private void HandleGraspStay()
        {
            OnGraspStay(_component);
        }

        private void AddLayer()
        {
            // Only the collider objects are registered here. ResetLayer also refreshes the
            // component object and its renderer objects.
            foreach (var c in _component.Colliders)
            {
                LayerManager.Instance.AddObject(c.gameObject);
            }
        }

        private void AddBehavior(IgnoreHoverMode mode, int layer)
        {
            InteractionBehaviour = _component.gameObject.GetComponent<InteractionBehaviour>();
            if (InteractionBehaviour == null)
            {
                InteractionBehaviour = _component.gameObject.AddComponent<InteractionBehaviour>();
            }

            InteractionBehaviour.allowMultiGrasp = true;
            InteractionBehaviour.ignoreHoverMode = mode;
            InteractionBehaviour.overrideInteractionLayer = true;
            InteractionBehaviour.interactionLayer = layer;

            // The behaviour's interaction colliders are replaced with the component's collider
            // list, so hover and grasp use exactly these colliders.
            InteractionBehaviour.RefreshInteractionColliders(_component.Colliders.ToList());
        }

        /// <summary>
        /// These fields are public and can be replaced from outside. The grasp handlers read them
        /// each time an event fires, so a replacement made after setup still takes effect.
        /// </summary>
        public Action<ComponentScript> OnGraspBegin = _ => { };
        public Action<ComponentScript> OnGraspStay = _ => { };
        public Action<InteractionController> OnControllerGrasp = _ => { };
        public Action<InteractionController> OnControllerRelease = _ => { };

        public Action<ComponentScript> OnGraspEnd = _ => { };
    }
}
