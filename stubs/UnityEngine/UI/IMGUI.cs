// Stand-in for Unity's immediate-mode GUI that 002 calls (UnityEngine.GUI, GUIUtility, TextEditor) (nothing is
// drawn here): GUI calls draw nothing; the clipboard is held in GUIUtility.systemCopyBuffer.
namespace UnityEngine
{
    /// <summary>Immediate-mode controls (nothing drawn).</summary>
    public class GUI
    {
        public static void Box(Rect position, string text) { }
    }

    /// <summary>GUI helpers: the clipboard text (held in this process).</summary>
    public class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    /// <summary>A text editing state; Copy puts the selection on the clipboard.</summary>
    public class TextEditor
    {
        private int _selectStart;
        private int _selectEnd;

        public string text { get; set; } = "";
        public string SelectedText => text.Substring(System.Math.Min(_selectStart, _selectEnd), System.Math.Abs(_selectEnd - _selectStart));

        public void SelectAll()
        {
            _selectStart = 0;
            _selectEnd = text.Length;
        }

        public void Copy()
        {
            if (_selectStart != _selectEnd)
            {
                GUIUtility.systemCopyBuffer = SelectedText;
            }
        }
    }
}
