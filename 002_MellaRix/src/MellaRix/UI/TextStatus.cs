/*
 * A Status that also carries one world-space TextMeshPro label.
 */
using TMPro;

namespace MellaRix.UI
{
    public class TextStatus : Status
    {

        public TextMeshPro Text;

        public void SetText(string text)
        {
            Text.text = text;
        }
    }
}
