using CAD2VR.UnityExport.ObjectScripts;
using UnityEngine;
using UnityEngine.Events;

namespace MellaRix.Selection
{
    /// <summary>
    /// Raised by <see cref="InteractiveSelection"/> for a tap selection: the selected component (a
    /// parent after a repeat tap), the tapped base component, the fingertip that tapped and whether
    /// it was a repeat tap.
    /// </summary>
    public delegate void InteractiveSelectionEvent(ComponentScript selectedComponent, ComponentScript baseComponent,
        InteractiveSelectionPoint selectionPoint, bool isMultiTap);

    /// <summary>
    /// A fingertip trigger of one hand. When it enters a part of the model it reports itself and
    /// the part through <see cref="onTriggerEnter"/>.
    /// </summary>
    [RequireComponent(typeof(Collider))]
    public class InteractiveSelectionPoint : MonoBehaviour
    {
        [SerializeField]
        private Chirality _chirality;

        /// <summary>Raised with this point and the component of the collider that was entered.</summary>
        public UnityEvent<InteractiveSelectionPoint, ComponentScript> onTriggerEnter =
            new UnityEvent<InteractiveSelectionPoint, ComponentScript>();

        /// <summary>The hand this fingertip belongs to.</summary>
        public Chirality Chirality
        {
            get { return _chirality; }
            set { _chirality = value; }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other == null) return;
            ComponentScript component = other.gameObject.GetComponentScript();
            if (component == null) return;
            onTriggerEnter.Invoke(this, component);
        }
    }
}
