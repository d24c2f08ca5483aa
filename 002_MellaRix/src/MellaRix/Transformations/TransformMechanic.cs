using System;
using System.Collections.Generic;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Commands;
using MellaRix.Tools;
using UnityEngine;


namespace MellaRix.Transformations
{
    [Serializable]
    public abstract class TransformMechanic : ScriptableObject
    {
        public abstract void Transform(List<int> transformedObjects, Dictionary<int, TransformContainer> beforeMovementTransformations);

        protected virtual void ExecuteCommand(List<int> movedObjects, Dictionary<int, TransformContainer> beforeMovementTransformations)
        {
            var newCommand = PrepareCommand(movedObjects, beforeMovementTransformations);
            
            Singleton<ICommandManager>.Instance.ExecuteCommand(newCommand);
        }

        /// <summary>
        /// Returns the MovementCommand that is produced by this mechanic.
        /// The line between command and mechanic is a little blurry here and worth keeping in mind while refactoring.
        /// </summary>
        /// <param name="transformedObjects"></param>
        /// <param name="beforeMovementTransformations"></param>
        /// <returns>Returns the MovementCommand produced by the transform</returns>
        protected virtual MovementCommand PrepareCommand(List<int> transformedObjects, Dictionary<int, TransformContainer> beforeMovementTransformations)
        {
            // The objects must already be at their new transforms, because the new values are read
            // from the scene.
            CollectMovements(transformedObjects, out var oldTransforms, out var newTransforms, beforeMovementTransformations);
            
            return new MovementCommand(transformedObjects, oldTransforms, newTransforms);
        }

        /// <summary>
        /// Collects the difference of object translations.
        /// Overwrite to add special cases like offsets.
        /// The current transformations need to to be set before this method is executed.
        /// </summary>
        /// <param name="transformedObjects"></param>
        /// <param name="oldTransforms"></param>
        /// <param name="newTransforms"></param>
        /// <param name="beforeMovementTransformations"></param>
        protected virtual void CollectMovements(List<int> transformedObjects, out List<TransformContainer> oldTransforms,
            out List<TransformContainer> newTransforms, Dictionary<int, TransformContainer> beforeMovementTransformations)
        {
            oldTransforms = new List<TransformContainer>();
            newTransforms = new List<TransformContainer>();
            
            for (var i = 0; i < transformedObjects.Count; i++)
            {
                // Every moved object must have had a transform recorded before the move.
                if (!beforeMovementTransformations.ContainsKey(transformedObjects[i]))
                {
                    throw new Exception("Transformation not changed");                }
                oldTransforms.Add(beforeMovementTransformations[transformedObjects[i]]);
                
                // Get the new Transformation of the transformed Object at an index to know what to move the object to.
                Transform obj = Singleton<UnityObjectManager>.Instance.GetByID(transformedObjects[i]);

                // A missing object keeps its recorded transform so the old and new lists stay
                // aligned.
                if (obj == null)
                {
                    newTransforms.Add(beforeMovementTransformations[transformedObjects[i]]);
                    continue;
                }
                
                var component = obj.GetComponentScript();
                // The new transform is stored in local space, matching the transforms recorded
                // before the move.
                newTransforms.Add(component.transform.ToTransformContainer());
            }
        }
    }
}
