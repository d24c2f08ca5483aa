using UnityEngine;

namespace MellaRix.UI.HandMenu
{
    /// <summary>
    /// Sizes the button's background panel (and a box collider on the collision object) for its
    /// place in the row: a round button is as wide as it is high, the small ellipse a bit wider, the
    /// large ellipse fills a row of three round buttons.
    /// </summary>
    [RequireComponent(typeof(HandMenuButtonComponent))]
    public class ButtonCustomLayout : MonoBehaviour
    {
        public float SmallEllipticalWidth = 1.31f;
        public float LargeEllipticalWidth = 3f;

        public void Initialize(HandMenuButtonBase buttonBase, HandMenuButtonComponent component)
        {
            SpriteRenderer panel = component.BackgroundPanel;
            if (panel == null)
            {
                return;
            }
            float widthFactor = buttonBase.ButtonPlaceSizeType switch
            {
                ButtonPlaceSizeType.SmallElliptical => SmallEllipticalWidth,
                ButtonPlaceSizeType.LargeElliptical => LargeEllipticalWidth,
                _ => 1f
            };
            Vector2 size = panel.size;
            panel.size = new Vector2(size.y * widthFactor, size.y);

            if (component.ButtonCollision != null && component.ButtonCollision.TryGetComponent(out BoxCollider box))
            {
                Vector3 boxSize = box.size;
                box.size = new Vector3(boxSize.x * widthFactor * size.y / Mathf.Max(size.x, 1e-6f), boxSize.y, boxSize.z);
            }
        }
    }
}
