/*
 * Ends a move without any snapping. A movement command is issued only when at least one moved
 * object's local position or rotation differs from its recorded pre-move transform. Scale is not
 * compared, so a scale-only change produces no command. Objects that can no longer be found count
 * as unchanged.
 */
using System.Collections.Generic;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Tools;
using UnityEngine;

namespace MellaRix.Transformations
{
    [CreateAssetMenu(fileName = "Standard", menuName = "MellaRix/TransformMechanics/Standard", order = 1)]
    public class StandardTransformation : TransformMechanic
    {
        public override void Transform(List<int> transformedObjects, Dictionary<int, TransformContainer> beforeMovementTransformations)
        {
            if (HasChanges(transformedObjects, beforeMovementTransformations))
            {
                ExecuteCommand(transformedObjects, beforeMovementTransformations);
            }
        }

        private bool HasChanges(List<int> transformedObjects, Dictionary<int, TransformContainer> beforeMovementTransformations)
        {
            // The loop stops at the first changed object, so one change is enough to issue a
            // command for the whole list.
            for (int i = 0; i < transformedObjects.Count; i++)
            {
                if (!beforeMovementTransformations.ContainsKey(transformedObjects[i]))
                {
                    Debug.Log("transformedObjects[i] = " + transformedObjects[i]);
                }
                
                if (HasTransformChanged(transformedObjects[i], beforeMovementTransformations[transformedObjects[i]]))
                {
                    return true;
                }
            }
            return false;
        }

        private bool HasTransformChanged(int transformedObject, TransformContainer beforeMovementTransformation)
        {
            Transform unityObject = Singleton<UnityObjectManager>.Instance.GetByID(transformedObject);
            
            // An object the UnityObjectManager can no longer resolve counts as unchanged.
            if (unityObject == null)
            {
                return false;
            }

            var componentScript = unityObject.GetComponentScript();

            // The comparison is in parent-local space and uses Unity's tolerant equality on
            // vectors and quaternions.
            return componentScript.transform.localPosition != beforeMovementTransformation.position ||
                   componentScript.transform.localRotation != beforeMovementTransformation.rotation;
        }
    }
}
