/*
 * Fits a text notification's background to its text: the text is scaled to the background's
 * height, and the background is stretched to the text's width.
 */
using MellaRix.UI;

using TMPro;

using UnityEngine;

namespace MellaRix.Notification
{
    public class SimpleTextNotification : FadedNotification
    {

        public float Margin = 0.02f;

        public string Text;
        public TMP_Text TMPText;
        public Background Background;

        public void SetText(string text)
        {
            var planeMeshRenderer = Background.GetComponent<Renderer>();
            Text = text;
            TMPText.text = text;
            // Rebuilds the mesh now so that textBounds reflect the new text.
            TMPText.ForceMeshUpdate(true);
            var TMPBounds = new Vector3(TMPText.transform.localScale.x * Mathf.Max(TMPText.textBounds.size.x, 0.000000001f),
                                        TMPText.transform.localScale.y * Mathf.Max(TMPText.textBounds.size.y + (2 * Margin), 0.000000001f),
                                        TMPText.transform.localScale.z * Mathf.Max(TMPText.textBounds.size.z, 0.000000001f));
            // Scales the text so its height plus a margin above and below equals
            // Background.Height, and the tiny minimum avoids dividing by zero for empty text. With
            // height 0.06, Margin 0.02, scale 1 and Background.Height 0.1, the scale stays 1.
            float scale = Background.Height / TMPBounds.y;
            TMPText.transform.localScale *= scale;

            TMPBounds = new Vector3(TMPText.transform.localScale.x * TMPText.textBounds.size.x,
                                    TMPText.transform.localScale.y * TMPText.textBounds.size.y,
                                    TMPText.transform.localScale.z * TMPText.textBounds.size.z);
            TMPBounds.x += 2 * Margin;
            // Width with side margins divided by height, at least 1; for example, 0.34 / 0.1 gives
            // 3.4.
            float scaleX = Mathf.Max(1, TMPBounds.x / Background.Height);
            Background.ChangeSize(scaleX);
            // Recentres the background on this object, then moves the text by the opposite of the
            // background's local position.
            Background.transform.position += transform.position - planeMeshRenderer.bounds.center;
            TMPText.transform.localPosition = -Background.transform.localPosition;
        }
    }
}
