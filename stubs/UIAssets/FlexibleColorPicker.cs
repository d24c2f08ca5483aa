// Stand-in for the Flexible Color Picker asset (global namespace; a UI asset, not rebuilt): plain
// component state; setting the colour raises onColorChange.
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>A colour picker: current colour, starting colour, mode and change event.</summary>
public class FlexibleColorPicker : MonoBehaviour
{
    /// <summary>Raised with the new colour.</summary>
    [Serializable]
    public class ColorUpdateEvent : UnityEvent<Color>
    {
    }

    private Color _color = Color.white;

    public Color startingColor = Color.white;

    public ColorUpdateEvent onColorChange = new ColorUpdateEvent();

    /// <summary>The picker mode (index into the picker's modes).</summary>
    public int mode;

    /// <summary>The current colour; setting a different one raises onColorChange.</summary>
    public Color color
    {
        get { return _color; }
        set
        {
            if (_color == value)
            {
                return;
            }
            _color = value;
            onColorChange.Invoke(value);
        }
    }

    /// <summary>Sets the current colour.</summary>
    public void SetColor(Color newColor)
    {
        color = newColor;
    }

    /// <summary>Switches the picker mode.</summary>
    public void ChangeMode(int newMode)
    {
        mode = newMode;
    }
}
