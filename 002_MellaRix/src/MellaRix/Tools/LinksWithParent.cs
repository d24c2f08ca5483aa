/*
 * Keeps the MeshRenderers and Colliders lists of ancestor components in step with a component
 * being detached or attached. RemovingLinksWithParent fires the outline removal event and takes
 * the component out of the occlusion culling system. It then removes the component's renderers and
 * colliders from every ancestor ComponentScript with a different AssemblyID. AddLinksWithParent
 * registers the component with culling and adds them back.
 */
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Outline;
using MellaRix.Visibility;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MellaRix.Tools
{
    public class LinksWithParent : MonoBehaviour
    {
        public void RemovingLinksWithParent(ComponentScript component)
        {
            OutlineEffectsManager.Instance.OnRemoveOutlineEffects.Invoke(component);
            List<MeshRenderer> meshesToRemove = component.MeshRenderers;
            List<Collider> collidersToRemove = component.Colliders.ToList();

            OcclusionCullingManager.Instance.CullingSystem.RemoveComponentFromSystem(component);

            // GetComponentsInParent also returns the component itself, and the AssemblyID check
            // skips it along with any ancestor that shares its ID.
            foreach (ComponentScript parent in component.GetComponentsInParent<ComponentScript>(true))
            {
                if (parent.AssemblyID != component.AssemblyID)
                {
                    for (int i = 0; i < meshesToRemove.Count; i++)
                    {
                        if (parent.MeshRenderers.Contains(meshesToRemove[i]))
                        {
                            parent.MeshRenderers.Remove(meshesToRemove[i]);
                        }
                    }

                    for (int i = 0; i < collidersToRemove.Count; i++)
                    {
                        if (parent.Colliders.Contains(collidersToRemove[i]))
                        {
                            parent.Colliders.Remove(collidersToRemove[i]);
                        }
                    }
                }
            }
        }

        public void AddLinksWithParent(ComponentScript component)
        {
            List<MeshRenderer> meshesToAdd = component.MeshRenderers;
            List<Collider> collidersToAdd = component.Colliders.ToList();

            OcclusionCullingManager.Instance.CullingSystem.AddComponentFromSystem(component);

            foreach (ComponentScript parent in component.GetComponentsInParent<ComponentScript>(true))
            {
                if (parent.AssemblyID != component.AssemblyID)
                {
                    // Renderers are appended as they are, while colliders are added only when the
                    // ancestor doesn't already list them.
                    parent.MeshRenderers.AddRange(meshesToAdd);

                    foreach (Collider col in collidersToAdd)
                    {
                        if (!parent.Colliders.Contains(col))
                        {
                            parent.Colliders.Add(col);
                        }
                    }
                }
            }
        }
    }
}
