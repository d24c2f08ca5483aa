using UnityEngine;
using MellaRix.Configuration;

namespace MellaRix.Rendering
{
    /// <summary>
    /// Dynamically updates the light component, simulating directional lightning (as it is surrounded by shadow casting lights on all sides).
    /// </summary>
    [RequireComponent(typeof(Light))]
    public class ShadowsLighting : MonoBehaviour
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
        /// Dynamically alters the light color and shadows depending on the settings of the config manager.
        /// </summary>
        public void SwitchShadows()
        {
            SwitchHighBrightness(ConfigManager.Instance.General.Visualization.HighBrightness);

            // Runs after the null check in SwitchHighBrightness, so a missing Light throws here
            // instead of returning.
            if (ConfigManager.Instance.General.Visualization.Shadows)
            {
                _light.shadows = LightShadows.Soft;
            }
            else
            {
                _light.shadows = LightShadows.None;
            }
        }


        private void SwitchHighBrightness(bool highBrightness)
        {
            if (_light == null)
            {
                return;
            }

            if (highBrightness)
            {
                _light.color = new Color32(255, 255, 255, 255);
                _light.intensity = 0.333f;
            }
            else
            {
                // Without high brightness this light is black at zero intensity, so it adds
                // nothing and only the shadow setting remains.
                _light.color = new Color32(0, 0, 0, 255);
                _light.intensity = 0f;
            }
        }

    }
}
