using CAD2VR.UnityExport.ObjectScripts;
using UnityEngine;

namespace MellaRix.Outline
{
    /// <summary>The outline effects: none, outline components on the meshes, or the camera pass.</summary>
    public enum EffectType
    {
        None,
        MeshEffect,
        VisualEffect
    }

    /// <summary>
    /// Base of the outline effects that <see cref="OutlineEffectsManager"/> holds. Once handed the
    /// manager, an effect follows the manager's effect changes (it is active while the chosen
    /// effect is its own), removes a component's outlines on request and clears its state when the
    /// environment is cleared.
    /// </summary>
    public abstract class OutlineEffectBase : MonoBehaviour
    {
        [SerializeField, Tooltip("The effect this component provides.")]
        private EffectType _effectType;

        /// <summary>The manager that handed itself over in <see cref="Instantiate"/>.</summary>
        protected OutlineEffectsManager Manager { get; private set; }

        /// <summary>
        /// The effect this component provides; when none is set in the inspector, the effect that
        /// the component's class implements.
        /// </summary>
        public EffectType EffectType
        {
            get
            {
                if (_effectType != EffectType.None) return _effectType;
                if (this is OutlineMeshEffectManager) return EffectType.MeshEffect;
                if (this is OutlineVisualEffectManager) return EffectType.VisualEffect;
                return EffectType.None;
            }
        }

        /// <summary>True while the manager's chosen effect is this one.</summary>
        public bool IsActive { get; protected set; }

        /// <summary>The effect the manager chose last.</summary>
        public EffectType CurrentEffect { get; private set; }

        /// <summary>Hands the manager to this effect and hooks it to the manager's events.</summary>
        public void Instantiate(OutlineEffectsManager manager)
        {
            Manager = manager;
            manager.OnEffectChange += SetEffectVisible;
            manager.OnRemoveOutlineEffects += RemoveAllOutlineEffets;
            Singleton<ApplicationManager>.Instance.OnEnvironmentCleared += ClearEnvironment;
            InstantiateLocal();
        }

        /// <summary>Sets up the effect; runs once, when the manager is handed over.</summary>
        protected virtual void InstantiateLocal()
        {
            CurrentEffect = EffectType.None;
            IsActive = false;
        }

        /// <summary>Takes the manager's choice of effect; derived effects show or hide their outlines.</summary>
        protected virtual void SetEffectVisible(EffectType type)
        {
            CurrentEffect = type;
        }

        /// <summary>Removes every outline of the component, e.g. before it leaves its parent (a hook: the base holds no outlines).</summary>
        protected virtual void RemoveAllOutlineEffets(ComponentScript component)
        {
        }

        /// <summary>Forgets the outlined components after the scene was cleared (a hook: the base holds none).</summary>
        protected virtual void ClearEnvironment()
        {
        }
    }
}
