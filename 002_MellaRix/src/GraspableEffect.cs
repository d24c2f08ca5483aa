/*
 * Binds a color picker and a mode dropdown to the visualization settings in ConfigManager and to
 * the outline mesh effect's graspable color. Start loads the stored color and mode into both
 * controls before adding listeners, so these first assignments are not written back. After that,
 * each color or mode change is stored in the config and saved at once. InitializeLocal must run
 * before the first color change, because ColorChange writes through the mesh effect that
 * InitializeLocal caches.
 */
using MellaRix.Configuration;
using MellaRix.Outline;
using EnhancedUI.EnhancedScroller;
using Siccity.GLTFUtility;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(FlexibleColorPicker))]
public class GraspableEffect : MonoBehaviour
{
    public FlexibleColorPicker FlexibleColorPicker;
    public Image Image;
    public TMP_Dropdown Dropdown;

    private OutlineMeshEffectManager _meshEffect;

    // Start is called before the first frame update
    void Start()
    {
        // A picker assigned in the Inspector is kept; otherwise the required component on this
        // object is used.
        if (FlexibleColorPicker == null)
        {
            FlexibleColorPicker = GetComponent<FlexibleColorPicker>();
        }

        FlexibleColorPicker.SetColor(ConfigManager.Instance.General.Visualization.GetColor());
        FlexibleColorPicker.startingColor = ConfigManager.Instance.General.Visualization.GetColor();
        Dropdown.value = ConfigManager.Instance.General.Visualization.Mode;
        FlexibleColorPicker.ChangeMode(ConfigManager.Instance.General.Visualization.Mode);
        Dropdown.onValueChanged.AddListener(ValueChanged);
        FlexibleColorPicker.onColorChange.AddListener(ColorChange);
    }

    public void InitializeLocal()
    {
        _meshEffect = OutlineEffectsManager.Instance.MeshEffect;
    }

    private void ColorChange(Color color)
    {
        // The color goes live on the outline effect and also becomes the picker's starting color,
        // so a later reset returns to the last chosen color.
        _meshEffect.GraspableColor = color;
        FlexibleColorPicker.startingColor = color;
        ConfigManager.Instance.General.Visualization.SetColor(color);
        ConfigManager.SaveConfig();
    }

    private void ValueChanged(int colorType)
    {
        // Switching mode resets the picker to red before the new mode is stored, saved and applied
        // to the picker.
        FlexibleColorPicker.startingColor = Color.red;
        FlexibleColorPicker.color = Color.red;
        ConfigManager.Instance.General.Visualization.Mode = colorType;
        ConfigManager.SaveConfig();
        FlexibleColorPicker.ChangeMode(colorType);
    }
}
