/*
 * Shows a tooltip object while the pointer is over this element or while the EventSystem has it
 * selected, and hides it on exit or deselect. With no tooltip object assigned, every handler does
 * nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace MellaRix.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ToolTipToolBar : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        [SerializeField] protected GameObject tooltipObject;

        void Hide()
        {
            if (tooltipObject != null)
                tooltipObject.SetActive(false);
        }

        void Show()
        {
            if (tooltipObject != null)
                tooltipObject.SetActive(true);
        }

        public void OnPointerEnter(PointerEventData eventData) => Show();
        public void OnPointerExit(PointerEventData eventData) => Hide();
        public void OnSelect(BaseEventData eventData) => Show();
        public void OnDeselect(BaseEventData eventData) => Hide();
    }
}
