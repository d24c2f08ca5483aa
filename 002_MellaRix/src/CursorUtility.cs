/*
 * Reads and moves the Windows mouse cursor in screen pixels through user32, converting the native
 * POINT to and from Unity's Vector2Int; the success flags of the native calls are discarded.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class CursorUtility : MonoBehaviour
{
    [DllImport("user32.dll")]
    static extern bool SetCursorPos(int X, int Y);
    [DllImport("user32.dll")]
    static extern bool GetCursorPos(out POINT lpPoint);
    public static Vector2Int GetCursorPosition()
    {
        GetCursorPos(out POINT pos);

        return new Vector2Int(pos.X, pos.Y);
    }

    public static void SetCursorPosition(Vector2Int position)
    {
        SetCursorPosition(position.x, position.y);
    }

    public static void SetCursorPosition(int x, int y)
    {
        SetCursorPos(x, y);
    }

    /// <summary>
    /// The field order X then Y must match the Win32 POINT layout for marshalling to fill it
    /// correctly.
    /// </summary>
    struct POINT
    {
        public int X;
        public int Y;

        public POINT(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
