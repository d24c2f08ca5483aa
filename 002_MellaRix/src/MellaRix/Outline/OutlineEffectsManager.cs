/*
 * Gathers the outline effect components on the same GameObject, registers each under its effect
 * type, and turns selection-mode changes into effect-type notifications for listeners. Awake runs
 * the singleton setup first and then initialization. Initialization hands this manager to each
 * effect and sets the mesh effect's graspable width and color from the visualization settings.
 * OutlineLayer reads the layer from whichever effect matches the type asked for.
 */
using System;
using System.Collections.Generic;

using CAD2VR.UnityExport.ObjectScripts;

using UnityEngine;

namespace MellaRix.Outline
{
    [RequireComponent(typeof(OutlineVisualEffectManager))]
    [RequireComponent(typeof(OutlineMeshEffectManager))]
    public class OutlineEffectsManager : Singleton<OutlineEffectsManager>
    {
        private OutlineVisualEffectManager _visualEffect;

        /// <summary>
        /// Keyed by effect type, so Add throws if two components report the same type.
        /// </summary>
        private Dictionary<EffectType,OutlineEffectBase> _effects = new();

        /// <summary>
        /// Called when toggled the outline visual effect
        /// </summary>
        public Action<EffectType> OnEffectChange = (x) => { };

        /// <summary>
        /// Starts as an empty delegate, like OnEffectChange, so it can be invoked without a null
        /// check.
        /// </summary>
        public Action<ComponentScript> OnRemoveOutlineEffects = (x) => { };

        public OutlineVisualEffectManager VisualEffect
        {
            get => _visualEffect;
            set => _visualEffect = value;
        }

        public OutlineMeshEffectManager MeshEffect;
        /// <summary>
        /// Set during initialization from the component reporting MeshEffect, and null until then.
        /// </summary>
        private OutlineMeshEffectManager _meshEffect;

        public void Awake()
        {
            base.Awake();
            InitializeEffects();
        }

        private void InitializeEffects()
        {
            OutlineEffectBase[] components = gameObject.GetComponents<OutlineEffectBase>();
            foreach (var type in components)
            {
                // Each component receives this manager before being sorted, so even one reporting
                // None gets it before the exception below stops the loop.
                type.Instantiate(this);
                switch (type.EffectType)
                {
                    case EffectType.MeshEffect:
                        _effects.Add(type.EffectType, type);
                        _meshEffect = type as OutlineMeshEffectManager;
                        // Thickness and color are read once here, so later configuration changes
                        // are not picked up by this code.
                        _meshEffect.GraspableWidth = Configuration.ConfigManager.Instance.General.Visualization.GraspableThickness;
                        _meshEffect.GraspableColor = Configuration.ConfigManager.Instance.General.Visualization.GetColor();
                        break;
                    case EffectType.VisualEffect:
                        _effects.Add(type.EffectType, type);
                        _visualEffect = type as OutlineVisualEffectManager;
                        break;
                    case EffectType.None:
                    default:
                        throw new NullReferenceException("Children's visual effect is not set correctly.");
                }
            }
        }

        /// <summary>
        /// Notifies listeners which outline effect matches the given selection type.
        /// </summary>
        public void OutlineEffectActive(Tools.SelectionType curentSelectionType)
        {
            switch (curentSelectionType)
            {
                case Tools.SelectionType.Selection:
                    OnEffectChange.Invoke(EffectType.VisualEffect);
                    break;
                case Tools.SelectionType.Graspable:
                // Graspable and any other selection type map to MeshEffect; only Selection maps to
                // VisualEffect.
                default:
                    OnEffectChange.Invoke(EffectType.MeshEffect);
                    break;
            }
        }

        public int OutlineLayer(EffectType type)
        {
            // None or any other type gives 0; asking for an effect whose component was never
            // registered throws, because its field is still null.
            return type switch
            {
                EffectType.MeshEffect => _meshEffect.OutlineLayer,
                EffectType.VisualEffect => _visualEffect.OutlineLayer,
                _ => 0
            };
        }
    }
}
