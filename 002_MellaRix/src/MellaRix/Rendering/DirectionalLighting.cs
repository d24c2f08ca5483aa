using UnityEngine;
using MellaRix.Configuration;

namespace MellaRix.Rendering
{
    /// <summary>
    /// Dynamically updates the light component, simulating directional lightning (as it is surrounded by shadow casting lights on all sides).
    /// </summary>
    [RequireComponent(typeof(Light))]
    public class DirectionalLighting : MonoBehaviour
    {
        Light _light;

        void Start()
        {
            _light = GetComponent<Light>();

            SwitchShadows();

            ConfigManager.OnSettingsChanged += SwitchShadows;

        }

        void OnDestroy()
        {
            ConfigManager.OnSettingsChanged -= SwitchShadows;
        }

        /// <summary>
        /// Dynamically alters the light color depending on the settings of the config manager.
        /// </summary>
        public void SwitchShadows()
        {
            // Despite the name, this only changes color and intensity; this light has no shadow
            // handling.
            SwitchHighBrightness(ConfigManager.Instance.General.Visualization.HighBrightness);

        }


        private void SwitchHighBrightness(bool highBrightness)
        {

            if (_light == null)
            {
                return;
            }

            // High brightness gives full white at 1.2 intensity; otherwise grey (180 of 255 per
            // channel) at 1.0.
            if (highBrightness)
            {
                _light.color = new Color32(255, 255, 255, 255);
                _light.intensity = 1.2f;
            }
            else
            {
                _light.color = new Color32(180, 180, 180, 255);
                _light.intensity = 1.0f;
            }
        }

    }
}
