/*
 * An undoable, protobuf-serializable command that paints every mesh under a set of target
 * components with one color and stores that color as the targets' color annotation. Execute
 * resolves each target ID, caches and strips the annotations already below it, and swaps each
 * MeshScript renderer's shared materials for a color material. The replaced materials and their
 * colors are kept in flat lists. Undo walks those lists in the same order to put materials and
 * colors back, removes the targets' annotations and restores the cached ones. With postImport set,
 * only each target's own annotation is cached, and Execute neither removes nor writes annotations.
 */
using System.Collections.Generic;
using CAD2VR.UnityExport;
using CAD2VR.UnityExport.ObjectScripts;
using ProtoBuf;
using UnityEngine;

namespace MellaRix.Tools
{
    [ProtoContract]
    public class ColorAnnotationCommand : Command
    {
        /// <summary>
        /// OverwriteList makes deserialization replace any existing list instead of appending to
        /// it.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        public List<int> Targets { get; set; }
        [ProtoMember(2)]
        public Color Color { get; set; }
        /// <summary>
        /// AllRenderers has one entry per renderer, while _initMaterial and AllColors have one
        /// entry per material slot, in renderer order. Undo depends on the three staying aligned.
        /// </summary>
        public List<Material> _initMaterial;

        public List<MeshRenderer> AllRenderers;
        public List<Color> AllColors;
        
        /// <summary>
        /// Maps each component to the annotation it had before Execute; Undo writes these
        /// annotations back.
        /// </summary>
        private Dictionary<ComponentScript, int[]> _colorDictionary;

        private bool _postImport;
        private List<ComponentScript> _hoverTargets;
        
        public ColorAnnotationCommand(){}
        public ColorAnnotationCommand(List<int> target, Color color, bool postImport = false)
        {
            Targets = target;
            Color = color;
            _postImport = postImport;
        }

        /// <summary>
        /// A null mesh requests the non-solid variant of the color material.
        /// </summary>
        Material SelectMaterial(MeshScript mesh)
        {
            return UnityObjectManager.Instance.MaterialSelector.SelectColorMaterial(Color, (mesh!= null && mesh.IsSolid));
        }
        
        public override bool Execute()
        {
            // Returns false without recording anything when there is no target.
            if (Targets.Count == 0)
                return false;

            AllRenderers = new List<MeshRenderer>();
            AllColors = new List<Color>();
            _initMaterial = new List<Material>();
            _colorDictionary = new Dictionary<ComponentScript, int[]>();
            // Makes a renderer that is reachable from two targets, or from a target nested inside
            // another, get recolored and recorded only once. Without it, Undo would record the
            // already-swapped color material as the initial one.
            var HashMap = new Dictionary<MeshRenderer,bool>(64);
            foreach (var id in Targets)
            {
                if (UnityObjectManager.Instance.TryGetByID(id, out ComponentScript cs))
                {
                    // The result includes cs itself at index 0, which is why the postImport branch
                    // and the annotation write use childrenComp[0].
                    var childrenComp = cs.GetComponentsInChildren<ComponentScript>(true);
                    if (!_postImport)
                    {
                        for (int i = 0; i < childrenComp.Length; i++)
                        {
                            if (childrenComp[i].HasColorAnnotation())
                            {
                                // ContainsKey keeps the first value recorded for a component when
                                // several targets reach it.
                                if (!_colorDictionary.ContainsKey(childrenComp[i]))
                                {
                                    _colorDictionary.Add(childrenComp[i], childrenComp[i].GetColorAnnotation());
                                }

                                childrenComp[i].RemoveColorAnnotation();
                            }
                        }
                    }
                    else
                    {   
                        if (childrenComp[0].HasColorAnnotation())
                        {
                            _colorDictionary.Add(childrenComp[0], childrenComp[0].GetColorAnnotation());
                        }
                    }

                    var renderers = cs.GetComponentsInChildren<MeshRenderer>(true);
                    for (int j = 0; j < renderers.Length; j++)
                    {
                        if(HashMap.ContainsKey(renderers[j]))
                                continue;
                        MeshScript mesh = renderers[j].GetComponent<MeshScript>();
                        // Renderers without a MeshScript are neither recolored nor recorded.
                        if (mesh == null)
                        {
                            continue;
                        }
                        HashMap.Add(renderers[j],true);
                        AllRenderers.Add(renderers[j]);
                        var material = SelectMaterial(mesh);

                        // Create a new materials array with the same length as the renderer's sharedMaterials
                        Material[] materials = new Material[renderers[j].sharedMaterials.Length];

                        // Set each element of the materials array to the selected material
                        for (int m = 0; m < renderers[j].sharedMaterials.Length; m++)
                        {
                            materials[m] = material;
                            _initMaterial.Add(renderers[j].sharedMaterials[m]);
                            AllColors.Add(renderers[j].sharedMaterials[m].color);
                            
                        }
                        // Assign the modified sharedMaterials array to the renderer
                        renderers[j].sharedMaterials = materials;

                    }

                    if (!_postImport)
                    {
                        // Channels are scaled to 0–255 and truncated. For example, Color(1, 0.5,
                        // 0, 1) becomes [255, 127, 0, 255], since 0.5 × 255 = 127.5 truncates to
                        // 127.
                        childrenComp[0].SetColorAnnotation(new[]
                        {
                            (int)(Color.r * 255), (int)(Color.g * 255), (int)(Color.b * 255), (int)(Color.a * 255)
                        });
                    }

                }
            }

            // Returns true even when none of the IDs resolved.
            return true;
        }

        public override bool Undo()
        {
            if (AllRenderers != null)
            {
                // k is a running index into the flat slot lists. This requires every renderer to
                // have the same slot count at Undo as at Execute.
                int k = 0;
                for (int i = 0; i < AllRenderers.Count; i++)
                {
                    // Create a new materials array with the same length as the renderer's sharedMaterials
                    Material[] materials = new Material[AllRenderers[i].sharedMaterials.Length];

                    // Restore the initial materials and their colors
                    for (int m = 0; m < AllRenderers[i].sharedMaterials.Length; m++)
                    {
                        materials[m] = _initMaterial[k];
                        // Writing the color onto a shared material affects every renderer that
                        // uses that material.
                        materials[m].color = AllColors[k];
                        k++;
                    }

                    AllRenderers[i].sharedMaterials = materials;
                    
                }

                // Each target's annotation is removed first, and then the cached annotations are
                // restored. A target that was annotated before Execute gets its old value back
                // from the dictionary.
                for (int j = 0; j < Targets.Count; j++)
                {
                    if (UnityObjectManager.Instance.TryGetByID(Targets[j], out ComponentScript cs))
                    {
                        cs.RemoveColorAnnotation();
                    }
                }

                foreach (var component in _colorDictionary)
                {
                    component.Key.SetColorAnnotation(component.Value);
                }
                return true;

            }
            // Returns false when Execute never recorded any renderers.
            return false;
        }
        /// <summary>
        /// Reset the color
        /// </summary>
        /// <param name="componentScript">Child of the assembly</param>
        /// <param name="parentColor">color from next parent/integer color - [255,255,255]</param>
        /// <param name="original">initial color</param>
        private void ResetColor(ComponentScript componentScript, int[] parentColor, bool original)
        {
            // A component's own annotation replaces the inherited color for itself and its
            // subtree, and turns off the original-material path below it.
            if (componentScript.HasColorAnnotation())
            {
                original = false;
                parentColor = componentScript.GetColorAnnotation();
            }

            // Child ComponentScripts recurse with the current color and flag. A non-component
            // child named "CT" has all of its MeshScripts repainted instead.
            foreach (Transform child in componentScript.transform)
            {
                var childCompScript = child.gameObject.GetComponentScript();
                if (childCompScript != null)
                {
                    ResetColor(childCompScript, parentColor, original);
                }
                else if(child.gameObject.name == "CT")
                {
                    var childMeshScripts= child.gameObject.GetComponentsInChildren<MeshScript>(true);
                    for (int i = 0; i < childMeshScripts.Length; i++)
                    {
                        if (original)
                        {
                            if (childMeshScripts[i].OriginalMaterials != null)
                            {
                                // Restores through .materials, which is per renderer, and not
                                // through sharedMaterials as Execute does. Meshes without
                                // OriginalMaterials are left unchanged.
                                childMeshScripts[i].gameObject.GetComponent<MeshRenderer>().materials = childMeshScripts[i].OriginalMaterials;
                            }
                        }
                        else
                        {
                            var colorBool = false;
                            var color = UnityConverter.ConvertColor(parentColor, out colorBool);
                            // Reading .materials gives this renderer its own material instances,
                            // so the color change stays on this renderer.
                            foreach (var material in childMeshScripts[i].GetComponent<MeshRenderer>().materials)
                            {
                                material.color = color;
                            }
                        }

                    }
                    
                }
            }
        }
    }
}
