/*
 * Adds and removes QuickOutline components on graspable objects while the mesh outline is the
 * active effect type. Two dictionaries map each ComponentScript to the outline it owns, one for
 * the SelectionPC style and one for SelectionVR. CreateEffect and DeleteEffect keep these maps and
 * the scene in step, so a component never gets two outlines of the same style. Select and deselect
 * events from GraspableManager drive the PC style while IsActive is set. SetEffectVisible adds or
 * removes PC outlines for every known graspable, and the VR style also moves the component onto a
 * dedicated outline layer.
 */
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.LayerManagement;
using MellaRix.Tools.Graspable;
using MellaRix.Visibility;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace MellaRix.Outline
{
    /// <summary>
    /// Chooses which dictionary, colour, width and outline mode CreateEffect and DeleteEffect use.
    /// </summary>
    public enum OutlineStyles { SelectionPC, SelectionVR }

    public class OutlineMeshEffectManager : OutlineEffectBase
    {
        public Color GraspableColor = new Color(0.08f, 0.68f, 0.9f, 1);
        public Color ToolableColor = new Color(0f, 0.4f, 0.65f, 1f);
        [Range(0f, 10f)]
        public float GraspableWidth = 5;
        [Range(0f, 10f)]
        public float ToolableWidth = 10;
        
        const string OUTLINE_LAYER_NAME = "OutlinedMesh";
        /// <summary>
        /// Set by name in InstantiateLocal; LayerMask.NameToLayer gives -1 when no layer has that
        /// name.
        /// </summary>
        public int OutlineLayer { get; private set; }
        
        /// <summary>
        /// SelectionPC outlines keyed by component; an existing key is what stops CreateEffect from
        /// adding a second outline.
        /// </summary>
        private Dictionary<ComponentScript, QuickOutline.OutlineEffect> _graspableEffects = new Dictionary<ComponentScript, QuickOutline.OutlineEffect>();
        /// <summary>
        /// SelectionVR outlines; every component with an entry here has also been put on
        /// OutlineLayer by CreateEffect.
        /// </summary>
        private Dictionary<ComponentScript, QuickOutline.OutlineEffect> _toolableEffects = new Dictionary<ComponentScript, QuickOutline.OutlineEffect>();
        

        private void Start()
        {
            // The configured thickness replaces the inspector value of GraspableWidth, while
            // ToolableWidth keeps its inspector value.
            GraspableWidth = Configuration.ConfigManager.Instance.General.Visualization.GraspableThickness;
            // IsActive is checked when the event fires, so selections made while another effect
            // type is shown add or remove nothing.
            GraspableManager.Instance.OnSelectGraspable += (component) => { if (IsActive) CreateEffect(component, OutlineStyles.SelectionPC); };
            GraspableManager.Instance.OnDeselectGraspable += (component) => { if (IsActive) DeleteEffect(component, OutlineStyles.SelectionPC); };

        }

        protected override void ClearEnvironment()
        {
            base.ClearEnvironment();
            // Both maps start empty again after the base class has cleared its environment.
            _graspableEffects = new Dictionary<ComponentScript, QuickOutline.OutlineEffect>();
            _toolableEffects = new Dictionary<ComponentScript, QuickOutline.OutlineEffect>();
        }

        protected override void InstantiateLocal()
        {
            base.InstantiateLocal();

            OutlineLayer = LayerMask.NameToLayer(OUTLINE_LAYER_NAME);
           
        }

        private void RemoveOutlineEffect()
        {
            OcclusionCullingManager.Instance.CullingSystem.ResetVisibilitySystem();
            foreach (var graspable in GraspableManager.Instance.GraspableObjects)
            {
                if (graspable == null) continue;
                  DeleteEffect(graspable, OutlineStyles.SelectionPC);
            }
        }

        private void AddOutlineEffect()
        {
            foreach (var graspable in GraspableManager.Instance.GraspableObjects)
            {
                if (graspable == null) continue;
                CreateEffect(graspable, OutlineStyles.SelectionPC);
            }
            
        }

        protected override void SetEffectVisible(EffectType type)
        {
            base.SetEffectVisible(type);
            // EffectType is this manager's own type. When the requested type matches, a PC outline
            // is added to every graspable; otherwise only the PC outlines are taken down, and VR
            // outlines stay in place.
            if (EffectType == type)
            {
                IsActive = true;
                AddOutlineEffect();
            }
            else
            {
                IsActive = false;
                RemoveOutlineEffect();
            }
        }
        
        public void CreateEffect(ComponentScript component, OutlineStyles style)
        {
            // Null components are ignored. A component that already holds an outline of the
            // requested style returns at the ContainsKey check, so repeated select events add
            // nothing.
            if (component == null) return;
            
            QuickOutline.OutlineEffect outline;
            switch (style)
            {
                case OutlineStyles.SelectionPC:
                    if (_graspableEffects.ContainsKey(component)) return;
                    outline = component.gameObject.AddComponent<QuickOutline.OutlineEffect>();
                    outline.OutlineColor = GraspableColor;
                    // PC outlines use OutlineVisible with the graspable colour and width; VR
                    // outlines below use OutlineAll with the toolable ones.
                    outline.OutlineMode = QuickOutline.OutlineEffect.Mode.OutlineVisible;
                    outline.OutlineWidth = GraspableWidth;
                    _graspableEffects.Add(component, outline);
                    break;
                case OutlineStyles.SelectionVR:
                    if (_toolableEffects.ContainsKey(component)) return;
                    outline = component.gameObject.AddComponent<QuickOutline.OutlineEffect>();
                    outline.OutlineColor = ToolableColor;
                    outline.OutlineMode = QuickOutline.OutlineEffect.Mode.OutlineAll;
                    outline.OutlineWidth = ToolableWidth;
                    _toolableEffects.Add(component, outline);
                    // ToList takes a snapshot, so entries can be removed and added again while
                    // looping. Each PC outline on this component or on a child of it is destroyed
                    // and rebuilt with the same colour, width and mode, which adds it to the
                    // GameObject after the VR outline just added. Unity's Destroy is deferred to
                    // the end of the frame, so for that frame the old and new components both
                    // exist.
                    foreach (var graspbable in _graspableEffects.ToList())
                    {
                        if (graspbable.Key == component || component.IsParentOf(graspbable.Key))
                        {
                            var oldOutline = graspbable.Value;
                            var c = oldOutline.OutlineColor;
                            var w = oldOutline.OutlineWidth;
                            var m = oldOutline.OutlineMode;
                            _graspableEffects.Remove(graspbable.Key);
                            Destroy(oldOutline);
                            var newOutline = graspbable.Key.gameObject.AddComponent<QuickOutline.OutlineEffect>();
                            newOutline.OutlineColor = c;
                            newOutline.OutlineWidth = w;
                            newOutline.OutlineMode = m;
                            _graspableEffects.Add(graspbable.Key, newOutline);
                        }
                    }
                    break;
            }

            // Only VR outlines change layers. Reaching this point for VR means the add above
            // succeeded, because an existing entry returned early.
            if (style == OutlineStyles.SelectionVR && _toolableEffects.ContainsKey(component))
            {
                SetOutlineLayer(component);
            }
        }

        private void SetOutlineLayer(ComponentScript component)
        {
            // The component's own GameObject and the GameObject of each non-null mesh renderer are
            // put on OutlineLayer through LayerManager.
            LayerManager.Instance.SetLayer(component.gameObject, OutlineLayer);

            for (int i = 0; i < component.MeshRenderers.Count; i++)
            {
                if (component.MeshRenderers[i] == null) continue;

                LayerManager.Instance.SetLayer(component.MeshRenderers[i].gameObject, OutlineLayer);
            }
        }

        /// <summary>
        /// Works like CreateEffect in reverse: a missing entry or an unknown style returns before
        /// anything is destroyed or any layer is touched.
        /// </summary>
        public void DeleteEffect(ComponentScript component, OutlineStyles style)
        {
            QuickOutline.OutlineEffect outline;
            switch (style)
            {
                case OutlineStyles.SelectionPC:
                    if (!_graspableEffects.ContainsKey(component)) return;
                    outline = _graspableEffects[component];
                    _graspableEffects.Remove(component);
                    break;
                case OutlineStyles.SelectionVR:
                    if (!_toolableEffects.ContainsKey(component)) return;
                    outline = _toolableEffects[component];
                    _toolableEffects.Remove(component);
                    break;
                default:
                    return;
            }

            Destroy(outline);

            // The key was just removed, so this test comes down to the style check, and every VR
            // deletion takes the component off the outline layer.
            if (style == OutlineStyles.SelectionVR && !_toolableEffects.ContainsKey(component))
            {
                RemoveOutlineLayer(component);
            }
        }


        private void RemoveOutlineLayer(ComponentScript component)
        {
            LayerManager.Instance.RemoveLayer(component.gameObject, OutlineLayer);

            for (int i = 0; i < component.MeshRenderers.Count; i++)
            {
                if (component.MeshRenderers[i] == null) continue;

                LayerManager.Instance.RemoveLayer(component.MeshRenderers[i].gameObject, OutlineLayer);
            }
        }

        protected override void RemoveAllOutlineEffets(ComponentScript component)
        {
            base.RemoveAllOutlineEffets(component);
            // The layer is removed in every case. Then any outline of either style is destroyed
            // and dropped from its map.
            RemoveOutlineLayer(component);
            RemoveOutLineEffect(component);
        }

        private void RemoveOutLineEffect(ComponentScript component)
        {
            // Each style is checked on its own because a component can hold both a PC and a VR
            // outline at the same time.
            if (_graspableEffects.ContainsKey(component))
            {
                var outline = _graspableEffects[component];
                _graspableEffects.Remove(component);
                Destroy(outline);
            }
            if (_toolableEffects.ContainsKey(component))
            {
                var outline = _toolableEffects[component];
                _toolableEffects.Remove(component);
                Destroy(outline);
            }
        }
    }
}
