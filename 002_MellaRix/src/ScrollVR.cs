/*
 * Drives a Scrollbar from pointer presses and drags, for canvases of each render mode. Awake turns
 * off the Scrollbar's own interaction. A press then converts the pointer to a normalized position
 * inside rect and writes its vertical part, as Step, to the scrollbar value. Drags repeat this
 * until release. GetNormalizedPointerPosition picks either screen-space conversion or a ray-plane
 * cut, based on the canvas render mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
[RequireComponent(typeof(Scrollbar))]
public class ScrollVR : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public RectTransform rect;
    public bool IsPointerDown { get; private set; }
    private Image _image;
    private Canvas _canvas;
    private Scrollbar _scrollbar;
    public float Step;
    bool isDragging;

    private void Awake()
    {
        _canvas = GetComponentInParent<Canvas>();

        _image = GetComponent<Image>();

        if (rect == null)
        {
            rect = _image.rectTransform;
        }

        _scrollbar = GetComponent<Scrollbar>();
        // With built-in handling off, this component is the only writer of the value;
        // OnPointerDown does nothing while it is on.
        _scrollbar.interactable = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (_scrollbar.interactable)
        {
            return;
        }

        PointerUpdate(eventData);
        // isDragging gates OnDrag, so only a drag that began with a press here moves the value.
        isDragging = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDragging = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isDragging)
        {
            PointerUpdate(eventData);
        }
    }

    public void PointerUpdate(PointerEventData eventData)
    {
        var normalizedPosition = GetNormalizedPointerPosition(_canvas, rect, eventData);
        // Only the vertical coordinate is used: a pointer at the top edge of rect gives 1, and at
        // the bottom edge 0.
        Step = normalizedPosition.y;
        if (Step > 1)
        {
            Step = 1;
        }

        if (Step < 0)
        {
            Step = 0;
        }

        _scrollbar.value = Step;
    }

    private static Vector2 GetNormalizedPointerPosition(Canvas canvas, RectTransform rect, PointerEventData eventData)
    {
        switch (canvas.renderMode)
        {
            // A screen-space camera canvas with no camera lays out like an overlay, so it uses
            // screen coordinates directly.
            case RenderMode.ScreenSpaceCamera when canvas.worldCamera == null:
                return GetNormScreenSpace(rect, eventData);
            case RenderMode.ScreenSpaceCamera:
                return GetNormWorldSpace(canvas, rect, eventData);
            case RenderMode.ScreenSpaceOverlay:
                return GetNormScreenSpace(rect, eventData);
            case RenderMode.WorldSpace when canvas.worldCamera == null:
                // A world-space canvas without a camera has no camera to cast the pointer ray
                // from, so the position falls back to (0, 0).
                return Vector2.zero;
            case RenderMode.WorldSpace:
                return GetNormWorldSpace(canvas, rect, eventData);
        }
        return Vector2.zero;
    }

    private static Vector2 GetNormScreenSpace(RectTransform rect, PointerEventData eventData)
    {
        var mousePositionScreen = eventData.position;
        var localPositionOnButton = rect.worldToLocalMatrix.MultiplyPoint(mousePositionScreen);

        // Local x divided by the width gives an offset from the pivot, and adding the pivot moves
        // it to a 0..1 scale from the left edge. For example, width 200, pivot 0.5 and local x 50
        // give 50/200 + 0.5 = 0.75.
        var u = Mathf.Clamp01(localPositionOnButton.x / rect.rect.size.x + rect.pivot.x);
        var v = Mathf.Clamp01(localPositionOnButton.y / rect.rect.size.y + rect.pivot.y);

        return new Vector2(u, v);
    }

    private static Vector2 GetNormWorldSpace(Canvas canvas, RectTransform rect, PointerEventData eventData)
    {
        var mousePositionScreen = eventData.position;

        var ray = canvas.worldCamera.ScreenPointToRay(mousePositionScreen);
        // The pointer ray is cut with the plane through the canvas origin along its forward axis,
        // and the hit point is taken into rect's local space.
        var plane = new Plane(canvas.transform.forward, canvas.transform.position);
        plane.Raycast(ray, out float intersectionDistance);
        var mousePositionWorld = ray.origin + intersectionDistance * ray.direction;

        var localPositionOnButton = rect.worldToLocalMatrix.MultiplyPoint(mousePositionWorld);

        var u = Mathf.Clamp01(localPositionOnButton.x / rect.rect.size.x + rect.pivot.x);
        var v = Mathf.Clamp01(localPositionOnButton.y / rect.rect.size.y + rect.pivot.y);

        return new Vector2(u, v);
    }

}
