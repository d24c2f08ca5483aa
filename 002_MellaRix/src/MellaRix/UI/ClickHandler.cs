/*
 * Forwards pointer clicks to inspector events by click count: 1 fires OnSingleClick, 2 fires
 * OnDoubleClick, and higher counts fire nothing. A double click therefore also fires OnSingleClick
 * on its first click.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace MellaRix.UI
{
    public class ClickHandler : MonoBehaviour, IPointerClickHandler
    {
        public UnityEvent OnSingleClick;
        public UnityEvent OnDoubleClick;

        public void OnPointerClick(PointerEventData eventData)
        {
            switch (eventData.clickCount)
            {
                case 1:
                    OnSingleClick.Invoke();
                    break;
                case 2:
                    OnDoubleClick.Invoke();
                    break;
            }
        }
    }
}
