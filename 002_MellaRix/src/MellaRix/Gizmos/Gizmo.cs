using System.Linq;
using CAD2VR.UnityExport.ObjectScripts;
using UnityEngine;

namespace MellaRix.Gizmos
{
    /// <summary>
    /// Base of the helper objects that <see cref="GizmoManager"/> creates for components
    /// (previews, bounding boxes, rotation gizmos): the components they stand for and their removal.
    /// </summary>
    public abstract class Gizmo : MonoBehaviour
    {
        /// <summary>The components this gizmo was created for.</summary>
        public ComponentScript[] Targets { get; private set; } = new ComponentScript[0];

        /// <summary>The target's name, or the names of all targets joined by commas.</summary>
        public string Name
        {
            get { return string.Join(", ", Targets.Where(x => x != null).Select(x => x.name)); }
        }

        /// <summary>Takes the targets; derived gizmos build their look from them.</summary>
        public virtual void Initialize(ComponentScript[] targets, Material previewMaterial = null)
        {
            Targets = targets ?? new ComponentScript[0];
        }

        /// <summary>Shows the gizmo.</summary>
        public virtual void Enable()
        {
            gameObject.SetActive(true);
        }

        /// <summary>Hides the gizmo; it keeps its targets and can be shown again.</summary>
        public virtual void Disable()
        {
            gameObject.SetActive(false);
        }

        /// <summary>Removes the gizmo from the scene.</summary>
        public virtual void Destroy()
        {
            Targets = new ComponentScript[0];
            Destroy(gameObject);
        }
    }
}
