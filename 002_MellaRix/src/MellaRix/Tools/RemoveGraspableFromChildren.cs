/*
 * Deselects graspable objects tied to an assembly. RemoveGraspableChildren deselects every
 * graspable object that has, on itself or an active ancestor, a ComponentScript with the given
 * AssemblyID. RemoveChildIfGraspable deselects a single object by ID, only when it is graspable
 * and already cached as a Unity object.
 */
using CAD2VR;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Tools.Graspable;
using System.Collections.Generic;
using UnityEngine;

namespace MellaRix.Tools
{
    public class RemoveGraspableFromChildren : MonoBehaviour
    {
        public void RemoveGraspableChildren(int parentAssemblyID)
        {
            if (GraspableManager.Instance.Count == 0)
            {
                return;
            }

            // Matches are gathered into a separate list before any deselection, so the loop over
            // GraspableObjects finishes before DeselectGraspableObject runs.
            List<ComponentScript> components = new List<ComponentScript>();

            foreach (ComponentScript graspableObject in GraspableManager.Instance.GraspableObjects)
            {
                // Without includeInactive, only ComponentScripts on active objects, this one and
                // its ancestors, are checked.
                foreach (ComponentScript parent in graspableObject.GetComponentsInParent<ComponentScript>())
                {
                    if (parent.AssemblyID == parentAssemblyID)
                    {
                        components.Add(graspableObject);
                    }
                }
            }

            Debug.Log($"components.Count = {components.Count}");

            foreach (ComponentScript graspableObject in components)
            {
                GraspableManager.Instance.DeselectGraspableObject(graspableObject);
            }
        }

        public void RemoveChildIfGraspable(int childrenAssemblyID)
        {
            if (GraspableManager.Instance.IsGraspableID(childrenAssemblyID))
            {
                // Only cached objects are looked up. A missing or destroyed transform fails the
                // Unity null check and is skipped.
                if (UnityObjectManager.Instance.IsCached(childrenAssemblyID))
                {
                    Transform child = UnityObjectManager.Instance.GetByID(childrenAssemblyID);

                    if (child)
                    {
                        ComponentScript graspableChild = child.GetComponent<ComponentScript>();
                        GraspableManager.Instance.DeselectGraspableObject(graspableChild);
                    }
                }
            }
        }
    }
}
