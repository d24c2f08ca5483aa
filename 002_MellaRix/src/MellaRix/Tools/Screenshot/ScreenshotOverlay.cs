/*
 * Base overlay whose SetText replaces the whole text of the inspector-assigned TextMeshPro field.
 */
using MellaRix.Ergonomics;
using TMPro;
using UnityEngine;

namespace MellaRix.Tools.Screenshot
{
    public class ScreenshotOverlay : MonoBehaviour
    {
        [SerializeField] protected Canvas _canvas;
        [SerializeField] protected TMPro.TextMeshProUGUI _textField;

        public void SetText(string text)
        {
            _textField.text = text;
        }
    }
}
