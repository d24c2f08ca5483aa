/*
 * Performs and reverses the reset of color annotations for ResetColorCommand, sharing one cache of
 * per-component colors between the two directions. SetOriginalColor first caches the annotation of
 * every component under each selected component. It then either recolors the selection with the
 * nearest annotated ancestor's color, or, when no ancestor is annotated, strips every annotation
 * below the selection and restores each MeshScript's OriginalMaterials. SetComponentChanges
 * replays the cache with one single-target ColorAnnotationCommand per cached component, so it must
 * follow SetOriginalColor on the same instance.
 */
using System.Collections.Generic;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using UnityEngine;

namespace MellaRix.Tools
{
    public class ColorCommandBehavior
    {
        /// <summary>
        /// Entries are created only for annotated components, so HasColorAnnotation is true in
        /// every cached entry.
        /// </summary>
        protected struct ComponentChanges
        {
            public bool HasColorAnnotation;
            public Color Color;
        }
        
        /// <summary>
        /// Rebuilt on each SetOriginalColor call and null before the first one.
        /// </summary>
        private Dictionary<ComponentScript, ComponentChanges> _componentChanges;
        
        public bool SetOriginalColor(List<int> _selectedObjectsID)
        {
            _componentChanges = new Dictionary<ComponentScript, ComponentChanges>(); 
            
            foreach (int id in _selectedObjectsID)
            {
                if (UnityObjectManager.Instance.TryGetByID(id, out ComponentScript componentScript))
                {
                    CacheAllChildAnnotations(componentScript);
                    SetOriginalColorAnnotations(componentScript);
                }
            }
            // Returns true only if some annotation was cached. An unannotated selection reports
            // false even when its original materials were restored.
            return _componentChanges.Count > 0;
        }

        public bool SetComponentChanges(List<int> _selectedObjectsID)
        {
            // Returns true for any non-empty ID list, whether or not anything was replayed.
            if (_selectedObjectsID.Count > 0)
            {
                foreach (int id in _selectedObjectsID)
                {
                    if (UnityObjectManager.Instance.TryGetByID(id, out ComponentScript componentScript))
                    {
                        // Each replayed command strips the annotations below its target. A parent
                        // replayed after one of its children would wipe that child's restored
                        // annotation, so the visiting order matters.
                        foreach (var childComponentScript in componentScript.GetComponentsInChildren<ComponentScript>(true))
                        {
                            SetComponentChangesColorAnnotations(childComponentScript);
                        }
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Does nothing when no ancestor carries an annotation. Otherwise it repaints the component
        /// with the ancestor's color and drops the component's own annotation.
        /// </summary>
        public void SetParentColorAnnotations(ComponentScript componentScript)
        {
            bool hasParentColorAnnotation = false;
            int[] parentColorAnnotation = null;
            FindParentColorAnnotation(componentScript, ref hasParentColorAnnotation, ref parentColorAnnotation);
            
            if(!hasParentColorAnnotation)
                return;
            ApplyParentColorAnnotation(componentScript, hasParentColorAnnotation, parentColorAnnotation);
            // The command stored the ancestor's color as this component's annotation. Removing it
            // leaves the color shown but not stored on the component.
            componentScript.RemoveColorAnnotation();
        }

        private void CacheAllChildAnnotations(ComponentScript selectedComponent)
        {
            // Includes selectedComponent itself, so its own annotation is cached too.
            ComponentScript[] child = selectedComponent.GetComponentsInChildren<ComponentScript>(true);
            for (int i = 0; i < child.Length; i++)
            {
                if (child[i].HasColorAnnotation())
                {
                    var componentChanges = CreateComponentChanges(child[i]);
                    AddComponentChange(child[i], componentChanges);
                }
            }
        }
        
        private ComponentChanges CreateComponentChanges(ComponentScript component)
        {
            int[] colorAnnotation = component.GetColorAnnotation();
            return new ComponentChanges
            {
                HasColorAnnotation = true,
                Color = ConvertColor(colorAnnotation),
            };
        }
        
        private Color ConvertColor(int[] rgb)
        {
            return UnityConverter.ConvertColor(rgb, out _);
        }
        
        private void AddComponentChange(ComponentScript componentScript, ComponentChanges changes)
        {
            if (_componentChanges.ContainsKey(componentScript)==false)
            {
                _componentChanges.Add(componentScript, changes);
            }
        }

        /// <summary>
        /// With an annotated ancestor, the ColorAnnotationCommand already strips the annotations
        /// below the target. Without one, RestoreOriginalColors strips them and restores the
        /// materials instead.
        /// </summary>
        private void SetOriginalColorAnnotations(ComponentScript componentScript)
        {
            bool hasParentColorAnnotation = false;
            int[] parentColorAnnotation = null;
            FindParentColorAnnotation(componentScript, ref hasParentColorAnnotation, ref parentColorAnnotation);

            ApplyParentColorAnnotation(componentScript, hasParentColorAnnotation, parentColorAnnotation);
            componentScript.RemoveColorAnnotation();
            RestoreOriginalColors(componentScript, hasParentColorAnnotation);
        }
        
        /// <summary>
        /// Index 0 of the parent list is the component itself, so the loop starts at 1 and the
        /// nearest annotated ancestor wins. For Root(red) &gt; Sub(blue) &gt; Part, Part gets blue.
        /// </summary>
        private static void FindParentColorAnnotation(ComponentScript componentScript, ref bool hasParentColorAnnotation, ref int[] parentColorAnnotation )
        {
            ComponentScript[] parentComponents=componentScript.GetComponentsInParent<ComponentScript>(true);
            for (int i = 1; i < parentComponents.Length; i++)
            {
                ComponentScript parent = parentComponents[i];
                    if (parent.HasColorAnnotation())
                    {
                        parentColorAnnotation = parent.GetColorAnnotation();
                        hasParentColorAnnotation = true;
                        break;
                    }
            }
        }

        private void ApplyParentColorAnnotation(ComponentScript componentScript, bool hasParentColorAnnotation, int[] parentColorAnnotation)
        {
            if (hasParentColorAnnotation)
            {
                // The command is created and executed in place. Reversal goes through
                // _componentChanges, not through this command object.
                new ColorAnnotationCommand(new List<int> {componentScript.AssemblyID},ConvertColor(parentColorAnnotation)).Execute();
            }
        }
        
        private static void RestoreOriginalColors(ComponentScript componentScript, bool hasParentColorAnnotation)
        {
            if (!hasParentColorAnnotation)
            {
                RemoveColorAnnotations(componentScript);
                ApplyOriginalMaterials(componentScript);
            }
        }
        
        private static void RemoveColorAnnotations(ComponentScript componentScript)
        {
            ComponentScript[] children = componentScript.GetComponentsInChildren<ComponentScript>(true);
            for (int i = 0; i < children.Length; i++)
            {
                if (children[i].HasColorAnnotation())
                {
                    children[i].RemoveColorAnnotation();
                }
            }
        }
        
        private static void ApplyOriginalMaterials(ComponentScript componentScript)
        {
            MeshScript[] mesh = componentScript.GetComponentsInChildren<MeshScript>(true);
                                    
            for (int j = 0; j < mesh.Length; j++)
            {
                if (mesh[j].OriginalMaterials != null)
                {
                    // Restores by assigning sharedMaterials. Meshes with no OriginalMaterials keep
                    // whatever they currently show.
                    mesh[j].gameObject.GetComponent<MeshRenderer>().sharedMaterials = mesh[j].OriginalMaterials;
                }
            }
        }

        /// <summary>
        /// Components that are not in the cache are left untouched.
        /// </summary>
        private void SetComponentChangesColorAnnotations(ComponentScript componentScript)
        {
            if (_componentChanges.ContainsKey(componentScript))
            {
                ComponentChanges componentChanges = _componentChanges[componentScript];
                List<int> target = new List<int>() { componentScript.AssemblyID };
                if (componentChanges.HasColorAnnotation)
                {
                    new ColorAnnotationCommand(target, componentChanges.Color).Execute();
                }
            }
        }
    }
}
