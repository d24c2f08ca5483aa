/*
 * Shows the outline mesh effect's graspable width on a slider, with min and max labels and a
 * read-only text field. Each slider change is written to the effect and to the saved config.
 * InitializeLocal reads the current width, brings it into range, then sets up the slider and its
 * listener.
 */
using MellaRix.Configuration;
using MellaRix.Outline;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GraspableEffectThickness : MonoBehaviour
{
    public TMP_Text TextStart;
    public TMP_InputField ImputField;
    public TMP_Text TextEnd;
    public Slider Slider;

    private OutlineMeshEffectManager _meshEffect;

    public float MinValue;
    public float MaxValue = 10f;
    // Start is called before the first frame update
    void Start()
    {
        // The field only mirrors the slider value; typing into it is turned off.
        ImputField.interactable = false;
    }

    public void InitializeLocal()
    {
        _meshEffect = OutlineEffectsManager.Instance.MeshEffect;
        TextStart.text = MinValue.ToString();
        TextEnd.text = MaxValue.ToString();
        float listedValue = _meshEffect.GraspableWidth;
        if (listedValue < MinValue)
        {
            // A width below MinValue is set to 0, which equals MinValue at its default of 0; for
            // example, a stored -2 becomes 0.
            listedValue = 0;
            _meshEffect.GraspableWidth = listedValue;
        }

        if (listedValue > MaxValue)
        {
            listedValue = MaxValue;
            _meshEffect.GraspableWidth = listedValue;
        }
        Slider.minValue = MinValue;
        Slider.maxValue = MaxValue;
        // The range is set before the value so the slider does not clamp against older limits. The
        // listener is added afterward, so this first value is not saved again.
        Slider.value = listedValue;
        Slider.onValueChanged.AddListener(ValueChanged);
        ImputField.text = _meshEffect.GraspableWidth.ToString();
    }

    private void ValueChanged(float value)
    {
        _meshEffect.GraspableWidth = value;
        ImputField.text = value.ToString();
        ConfigManager.Instance.General.Visualization.GraspableThickness = value;
        ConfigManager.SaveConfig();
    }
}
