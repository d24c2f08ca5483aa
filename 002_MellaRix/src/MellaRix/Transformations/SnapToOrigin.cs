/*
 * A transform mechanic that runs when a move ends. When exactly one object moved and the centre of
 * its bounds lies within _snapThreshold of its origin bounds centre, it places the object back at
 * its origin. The rotation becomes either the exact origin rotation or the current rotation
 * rounded to 90-degree steps relative to the origin. The scale is reset to the origin scale, and
 * the position is shifted so that the bounds centre lands on the origin bounds centre. The result
 * is written onto the transform before the before/after MovementCommand is built. Moves of several
 * objects are handed to StandardTransformation, and a snap plays a sound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Audio;
using MellaRix.Interaction;
using MellaRix.Tools;
using UnityEngine;


namespace MellaRix.Transformations
{
    [CreateAssetMenu(fileName = "SnapToOrigin", menuName = "MellaRix/TransformMechanics/SnapToOrigin",
        order = 2)]
    public class SnapToOrigin : TransformMechanic
    {
        [Tooltip(
            "The threshold in meters that determines how close an objects position to its origin(calculated as center of mass) needs to be, in order to snap to that position.")]
        [SerializeField]
        private float _snapThreshold = 0.05f;

        [Tooltip("Whether to do rotation snapping." +
                 "If false, objects will always snap to the exact origin rotation.")]
        [SerializeField]
        private bool _rotationSnapping = true;
        
        /// <summary>
        /// These three flags are written during CollectMovements and GetOriginSnappedTransform,
        /// then read in ExecuteCommand. They describe only the command that was just prepared.
        /// </summary>
        private bool _executeSnapping;
        private bool _didChangePosition;
        private bool _didChangeRotation;

        public override void Transform(List<int> transformedObjects, Dictionary<int, TransformContainer> beforeMovementTransformations)
        {
            // A count of 1 goes through the snapping path, 2 or more are moved without snapping,
            // and 0 only logs a warning.
            if (transformedObjects.Count == 1)
            {
                ExecuteCommand(transformedObjects, beforeMovementTransformations);
            }
            else if (transformedObjects.Count > 1)
            {
                // A fresh StandardTransformation is created for each call. It issues a command
                // only if some object's local position or rotation actually changed.
                ScriptableObject.CreateInstance<StandardTransformation>()
                    .Transform(transformedObjects, beforeMovementTransformations);
            }
            else
            {
                Debug.LogWarning("Trying to move 0 objects.");
            }
        }


        /// <summary>
        /// Tries execute the SnapToOrigin command.
        /// If the position and rotation exceed the threshold of change, the command gets instead executed as a standard move command.
        /// This is the case if the user deliberately moves the object, instead of allowing it to be snapped into place.
        /// </summary>
        /// <param name="transformedObjects"></param>
        /// <param name="beforeMovementTransformations"></param>
        protected override void ExecuteCommand(List<int> transformedObjects, Dictionary<int, TransformContainer> beforeMovementTransformations)
        {
            // PrepareCommand runs CollectMovements, which moves the object and sets the flags. The
            // flags are therefore read only after this line.
            var command = PrepareCommand(transformedObjects, beforeMovementTransformations);
            
            if (_executeSnapping)
            {
                Singleton<SoundEffectsManager>.Instance.PlaySnapSound();
            }
            
            // The command runs directly, bypassing ICommandManager, only when the object snapped
            // back to exactly its recorded pre-move transform. Every other case goes through the
            // manager.
            if (_executeSnapping && !_didChangePosition && !_didChangeRotation)
            {
                command.Execute();
            }
            else
            {
                Singleton<ICommandManager>.Instance.ExecuteCommand(command);    
            }
        }

        /// <summary>
        /// Collect the current and previous transforms without overwriting the current one.
        /// </summary>
        /// <param name="transformedObjects"></param>
        /// <param name="oldTransforms"></param>
        /// <param name="newTransforms"></param>
        /// <param name="beforeMovementTransformations"></param>
        protected override void CollectMovements(List<int> transformedObjects, out List<TransformContainer> oldTransforms,
            out List<TransformContainer> newTransforms, Dictionary<int, TransformContainer> beforeMovementTransformations)
        {
            oldTransforms = new List<TransformContainer>(transformedObjects.Count);
            newTransforms = new List<TransformContainer>(transformedObjects.Count);

            // The flags are reset on each call so that a previous snap does not leak into this
            // command.
            _executeSnapping = false;
            _didChangePosition = false;
            
            for (int i = 0; i < transformedObjects.Count; i++)
            {
                if (!beforeMovementTransformations.ContainsKey(transformedObjects[i]))
                {
                    // An object with no recorded pre-move transform aborts the whole collection,
                    // so no command is built.
                    throw new Exception("Transformation not changed");
                }
                TransformContainer newTransform;
                
                
                var obj = Singleton<UnityObjectManager>.Instance.GetByID(transformedObjects[i]);

                // A missing object keeps its recorded transform so the lists stay aligned with
                // transformedObjects.
                if (obj == null)
                {
                    oldTransforms.Add(beforeMovementTransformations[transformedObjects[i]]);
                    newTransforms.Add(beforeMovementTransformations[transformedObjects[i]]);
                    continue;
                }
                
                var component = obj.GetComponentScript();

                // The snap test compares the current bounds centre with the origin bounds centre,
                // not the pivot position.
                if (ShouldSnap(component))
                {
                    newTransform = GetOriginSnappedTransform(component);
                    
                    // newTransform is relative to the parent, so it is converted to world space
                    // through Parent before being applied. The scale is assigned as local scale.
                    component.gameObject.transform.SetPositionAndRotation(component.Parent.TransformPoint(newTransform.position), component.Parent.rotation*newTransform.rotation);
                    component.gameObject.transform.localScale = newTransform.scale;
                    
                    // The comparison is between the resulting local values and the recorded
                    // pre-move ones. Unity's == on Vector3 and Quaternion tolerates tiny float
                    // differences.
                    _didChangePosition = HasPositionChanged(component.gameObject.transform.localPosition,
                        beforeMovementTransformations[transformedObjects[i]].position);
                    _didChangeRotation = HasRotationChanged(component.gameObject.transform.localRotation,
                        beforeMovementTransformations[transformedObjects[i]].rotation);
                }
                else
                {
                    // Get the new Transformation of the transformed Object at an index to know what to move the object to.
                    newTransform = component.transform.ToTransformContainer();
                }

                oldTransforms.Add(beforeMovementTransformations[transformedObjects[i]]);
                newTransforms.Add(newTransform);
            }
        }

        /// <summary>
        /// First, the origin rotation is taken into world space through the parent. The current
        /// world rotation is then expressed relative to it, optionally rounded to 90 degrees, and
        /// reapplied on top of the origin rotation. Next, the bounds centre in local space is
        /// mapped through a TRS built from the current position, the new rotation and the lossy
        /// scale. This shows where the centre would sit after rotating about the pivot. Finally,
        /// the position is shifted by the gap to the origin bounds centre. For example, with an
        /// unchanged rotation and a centre 0.03 m to the right of the origin centre, the pivot
        /// moves 0.03 m left.
        /// </summary>
        public TransformContainer GetOriginSnappedTransform(ComponentScript component)
        {
            Vector3 originPos = component.GetOriginalTransformation().GetPosition();
            Quaternion internalOriginalRotation = component.GetOriginalTransformation().GetRotation();
            Quaternion origRotWorld = component.Parent.rotation * internalOriginalRotation;
            
            Vector3 currentPosition = component.gameObject.transform.position;
            Quaternion currentRotationWorld = component.gameObject.transform.rotation;
            
            Vector3 originScale = component.GetOriginalTransformation().GetScale();
            
            TransformContainer originSnappedTransform = new TransformContainer(originPos, internalOriginalRotation, originScale);
            
            // This flag is what makes ExecuteCommand play the snap sound.
            _executeSnapping = true;

            Quaternion currentRotationRelative = Quaternion.Inverse(origRotWorld) * currentRotationWorld;
            var rotationDifference =  _rotationSnapping ? currentRotationRelative.SnapRotation(90) : Quaternion.identity;
            
            // With _rotationSnapping off the difference is identity, so the world rotation equals
            // the origin rotation.
            currentRotationWorld = origRotWorld * rotationDifference;

            var currentCenterOfMassRotation =
                Matrix4x4.TRS(currentPosition, currentRotationWorld, component.transform.lossyScale);

            // The local bounds centre comes from the current transform. Mapping it with the new
            // rotation predicts where the centre ends up after the object turns.
            var centerOfMass = currentCenterOfMassRotation.MultiplyPoint(GetCenterOfBounds(component, Space.Self));

            currentPosition += component.GetBoundsCenterOrigin() - centerOfMass;

            // The result is returned relative to the parent, matching the local-space containers
            // that the base CollectMovements records.
            Vector3 newLocalPosition = component.Parent.InverseTransformPoint(currentPosition);
            Quaternion newLocalRotation = Quaternion.Inverse(component.Parent.rotation) * currentRotationWorld;

            return new TransformContainer(newLocalPosition, newLocalRotation, originScale);
        }

        /// <summary>
        /// Check if the position is close enough to the origin to snap.
        /// If the component exists, the centers of its current and original bounds are compared.
        /// Otherwise just the position of the pivot.
        /// </summary>
        /// <param name="transformedObject"></param>
        /// <returns></returns>
        private bool ShouldSnap(ComponentScript transformedObject)
        {
            Vector3 originPos = transformedObject.GetOriginalTransformation().GetPosition();

            if (transformedObject != null)
            {
                // Uses the current bounds centre together with the same strict threshold test as
                // WithinSnappingBoundRange.
                var boundCenter = transformedObject.Bounds.center;
                return WithinSnappingBoundRange(transformedObject, boundCenter);
            }
            else
            {
                if (Vector3.Distance(originPos, transformedObject.transform.localPosition) < _snapThreshold)
                {
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Checks whether the objects center of mass is within snapping range of its origins center of mass.
        /// </summary>
        /// <param name="transformedObject"></param>
        /// <returns></returns>
        public bool WithinSnappingRange(ComponentScript transformedObject, Vector3 centerOfMass)
        {
            // This is the same strict distance test, but it is measured against the origin centre
            // of mass instead of the bounds centre.
            Vector3 originCenterOfMass = transformedObject.gameObject.GetCenterOfMassOrigin();

            if (Vector3.Distance(originCenterOfMass, centerOfMass) < _snapThreshold)
            {
                return true;
            }
            return false;
        }
        
        public bool WithinSnappingBoundRange(ComponentScript transformedObject, Vector3 centerBound)
        {
            Vector3 originCenterBound = transformedObject.GetBoundsCenterOrigin();

            if (Vector3.Distance(originCenterBound, centerBound) < _snapThreshold)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unity's Vector3 == counts nearly equal vectors as equal, so float noise alone does not
        /// count as a change.
        /// </summary>
        private bool HasPositionChanged(Vector3 newPosition, Vector3 originalPosition)
        {
            return newPosition != originalPosition;
        }

        /// <summary>
        /// Unity's Quaternion == compares by dot product with a small tolerance, so near-identical
        /// rotations count as unchanged.
        /// </summary>
        private bool HasRotationChanged(Quaternion newRotation, Quaternion originalRotation)
        {
            return newRotation != originalRotation;
        }

        /// <summary>
        /// Center of Mass relative to the gameObjects pivot representetd by its Vector3 values applied by Parent Transform
        /// </summary>
        /// <param name="gameObject"></param>
        /// <returns>gameObject center of mass relative Parent Transformation</returns>
        private Vector3 GetCenterOfMass(GameObject gameObject, Space relativeTo = Space.World)
        {
            Rigidbody rigidbody = gameObject.GetComponent<Rigidbody>();
            
            // Without a Rigidbody the result is the zero vector, in either space.
            if (rigidbody != null)
            {
                return rigidbody.CenterOfMass(relativeTo);
            }
            
            return Vector3.zero;
        }
        
        private Vector3 GetCenterOfBounds(ComponentScript component, Space relativeTo = Space.World)
        {
            switch (relativeTo)
            {
                case Space.Self:
                    // For Space.Self the world bounds centre is turned into the component's local
                    // coordinates. This lets the caller re-project it under a different rotation.
                    return component.transform.InverseTransformPoint(component.Bounds.center);
                case Space.World:
                    return component.Bounds.center;
            }
            
            return Vector3.zero;
        }
    }
}
