/*
 * A list row for one graspable component. Initialize shows the component's name in the input field
 * and wires the remove button. Removing deselects the component, destroys the row and tells the
 * GraspableToolSelection to drop it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

using MellaRix.Tools.Graspable;
using CAD2VR.UnityExport.ObjectScripts;

namespace MellaRix.UI
{
    public class GraspableDefaultItem : MonoBehaviour
    {

        public Button Button;
        public TMP_Text Label;
        public TMP_Text Placeholder;
        public TMP_InputField Inputfield;

        private GraspableToolSelection _graspableToolSelection;
        private ComponentScript _component;

        public void Initialize(GraspableToolSelection graspableToolSelection, ComponentScript component)
        {
            _graspableToolSelection = graspableToolSelection;
            _component = component;

            // The inspector value of Placeholder is replaced by the input field's own placeholder
            // text.
            Placeholder = Inputfield.placeholder.GetComponent<TMP_Text>();

            Inputfield.text = _component.name;
            Placeholder.text = "Empty field";

            Button.onClick.AddListener(RemoveGraspable);
        }

        private void RemoveGraspable()
        {
            GraspableManager.Instance.DeselectGraspableObject(_component);
            // Detaching first takes the row out of its parent at once, since Destroy only removes
            // it at the end of the frame.
            transform.SetParent(null);
            Destroy(gameObject);
            _graspableToolSelection.RemoveGraspable(_component);

        }
    }

}
