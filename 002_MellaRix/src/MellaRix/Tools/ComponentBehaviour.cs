/*
 * Manages one BehaviourComponentAssistant per component object and is the entry point for adding,
 * looking up, refreshing and removing it. Each method finds the assistant with TryGetComponent on
 * the component, so this class keeps no state of its own. An existing assistant is reused only
 * while its IgnoreHoverMode matches. A mode change tears it down and builds a new one.
 */
using CAD2VR.UnityExport.ObjectScripts;
using MellaRix.Transformations;
using JetBrains.Annotations;
using Leap.Unity.Interaction;
using UnityEngine;

namespace MellaRix.Tools
{
    public class ComponentBehaviour : MonoBehaviour
    {
        public BehaviourComponentAssistant AddComponentAssistant(
            ComponentScript component,
            IgnoreHoverMode mode,
            int layer,
            [NotNull] TransformMechanic transformMechanic
        )
        {
            if (component.TryGetComponent(out BehaviourComponentAssistant oldAssistant))
            {
                // On reuse the layer and transformMechanic arguments are ignored. For example, a
                // call with the same mode and a new layer returns the old assistant, which still
                // uses its old layer.
                if (mode == oldAssistant.Mode)
                {
                    return oldAssistant;
                }

                //If the grasping mode has changed, the assistant will be re instantiated
                oldAssistant.RemoveAssistant(component);
            }

            var assistant = component.gameObject.AddComponent<BehaviourComponentAssistant>();
            assistant.InstantiateAssistant(component, mode, layer, transformMechanic);
            return assistant;
        }

        public void ResetLayer(ComponentScript component)
        {
            // Does nothing when the component has no assistant.
            if (component.TryGetComponent(out BehaviourComponentAssistant assistant))
            {
                assistant.ResetLayer(component);
            }
        }

        public void RemoveComponentAssistant(ComponentScript component)
        {
            // A null component makes the call do nothing.
            if (component == null)
            {
                return;
            }

            if (component.TryGetComponent(out BehaviourComponentAssistant assistant))
            {
                assistant.RemoveAssistant(component);
            }
        }

        public BehaviourComponentAssistant GetAssistant(ComponentScript component)
        {
            if (component == null)
            {
                return null;
            }

            if (component.TryGetComponent(out BehaviourComponentAssistant assistant))
            {
                return assistant;
            }

            return null;
        }
    }
}
